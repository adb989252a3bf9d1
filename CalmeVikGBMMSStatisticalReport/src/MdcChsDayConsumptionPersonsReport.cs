/*
 * Builds a Crystal Reports daily report of consumption head counts for a date range chosen in a
 * parameter group box. The constructor sets the title and creates the date group, with its range
 * defaulting to one month back through now. It also routes the base class's Completed event to
 * this class's own subscribers. Show creates a viewer and document, loads the template, and fills
 * in the title, date and company parameters. It then binds a query result as the data source and
 * reports rising progress values through the shared delegate before calling ShowReport.
 */
using System;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CalmeVik.GBMMS.DBUtility;
using CalmeVik.GBMMS.StatisticalReport.Common;
using CalmeVik.GBMMS.Facade;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using System.Runtime.Remoting.Messaging;


namespace CalmeVik.GBMMS.StatisticalReport
{
    public class MdcChsDayConsumptionPersonsReport : ReportBase
    {
        /// <summary>
        /// Holds the handlers added through the overridden Completed event. Show and Completing
        /// invoke it to report progress percentages.
        /// </summary>
        private CompleteHandler CompleteDeleget = null;//完成状态处理事件

        private string strTitle;

        private GroupBox paramGPBControl;

        /// <summary>
        /// Overriding the accessors keeps subscribers in the private delegate rather than the base
        /// event, so the base's own notifications reach them only through Completing.
        /// </summary>
        public override event CompleteHandler Completed
        {
            add
            {
                CompleteDeleget += value;
            }

            remove
            {
                CompleteDeleget -= value;
            }
        }
        //类构造函数，初始化数据
        public MdcChsDayConsumptionPersonsReport()
        {
            strTitle = "中药消费人员流量统计日报表";
            paramGPBControl = GetParametDate(DateTime.Now.AddMonths(-1), DateTime.Now);
            // Subscribing to the base event sends any progress the base class raises through
            // Completing to the same handlers.
            base.Completed += new CompleteHandler(Completing);
        }
        //报表标题
        public override string Title
        {
            get { return strTitle; }
        }
        //报表参数控件(可以自定义样式)
        public override GroupBox ParametControl
        {
            get { return paramGPBControl; }
            set { paramGPBControl = value; }
        }
        //报表类型
        public override ReportType Type
        {
            get { return ReportType.ConsumptionReport; }
        }
        //完成时间处理程序
        private void Completing(int present)
        {
            CompleteDeleget(present);
        }
        public override void Show()
        {
            // Progress values climb from 10 to 100 as Show works through its steps, so a listener
            // can follow how far loading has got.
            CompleteDeleget(10);
            //实例化报表控件
            CurReportViewer = new CrystalReportViewer();
            //实例化报表文档
            CurReportDocument = new ReportDocument();
            CompleteDeleget(20);
            //装载报表模板
                CurReportDocument.Load(GetReportPath(Report_PaperSize.Default) + "ConsumptionPersonsReport.rpt");
                CurReportViewer.ShowGroupTreeButton = false;
                CurReportViewer.DisplayGroupTree = false;
                CurReportViewer.ReportSource = CurReportDocument;

                CompleteDeleget(30);
             //绑定报表
                ConnectReports(CurReportDocument);

                //为报表中的参数字段赋值
                ParameterFields paramFields = CurReportViewer.ParameterFieldInfo;
            // The printer is overridden only when the configured name differs from that literal.
            // The paper size is set only when A4_RawKind is zero or more, cast straight to the
            // PaperSize enum.
            if (SysDispositionFCD.ReportPrinter != "默认打印机")
            {
                CurReportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                if (SysDispositionFCD.A4_RawKind > -1)
                    CurReportDocument.PrintOptions.PaperSize = (PaperSize)SysDispositionFCD.A4_RawKind;
            }
                 CompleteDeleget(40);
                //报表标题
                ParameterDiscreteValue title = new ParameterDiscreteValue();
                title.Value = Title;
                //报表期初期止
                ParameterDiscreteValue beg = new ParameterDiscreteValue();
                CompleteDeleget(50);
                // The controls are looked up by name, so a group box assigned through
                // ParametControl must contain DateTimePickers named dtpStart and dtpEnd, or this
                // cast fails.
                DateTime dtStart = ((DateTimePicker)paramGPBControl.Controls["dtpStart"]).Value;
                // The time of day is dropped and only the date is shown as report text. The query
                // below uses the full DateTime values, not these strings.
                beg.Value = dtStart.Date.ToString("yyyy年MM月dd日");
                ParameterDiscreteValue end = new ParameterDiscreteValue();
                DateTime dtEnd = ((DateTimePicker)paramGPBControl.Controls["dtpEnd"]).Value;
                end.Value = dtEnd.Date.ToString("yyyy年MM月dd日");

                // These names must match the parameter fields defined in the loaded template.
                paramFields["ReportTitle"].CurrentValues.Add(title);
                paramFields["@StartDate"].CurrentValues.Add(beg);
                paramFields["@EndDate"].CurrentValues.Add(end);
                CompleteDeleget(55);
                //企业名称
                ParameterDiscreteValue company = new ParameterDiscreteValue();
                company.Value = CompanyName;
                paramFields["Company"].CurrentValues.Add(company);
       
            // count(ConsumptionID) counts only rows matched in MemberConsumption, so MemberTimes
            // is the member share of PersonTimes. Grouping is by the day of PayDate, and the end
            // bound is the midnight after the end day. Only IDs starting with 'Z' are counted.
            CurReportDocument.SetDataSource(SQLHelper.ExecuteDataTable(string.Format(@"select count(ID) as PersonTimes,count(ConsumptionID ) as MemberTimes  ,format(PayDate,'YYYY-MM-DD') as [Date] from Consumption  left  OUTER JOIN MemberConsumption on Consumption.ID=MemberConsumption.ConsumptionID  
                                    where(PayDate>=cdate('{0}') and PayDate<cdate('{1}') and ID like 'Z%')  group by format(PayDate,'YYYY-MM-DD') order by format(PayDate,'YYYY-MM-DD') ",dtStart.Date,dtEnd.Date.AddDays(1))));
                CompleteDeleget(70);
                // ShowReport runs after the parameters and data source are set, so the document it
                // shows already has its rows bound.
                base.ShowReport();
                CompleteDeleget(100);
        }
    }
}
