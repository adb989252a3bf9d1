/*
 * Loads the Western-medicine category entries from BaseInfo and returns them as code/name pairs
 * ordered by code, ready for selection lists.
 */
using System.Data;
using CalmeVik.GBMMS.DBUtility;

namespace CalmeVik.GBMMS.Facade
{
    /// <summary>
    /// 公共信息
    /// </summary>
    public static class CommonFCD
    {
        /// <summary>
        /// 得到药品(西药)分类
        /// </summary>
        /// <returns>Bind[](Code, Name)</returns>
        public static Bind[] GetMdsType()
        {
            DataTable dt = SQLHelper.ExecuteDataTable(
                "SELECT Code, Name FROM BaseInfo WHERE MdsType = 'X' AND NodeType = 'FL' ORDER BY Code");
            Bind[] types = new Bind[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
                types[i] = new Bind(dt.Rows[i]["Code"].ToString(), dt.Rows[i]["Name"].ToString());
            return types;
        }
    }
}
