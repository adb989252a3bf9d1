// A plain stand-in for Crystal Reports (CrystalDecisions.*), which is not to be had. Only the
// members the program calls are here. No .rpt file is read: Load keeps the path, SetDataSource keeps
// the DataTable, and the viewer shows the parameter values it was handed (the title among them) and
// the data source in a grid. Double-clicking a row drills down: DrillDownSubreport is raised with the
// viewer's PageView as the source, and subreport 0's data is then shown in a second grid.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace CrystalDecisions.Shared
{
    /// <summary>
    /// 纸张大小(由打印机的纸张编号转换而来)
    /// </summary>
    public enum PaperSize
    {
        DefaultPaperSize = 0
    }

    /// <summary>
    /// 参数值
    /// </summary>
    public abstract class ParameterValue
    {
    }

    /// <summary>
    /// 单个参数值
    /// </summary>
    public class ParameterDiscreteValue : ParameterValue
    {
        public object Value { get; set; }
    }

    /// <summary>
    /// 参数值列表
    /// </summary>
    public class ParameterValues : System.Collections.ObjectModel.Collection<ParameterValue>
    {
    }

    /// <summary>
    /// 报表参数
    /// </summary>
    public class ParameterField
    {
        internal string Name;

        public ParameterValues CurrentValues { get; set; } = new ParameterValues();
    }

    /// <summary>
    /// 报表参数集合,按名称取参数,第一次取时建立
    /// </summary>
    public class ParameterFields
    {
        internal readonly List<ParameterField> Fields = new List<ParameterField>();

        public ParameterField this[string name]
        {
            get
            {
                ParameterField field = Fields.Find(f => f.Name == name);
                if (field == null)
                {
                    field = new ParameterField { Name = name };
                    Fields.Add(field);
                }
                return field;
            }
        }
    }

    /// <summary>
    /// 数据库连接信息
    /// </summary>
    public class ConnectionInfo
    {
        public string DatabaseName { get; set; }
        public string UserID { get; set; }
        public string Password { get; set; }
        public string ServerName { get; set; }
    }

    /// <summary>
    /// 表的登录信息
    /// </summary>
    public class TableLogOnInfo
    {
        public ConnectionInfo ConnectionInfo { get; set; } = new ConnectionInfo();
    }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    /// <summary>
    /// 报表文档
    /// </summary>
    public class ReportDocument
    {
        public ReportDocument()
        {
            // The document has the one table that SetDataSource fills.
            Database.Tables.Add(new Table());
        }

        /// <summary>
        /// 报表文件路径(文件不读取)
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// 已载入,Close 后为 false
        /// </summary>
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// SetDataSource 给的数据表
        /// </summary>
        public DataTable DataSource { get; private set; }

        public PrintOptions PrintOptions { get; } = new PrintOptions();

        public Database Database { get; } = new Database();

        /// <summary>
        /// 子报表,按序号取,第一次取时建立
        /// </summary>
        public Subreports Subreports { get; } = new Subreports();

        public void Load(string fileName)
        {
            FileName = fileName;
            IsLoaded = true;
        }

        public void SetDataSource(object dataSet)
        {
            DataSource = (DataTable)dataSet;
        }

        public void Close()
        {
            IsLoaded = false;
        }
    }

    /// <summary>
    /// 子报表集合
    /// </summary>
    public class Subreports
    {
        private readonly List<ReportDocument> list = new List<ReportDocument>();

        public ReportDocument this[int index]
        {
            get
            {
                while (list.Count <= index)
                {
                    list.Add(new ReportDocument());
                }
                return list[index];
            }
        }
    }

    /// <summary>
    /// 打印选项
    /// </summary>
    public class PrintOptions
    {
        public string PrinterName { get; set; }
        public PaperSize PaperSize { get; set; }
    }

    /// <summary>
    /// 报表的数据库
    /// </summary>
    public class Database
    {
        public Tables Tables { get; } = new Tables();
    }

    /// <summary>
    /// 报表的表集合
    /// </summary>
    public class Tables : List<Table>
    {
    }

    /// <summary>
    /// 报表的表
    /// </summary>
    public class Table
    {
        public TableLogOnInfo LogOnInfo { get; private set; } = new TableLogOnInfo();

        public void ApplyLogOnInfo(TableLogOnInfo logOnInfo)
        {
            LogOnInfo = logOnInfo;
        }
    }
}

namespace CrystalDecisions.Windows.Forms
{
    /// <summary>
    /// 子报表下钻事件
    /// </summary>
    public delegate void DrillSubreportEventHandler(object source, DrillSubreportEventArgs e);

    /// <summary>
    /// 子报表下钻事件参数
    /// </summary>
    public class DrillSubreportEventArgs : EventArgs
    {
    }

    /// <summary>
    /// 报表页:数据表格,下钻后下方显示子报表的数据
    /// </summary>
    public class PageView : Control
    {
        private readonly CrystalReportViewer viewer;
        internal readonly DataGridView Grid = NewGrid();
        internal readonly DataGridView SubreportGrid = NewGrid();

        internal PageView(CrystalReportViewer viewer)
        {
            this.viewer = viewer;
            Grid.Dock = DockStyle.Fill;
            SubreportGrid.Dock = DockStyle.Bottom;
            SubreportGrid.Visible = false;
            Grid.CellDoubleClick += (sender, e) =>
            {
                if (e.RowIndex >= 0)
                {
                    viewer.DrillDown(this);
                }
            };
            Controls.Add(Grid);
            Controls.Add(SubreportGrid);
        }

        public ParameterFields ParameterFieldInfo
        {
            get { return viewer.ParameterFieldInfo; }
        }

        private static DataGridView NewGrid()
        {
            DataGridView grid = new DataGridView();
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            return grid;
        }
    }

    /// <summary>
    /// 报表查看器
    /// </summary>
    public class CrystalReportViewer : Control
    {
        private readonly Label lblParameters = new Label();
        private readonly PageView pageView;

        public CrystalReportViewer()
        {
            pageView = new PageView(this);
            pageView.Dock = DockStyle.Fill;
            lblParameters.Dock = DockStyle.Top;
            Controls.Add(pageView);
            Controls.Add(lblParameters);
        }

        public object ReportSource { get; set; }

        public ParameterFields ParameterFieldInfo { get; } = new ParameterFields();

        public bool ShowGroupTreeButton { get; set; }

        public bool DisplayGroupTree { get; set; }

        public bool ShowRefreshButton { get; set; }

        public event DrillSubreportEventHandler DrillDownSubreport;

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            StringBuilder text = new StringBuilder();
            foreach (ParameterField field in ParameterFieldInfo.Fields)
            {
                List<string> values = new List<string>();
                foreach (ParameterValue value in field.CurrentValues)
                {
                    values.Add(Convert.ToString((value as ParameterDiscreteValue)?.Value));
                }
                text.AppendLine(field.Name + ": " + string.Join(", ", values));
            }
            lblParameters.Text = text.ToString();
            lblParameters.Height = (ParameterFieldInfo.Fields.Count + 1) * lblParameters.Font.Height;
            ReportDocument document = ReportSource as ReportDocument;
            pageView.Grid.DataSource = document == null ? null : document.DataSource;
        }

        internal void DrillDown(PageView source)
        {
            if (DrillDownSubreport == null)
            {
                return;
            }
            DrillDownSubreport(source, new DrillSubreportEventArgs());
            pageView.SubreportGrid.Height = pageView.Height / 2;
            pageView.SubreportGrid.DataSource = ((ReportDocument)ReportSource).Subreports[0].DataSource;
            pageView.SubreportGrid.Visible = true;
        }
    }
}
