/*
 * Supplies the program and database versions, the database kind, the database file path and the
 * Jet login values as read-only static properties, each getter returning its value afresh on every
 * read with nothing stored here.
 */
using System.Windows.Forms;

namespace CalmeVik.GBMMS.Common
{
    /// <summary>
    /// 程序与数据库的版本及连接信息
    /// </summary>
    public static class DataBaseInfo
    {
        /// <summary>
        /// 程序版本
        /// </summary>
        public static string Version
        {
            // Read by WinForms from the running program's assembly version information, not from
            // the database.
            get { return Application.ProductVersion; }
        }

        /// <summary>
        /// 数据库版本
        /// </summary>
        public static string DBVersion
        {
            get { return "1.0"; }
        }

        /// <summary>
        /// 版本类型
        /// </summary>
        public static string GetVerType()
        {
            return "Access";
        }

        /// <summary>
        /// 数据库文件
        /// </summary>
        public static string Database
        {
            // Not cached: each read returns the current SettingsXml.DataPath, so a changed path is
            // seen at once.
            get { return SettingsXml.DataPath; }
        }

        /// <summary>
        /// Jet 数据库的默认用户
        /// </summary>
        public static string User
        {
            get { return "Admin"; }
        }

        public static string Password
        {
            get { return ""; }
        }

        /// <summary>
        /// 文件数据库没有服务器
        /// </summary>
        public static string Server
        {
            get { return ""; }
        }
    }
}
