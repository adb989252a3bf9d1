/*
 * Keeps system settings as name/value text pairs in the SysDisposition table and exposes them as
 * typed static properties. The first property read loads the whole table into a dictionary cache,
 * and the cache is reloaded whenever SettingsXml.DataPath differs from the path it was loaded
 * under. Getters parse the cached text with invariant culture, or use a default when the name is
 * absent. Setters change only the cache, so nothing reaches the database until Save writes every
 * cached pair back. Switching DataPath before Save discards values that were set but not saved.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using CalmeVik.GBMMS.Common;
using CalmeVik.GBMMS.DBUtility;

namespace CalmeVik.GBMMS.Facade
{
    /// <summary>
    /// 系统参数设置,保存在数据库 SysDisposition 表中(参数名/值)
    /// </summary>
    public static class SysDispositionFCD
    {
        /// <summary>
        /// Cache of every row in SysDisposition; null until the first read of Values.
        /// </summary>
        private static Dictionary<string, string> _Values;
        /// <summary>
        /// The DataPath the cache was loaded under, compared on each access to detect a database
        /// switch.
        /// </summary>
        private static string _DataPath;

        /// <summary>
        /// 参数值,首次使用(或换了数据库)时从数据库读取
        /// </summary>
        private static Dictionary<string, string> Values
        {
            get
            {
                // Reloads on first use or when the data path has changed since the last load.
                if (_Values == null || _DataPath != SettingsXml.DataPath)
                {
                    _Values = new Dictionary<string, string>();
                    // If two rows share a Name, the later one wins; a NULL Value becomes an empty
                    // string, which the int, float and bool getters then fail to parse.
                    foreach (DataRow row in SQLHelper.ExecuteDataTable("SELECT Name, [Value] FROM SysDisposition").Rows)
                        _Values[row["Name"].ToString()] = row["Value"].ToString();
                    // Recorded only after all rows are read, so if the query throws, the paths
                    // still differ and the next access reloads.
                    _DataPath = SettingsXml.DataPath;
                }
                return _Values;
            }
        }

        private static string Get(string name, object defaultValue)
        {
            string value;
            // A missing name is not added to the cache, so defaults are never written by Save. The
            // default is converted with invariant culture, so 1.3f becomes "1.3" and parses back
            // the same whatever the machine's decimal separator.
            return Values.TryGetValue(name, out value) ? value : Convert.ToString(defaultValue, CultureInfo.InvariantCulture);
        }

        private static void Set(string name, object value)
        {
            // Adds the name if it was not loaded, so Save will insert it. A bool is stored as
            // "True" or "False".
            Values[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static int GetInt(string name, int defaultValue)
        {
            // Throws FormatException when the stored text is not an integer, e.g. an empty string.
            return int.Parse(Get(name, defaultValue), CultureInfo.InvariantCulture);
        }

        private static float GetFloat(string name, float defaultValue)
        {
            return float.Parse(Get(name, defaultValue), CultureInfo.InvariantCulture);
        }

        private static bool GetBool(string name, bool defaultValue)
        {
            // bool.Parse ignores case, so the "True"/"False" written by Set and lower-case text
            // stored in the table both parse.
            return bool.Parse(Get(name, defaultValue));
        }

        /// <summary>
        /// 保存所有参数
        /// </summary>
        public static void Save()
        {
            // Each pair is written as a DELETE of its name followed by an INSERT, which replaces
            // any existing row. OleDb parameters are positional, so the parameter order must match
            // the order of the '?' marks.
            foreach (KeyValuePair<string, string> item in Values)
            {
                SQLHelper.ExecuteNonQuery(CommandType.Text, "DELETE FROM SysDisposition WHERE Name = ?",
                    new OleDbParameter("?", item.Key));
                SQLHelper.ExecuteNonQuery(CommandType.Text, "INSERT INTO SysDisposition (Name, [Value]) VALUES (?, ?)",
                    new OleDbParameter("?", item.Key), new OleDbParameter("?", item.Value));
            }
        }

        /// <summary>
        /// 药品有效期提前统计提示天数
        /// </summary>
        public static int EffectiveDay
        {
            // With no EffectiveDay row, Get returns "90" and GetInt returns 90.
            get { return GetInt("EffectiveDay", 90); }
            set { Set("EffectiveDay", value); }
        }

        /// <summary>
        /// 药品滞销统计提示天数
        /// </summary>
        public static int UnSelledDay
        {
            get { return GetInt("UnSelledDay", 90); }
            set { Set("UnSelledDay", value); }
        }

        /// <summary>
        /// 积分返利基数(分/元)
        /// </summary>
        public static int ReturnBase
        {
            get { return GetInt("ReturnBase", 100); }
            set { Set("ReturnBase", value); }
        }

        /// <summary>
        /// 经营范围:药品
        /// </summary>
        public static bool Medicine
        {
            get { return GetBool("Medicine", true); }
            set { Set("Medicine", value); }
        }

        /// <summary>
        /// 经营范围:中药
        /// </summary>
        public static bool MedicineChinese
        {
            get { return GetBool("MedicineChinese", true); }
            set { Set("MedicineChinese", value); }
        }

        /// <summary>
        /// 会员卡记帐
        /// </summary>
        public static bool IsFillCash
        {
            get { return GetBool("IsFillCash", false); }
            set { Set("IsFillCash", value); }
        }

        /// <summary>
        /// 中医坐堂系数(0-10)
        /// </summary>
        public static float MdcChsDoctor
        {
            get { return GetFloat("MdcChsDoctor", 1f); }
            set { Set("MdcChsDoctor", value); }
        }

        /// <summary>
        /// 中药售价利润系数
        /// </summary>
        public static float MdcChsInCome
        {
            // With no row, the default 1.3f goes through Get as "1.3" and parses back to 1.3f.
            get { return GetFloat("MdcChsInCome", 1.3f); }
            set { Set("MdcChsInCome", value); }
        }

        /// <summary>
        /// 药品售价利润系数
        /// </summary>
        public static float MdcInCome
        {
            get { return GetFloat("MdcInCome", 1.3f); }
            set { Set("MdcInCome", value); }
        }

        /// <summary>
        /// 返利操作:true 系统自动,false 手工
        /// </summary>
        public static bool ReturnOption
        {
            get { return GetBool("ReturnOption", false); }
            set { Set("ReturnOption", value); }
        }

        /// <summary>
        /// 系统自动返利日期("MM月dd日")
        /// </summary>
        public static string AutoReturnDate
        {
            get { return Get("AutoReturnDate", ""); }
            set { Set("AutoReturnDate", value); }
        }

        /// <summary>
        /// 报表打印机
        /// </summary>
        public static string ReportPrinter
        {
            get { return Get("ReportPrinter", "默认打印机"); }
            set { Set("ReportPrinter", value); }
        }

        /// <summary>
        /// 报表打印机的 A4 纸张类型(RawKind),-1 为没有
        /// </summary>
        public static int A4_RawKind
        {
            // -1 is the value for no A4 paper type.
            get { return GetInt("A4_RawKind", -1); }
            set { Set("A4_RawKind", value); }
        }

        /// <summary>
        /// 零售小票打印机
        /// </summary>
        public static string TicketPrinter
        {
            get { return Get("TicketPrinter", "默认打印机"); }
            set { Set("TicketPrinter", value); }
        }

        /// <summary>
        /// 备份文件个数最多(3-8)
        /// </summary>
        public static int BackUpFileMax
        {
            get { return GetInt("BackUpFileMax", 6); }
            set { Set("BackUpFileMax", value); }
        }

        /// <summary>
        /// 备份路径
        /// </summary>
        public static string BackUpPath
        {
            get { return Get("BackUpPath", ""); }
            set { Set("BackUpPath", value); }
        }

        /// <summary>
        /// 指定备份路径
        /// </summary>
        public static bool BackUpPathIs
        {
            get { return GetBool("BackUpPathIs", false); }
            set { Set("BackUpPathIs", value); }
        }

        /// <summary>
        /// 每隔几天备份一次(0-60)
        /// </summary>
        public static int BackUpPerDay
        {
            get { return GetInt("BackUpPerDay", 20); }
            set { Set("BackUpPerDay", value); }
        }

        /// <summary>
        /// 备份时间(显示 "HH:mm")
        /// </summary>
        public static DateTime BackUpTime
        {
            // The stored text must match "yyyy-MM-dd HH:mm:ss" exactly; any other layout makes
            // ParseExact throw FormatException.
            get { return DateTime.ParseExact(Get("BackUpTime", "2012-03-03 23:01:00"), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }
            // The value is formatted here, so Set's Convert.ToString receives a string and keeps
            // it as it is, and the getter's pattern can read it back.
            set { Set("BackUpTime", value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// 定时备份
        /// </summary>
        public static bool BackUpTimeIs
        {
            get { return GetBool("BackUpTimeIs", false); }
            set { Set("BackUpTimeIs", value); }
        }

        /// <summary>
        /// 入库数量可与负库存相抵
        /// </summary>
        public static bool InCountTogether
        {
            get { return GetBool("InCountTogether", false); }
            set { Set("InCountTogether", value); }
        }

        /// <summary>
        /// 出库记录不纳入销售统计
        /// </summary>
        public static bool OutStorageSellReport
        {
            get { return GetBool("OutStorageSellReport", false); }
            set { Set("OutStorageSellReport", value); }
        }

        /// <summary>
        /// 零售修改应付总价平摊打折
        /// </summary>
        public static bool IsPayDiscount
        {
            get { return GetBool("IsPayDiscount", false); }
            set { Set("IsPayDiscount", value); }
        }

        /// <summary>
        /// 允许零售最低折扣(%,0-100)
        /// </summary>
        public static int MinDiscount
        {
            get { return GetInt("MinDiscount", 100); }
            set { Set("MinDiscount", value); }
        }

        /// <summary>
        /// 零售销售人员默认营业员
        /// </summary>
        public static bool IsSellerTogether
        {
            get { return GetBool("IsSellerTogether", false); }
            set { Set("IsSellerTogether", value); }
        }

        /// <summary>
        /// 销售时是否提示登记
        /// </summary>
        public static bool IsSellMessageBox
        {
            get { return GetBool("IsSellMessageBox", false); }
            set { Set("IsSellMessageBox", value); }
        }

        /// <summary>
        /// 销售时提示登记的药品分类代码,以 '|' 分隔
        /// </summary>
        public static string SellMessageBox
        {
            get { return Get("SellMessageBox", ""); }
            set { Set("SellMessageBox", value); }
        }

        /// <summary>
        /// 开启会员日
        /// </summary>
        public static bool EnableMemberDay
        {
            get { return GetBool("EnableMemberDay", false); }
            set { Set("EnableMemberDay", value); }
        }

        /// <summary>
        /// 中药代码模糊查询(代码前加 "%")
        /// </summary>
        public static bool ChsCodeLike
        {
            // Has no setter, so this value can only be changed through its row in the table.
            get { return GetBool("ChsCodeLike", false); }
        }
    }
}
