/*
 * Base class for statistical reports. Subclasses supply the title, the parameter box, the type and
 * Show. This class supplies the report folder, database logon for every report table, and the
 * window that shows the report. It also builds parameter group boxes whose controls have fixed
 * names (numDay, dtpStart, dtpEnd, cboType), so report code can find them by name. Controls are
 * laid out in rows 30 pixels apart. Labels sit at x 12 and inputs at x 90.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Windows.Forms;
using CalmeVik.GBMMS.Common;
using CalmeVik.GBMMS.DBUtility;
using CalmeVik.GBMMS.Facade;

namespace CalmeVik.GBMMS.StatisticalReport.Common
{
    /// <summary>
    /// 统计报表基类:标题、参数控件、类型和生成报表由各报表实现,
    /// 报表路径、数据库连接、报表窗口和常用参数控件由这里提供
    /// </summary>
    public abstract class ReportBase
    {
        /// <summary>
        /// Folder relative to the program's startup directory.
        /// </summary>
        private const string REPORT_FILE_PATH = "Report\\";

        /// <summary>
        /// 报表标题
        /// </summary>
        public abstract string Title { get; }

        /// <summary>
        /// 报表参数控件,其直接子控件按名称取值
        /// </summary>
        public abstract GroupBox ParametControl { get; set; }

        /// <summary>
        /// 报表类型
        /// </summary>
        public abstract ReportType Type { get; }

        /// <summary>
        /// 生成并显示报表
        /// </summary>
        public abstract void Show();

        /// <summary>
        /// 完成事件(报表窗口建立时报告 80、90、95)
        /// </summary>
        public virtual event CompleteHandler Completed;

        /// <summary>
        /// 当前报表查看器
        /// </summary>
        public CrystalReportViewer CurReportViewer { get; set; }

        /// <summary>
        /// 当前报表文档
        /// </summary>
        public ReportDocument CurReportDocument { get; set; }

        /// <summary>
        /// 企业名称(注册的药店)
        /// </summary>
        protected string CompanyName
        {
            get { return RegisterInfo.Drugstore; }
        }

        /// <summary>
        /// 报表路径:程序目录下 Report\P_A4\
        /// </summary>
        protected string GetReportPath(Report_PaperSize paperSize)
        {
            // Returns a directory ending in a backslash. For example, a startup path of C:\GBMMS
            // gives C:\GBMMS\Report\P_A4\.
            return Application.StartupPath + "\\" + REPORT_FILE_PATH + "P_A4\\";
        }

        /// <summary>
        /// 将报表指向数据库
        /// </summary>
        protected void ConnectReports(ReportDocument reportDocument)
        {
            // One ConnectionInfo, filled from DataBaseInfo, is shared by every table in the
            // document.
            CrystalDecisions.Shared.ConnectionInfo connectionInfo = new CrystalDecisions.Shared.ConnectionInfo();
            connectionInfo.DatabaseName = DataBaseInfo.Database;
            connectionInfo.UserID = DataBaseInfo.User;
            connectionInfo.Password = DataBaseInfo.Password;
            connectionInfo.ServerName = DataBaseInfo.Server;
            foreach (Table table in reportDocument.Database.Tables)
            {
                // Takes the table's own logon info, replaces its connection and reapplies it; the
                // new connection is stored only through ApplyLogOnInfo.
                CrystalDecisions.Shared.TableLogOnInfo tableLogonInfo = table.LogOnInfo;
                tableLogonInfo.ConnectionInfo = connectionInfo;
                table.ApplyLogOnInfo(tableLogonInfo);
            }
        }

        /// <summary>
        /// 显示报表:在新的(非模式)窗口中显示当前报表查看器,窗口关闭时关闭报表文档
        /// </summary>
        protected void ShowReport()
        {
            // Completed is raised without a null check, so a handler must be attached before
            // ShowReport runs. CurReportDocument and CurReportViewer must also be set first.
            Completed(80);

            // Copied to a local so the closing handler closes this window's document, even if
            // CurReportDocument is later replaced for another report.
            ReportDocument document = CurReportDocument;
            Form reportFrom = new Form();
            reportFrom.FormClosed += delegate { document.Close(); };
            reportFrom.WindowState = FormWindowState.Maximized;
            reportFrom.FormBorderStyle = FormBorderStyle.FixedDialog;
            reportFrom.Text = Title;
            reportFrom.Icon = CalmeVik.GBMMS.Windows.Report.Properties.Resources.Report_Bound;

            Completed(90);

            // The viewer fills the window.
            CurReportViewer.Dock = DockStyle.Fill;
            CurReportViewer.ShowRefreshButton = false;
            reportFrom.Controls.Add(CurReportViewer);

            Completed(95);
            // Show is non-modal and returns at once, so the caller continues while the report
            // window stays open.
            reportFrom.Show();
        }

        /// <summary>
        /// 天数参数(近效期天数)
        /// </summary>
        /// <returns>含 NumericUpDown "numDay"</returns>
        protected GroupBox GetParametDay(int day)
        {
            // Same layout as the unsold-days box; only the label text differs.
            return NewDayGroupBox("近效期天数:", day);
        }

        /// <summary>
        /// 天数参数(滞销天数)
        /// </summary>
        /// <returns>含 NumericUpDown "numDay"</returns>
        protected GroupBox GetParametUnSellDay(int day)
        {
            return NewDayGroupBox("未销售天数:", day);
        }

        /// <summary>
        /// 日期段参数
        /// </summary>
        /// <returns>含 DateTimePicker "dtpStart"、"dtpEnd"</returns>
        protected GroupBox GetParametDate(DateTime startDate, DateTime endDate)
        {
            // Start date on row 0 and end date on row 1.
            GroupBox groupBox = NewGroupBox();
            AddLabel(groupBox, "起始日期:", 0);
            groupBox.Controls.Add(NewDateTimePicker("dtpStart", startDate, 0));
            AddLabel(groupBox, "截止日期:", 1);
            groupBox.Controls.Add(NewDateTimePicker("dtpEnd", endDate, 1));
            return groupBox;
        }

        /// <summary>
        /// 药品分类和日期段参数
        /// </summary>
        /// <param name="isMds">true 西药分类,false 中药分类</param>
        /// <returns>含 "dtpStart"、"dtpEnd" 和 ComboBox "cboType"(Bind,Code "*" 为全部)</returns>
        protected GroupBox GetParametTypeDate(DateTime startDate, DateTime endDate, bool isMds)
        {
            // Adds the type list on row 2, below the two date rows.
            GroupBox groupBox = GetParametDate(startDate, endDate);
            AddLabel(groupBox, "药品分类:", 2);
            // When isMds is false, the categories come from BaseInfo rows with MdsType "Z" and
            // NodeType "FL".
            groupBox.Controls.Add(NewComboBox(new Bind("*", "全部"), isMds ? CommonFCD.GetMdsType() : GetBaseInfo("Z", "FL")));
            return groupBox;
        }

        /// <summary>
        /// 供应商和日期段参数
        /// </summary>
        /// <returns>含 "dtpStart"、"dtpEnd" 和 ComboBox "cboType"(Bind,Code "" 为全部)</returns>
        protected GroupBox GetParametMdsSupplyFactoryDate(DateTime startDate, DateTime endDate)
        {
            GroupBox groupBox = GetParametDate(startDate, endDate);
            AddLabel(groupBox, "供 应 商:", 2);
            // The "all" item here has Code "", while the type-and-date box uses "*", so code
            // reading cboType must test the matching value.
            groupBox.Controls.Add(NewComboBox(new Bind("", "全部"), GetBaseInfo("X", "GY")));
            return groupBox;
        }

        /// <summary>
        /// 基础信息项
        /// </summary>
        private static Bind[] GetBaseInfo(string mdsType, string nodeType)
        {
            // Rows come back sorted by Code. An empty result gives an empty array, leaving only
            // the "all" item in the list.
            DataTable dt = SQLHelper.ExecuteDataTable("select Code, Name from BaseInfo where MdsType=? and NodeType=? order by Code",
                new OleDbParameter("?", mdsType), new OleDbParameter("?", nodeType));
            Bind[] items = new Bind[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
                items[i] = new Bind(dt.Rows[i]["Code"].ToString(), dt.Rows[i]["Name"].ToString());
            return items;
        }

        private static GroupBox NewGroupBox()
        {
            GroupBox groupBox = new GroupBox();
            groupBox.Text = "报表参数";
            // 120 pixels high fits the three rows at y 22, 52 and 82.
            groupBox.Size = new Size(260, 120);
            return groupBox;
        }

        private static GroupBox NewDayGroupBox(string text, int day)
        {
            GroupBox groupBox = NewGroupBox();
            AddLabel(groupBox, text, 0);
            NumericUpDown numDay = new NumericUpDown();
            numDay.Name = "numDay";
            numDay.Location = new Point(90, 22);
            // Maximum is set before Value because the default Maximum is 100: a day of 180 would
            // otherwise throw ArgumentOutOfRangeException. Any day below 0 or above 9999 still
            // throws.
            numDay.Maximum = 9999;
            numDay.Value = day;
            groupBox.Controls.Add(numDay);
            return groupBox;
        }

        private static void AddLabel(GroupBox groupBox, string text, int row)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            // Row 0 gives y 26 and row 2 gives y 86, 4 pixels below the input on the same row (22
            // + row * 30).
            label.Location = new Point(12, 26 + row * 30);
            groupBox.Controls.Add(label);
        }

        private static DateTimePicker NewDateTimePicker(string name, DateTime value, int row)
        {
            DateTimePicker picker = new DateTimePicker();
            picker.Name = name;
            picker.Format = DateTimePickerFormat.Short;
            picker.Location = new Point(90, 22 + row * 30);
            picker.Width = 150;
            // A value outside the picker's MinDate–MaxDate range throws
            // ArgumentOutOfRangeException.
            picker.Value = value;
            return picker;
        }

        private static ComboBox NewComboBox(Bind all, Bind[] items)
        {
            ComboBox comboBox = new ComboBox();
            comboBox.Name = "cboType";
            comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            // y 82 is row 2 in the 22 + row * 30 layout.
            comboBox.Location = new Point(90, 82);
            comboBox.Width = 150;
            comboBox.Items.Add(all);
            comboBox.Items.AddRange(items);
            // Index 0 is the "all" item added first.
            comboBox.SelectedIndex = 0;
            return comboBox;
        }
    }
}
