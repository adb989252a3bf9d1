/*
 * Reads a role's permission sub-item codes for one module from the RolePermission table.
 */
using System;
using System.Data;
using System.Data.OleDb;
using CalmeVik.GBMMS.DBUtility;
namespace CalmeVik.GBMMS.Facade
{
    /// <summary>
    /// 用户数据外观类
    /// </summary>
    public class UserFCD
    {
        /// <summary>
        /// 得到角色在某模块下的权限子项
        /// </summary>
        /// <param name="roleID">角色ID</param>
        /// <param name="moduleCode">模块编码(题头字母+模块号,如 X23)</param>
        /// <returns>列 Code:题头字母+4位子项编码,如 X2301</returns>
        public DataTable GetRolePermissionSubCode(int roleID, string moduleCode)
        {
            // LIKE moduleCode + "%" matches codes that begin with the module code, and Code<>
            // leaves out the module's own row. For example, "X23" returns "X2301" but not "X23".
            return SQLHelper.ExecuteDataTable("select Code from RolePermission where RoleID=? and Code like ? and Code<>? order by Code",
                new OleDbParameter("?", roleID), new OleDbParameter("?", moduleCode + "%"), new OleDbParameter("?", moduleCode));
        }
    }
}
