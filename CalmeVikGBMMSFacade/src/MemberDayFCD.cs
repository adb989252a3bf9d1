/*
 * Lists, adds and deletes member-day periods in the MemberDay table, each method running one
 * statement through SQLHelper.
 */
using System;
using System.Data;
using System.Data.OleDb;
using CalmeVik.GBMMS.DBUtility;

namespace CalmeVik.GBMMS.Facade
{
    /// <summary>
    /// 会员日设置
    /// </summary>
    public class MemberDayFCD
    {
        /// <summary>
        /// 得到所有会员日
        /// </summary>
        /// <returns>DataTable(ID, StartDate, EndDate, CreateDate)</returns>
        public DataTable GetMemberDay()
        {
            return SQLHelper.ExecuteDataTable("SELECT ID, StartDate, EndDate, CreateDate FROM MemberDay ORDER BY ID");
        }

        /// <summary>
        /// 添加会员日
        /// </summary>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="createDate">创建日期</param>
        /// <returns>int</returns>
        public int Insert(DateTime startDate, DateTime endDate, DateTime createDate)
        {
            // The ? placeholders bind by position, so the three parameters must follow the column
            // order. ID is not in the column list and is not set here.
            return SQLHelper.ExecuteNonQuery(CommandType.Text,
                "INSERT INTO MemberDay (StartDate, EndDate, CreateDate) VALUES (?, ?, ?)",
                new OleDbParameter("?", startDate), new OleDbParameter("?", endDate), new OleDbParameter("?", createDate));
        }

        /// <summary>
        /// 删除会员日
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>int</returns>
        public int Delete(string id)
        {
            // Returns the number of rows removed, which is 0 when no row has that ID.
            return SQLHelper.ExecuteNonQuery(CommandType.Text, "DELETE FROM MemberDay WHERE ID = ?",
                new OleDbParameter("?", id));
        }
    }
}
