/*
 * Builds a monthly count of herbal consumption visits over a date range whose default is the past
 * year. Show loads ConsumptionPersonsReport.rpt, applies printer settings and sets the title,
 * date-range and company parameters. It then binds per-month totals of all consumptions and of
 * those that have a member record. Progress reaches Completed subscribers through CompleteDeleget,
 * called by Show at fixed percentages and by Completing for progress from the base class.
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
    /// <summary>
    /// Monthly herbal-medicine consumption report, built on the same template as the daily report.
    /// </summary>
    public class MdcChsMonthConsumptionPersonsReport : ReportBase
    {
        /// <summary>
        /// Combined delegate of the Completed subscribers, invoked by Show at percentages from 10
        /// to 100 and by Completing.
        /// </summary>
        private CompleteHandler CompleteDeleget = null;//完成状态处理事件

        private string strTitle;

        private GroupBox paramGPBControl;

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
        public MdcChsMonthConsumptionPersonsReport()
        {
            strTitle = "中药消费人员流量统计月报表";
            //设置参数并响应参数默认值
            paramGPBControl = GetParametDate(DateTime.Now.AddYears(-1), DateTime.Now);
            // Forwards progress raised through the base class's Completed event to this class's
            // subscribers.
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
            // Printer overrides apply only when a specific printer is configured. The paper size
            // is set only when A4_RawKind is 0 or more.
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
            DateTime dtStart = ((DateTimePicker)paramGPBControl.Controls["dtpStart"]).Value;
            beg.Value = dtStart.Date.ToString("yyyy年MM月dd日");
            ParameterDiscreteValue end = new ParameterDiscreteValue();
            DateTime dtEnd = ((DateTimePicker)paramGPBControl.Controls["dtpEnd"]).Value;
            // Only the Date part is used, both in these text parameters and in the query, so the
            // time of day picked has no effect.
            end.Value = dtEnd.Date.ToString("yyyy年MM月dd日");

            paramFields["ReportTitle"].CurrentValues.Add(title);
            paramFields["@StartDate"].CurrentValues.Add(beg);
            paramFields["@EndDate"].CurrentValues.Add(end);
            CompleteDeleget(55);
            //企业名称
            ParameterDiscreteValue company = new ParameterDiscreteValue();
            company.Value = CompanyName;
            // The shared template must define Company alongside ReportTitle, @StartDate and
            // @EndDate, because each is looked up by name.
            paramFields["Company"].CurrentValues.Add(company);

            // Rows are grouped by year and month, for example "2024年03月", and ordered by that
            // text, so a range that crosses a year lists 2024年12月 before 2025年01月. The end
            // bound is the midnight after the end day.
            CurReportDocument.SetDataSource(SQLHelper.ExecuteDataTable(string.Format(@"select count(ID) as PersonTimes,count(ConsumptionID ) as MemberTimes  ,format(PayDate,'YYYY年MM月') as [Date] from Consumption  left  OUTER JOIN MemberConsumption on Consumption.ID=MemberConsumption.ConsumptionID  
                                    where(PayDate>=cdate('{0}') and PayDate<cdate('{1}') and ID like 'Z%')  group by format(PayDate,'YYYY年MM月') order by format(PayDate,'YYYY年MM月') ",dtStart.Date,dtEnd.Date.AddDays(1))));
            // The left outer join keeps consumptions that have no member record. PersonTimes
            // therefore counts every joined 'Z' row, while MemberTimes counts only rows with a
            // matched ConsumptionID. For example, 40 consumptions in a month, 15 of them with one
            // member row each, give 40 and 15.
            CompleteDeleget(70);
            base.ShowReport();
            CompleteDeleget(100);
        }
    }
}
