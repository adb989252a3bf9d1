/*
 * Runs Jet OLE DB commands, opening a new connection for each call and disposing it before the
 * call returns. ExecuteDataTable and ExecuteNonQuery both go through PrepareCommand, which opens
 * the connection and attaches the caller's parameters.
 */
using System;
using System.Data;
using System.Data.OleDb;
using CalmeVik.GBMMS.Common;

namespace CalmeVik.GBMMS.DBUtility
{
    /// <summary>
    /// 数据库访问帮助类(Jet OLE DB)
    /// </summary>
    public static class SQLHelper
    {
        /// <summary>
        /// 连接字符串,指向 SettingsXml.DataPath 的数据库
        /// </summary>
        private static string ConnectionString
        {
            // The string is rebuilt on each access, so a changed DataPath applies to the next
            // command.
            get { return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SettingsXml.DataPath; }
        }

        /// <summary>
        /// 执行查询,返回结果表
        /// </summary>
        public static DataTable ExecuteDataTable(string cmdText, params OleDbParameter[] commandParameters)
        {
            using (OleDbConnection conn = new OleDbConnection(ConnectionString))
            {
                OleDbCommand cmd = PrepareCommand(conn, CommandType.Text, cmdText, commandParameters);
                DataTable dt = new DataTable();
                // The table is fully loaded before the connection is disposed, so it stays usable
                // after return.
                new OleDbDataAdapter(cmd).Fill(dt);
                return dt;
            }
        }

        /// <summary>
        /// 执行命令,返回受影响的行数
        /// </summary>
        public static int ExecuteNonQuery(CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {
            using (OleDbConnection conn = new OleDbConnection(ConnectionString))
            {
                return PrepareCommand(conn, cmdType, cmdText, commandParameters).ExecuteNonQuery();
            }
        }

        private static OleDbCommand PrepareCommand(OleDbConnection conn, CommandType cmdType, string cmdText, OleDbParameter[] commandParameters)
        {
            conn.Open();
            OleDbCommand cmd = new OleDbCommand(cmdText, conn);
            cmd.CommandType = cmdType;
            if (commandParameters != null)
                cmd.Parameters.AddRange(commandParameters);
            return cmd;
        }
    }
}
