/*
 * Builds the daily customer-flow report. Show loads the report file, runs ConnectReports, and sets
 * the title, company and date-range parameters. It then binds one row per pay day, counting all
 * consumptions with an X-prefixed ID and, separately, those that have a member record. The dates
 * come from the dtpStart and dtpEnd pickers in the parameter box, which defaults to the month
 * ending now. Progress goes from 10 to 100 through Completed, and progress from the base is passed
 * on by Completing.
 */
using System;
using CalmeVik.GBMMS.StatisticalReport.Common;

using CrystalDecisions;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using CalmeVik.GBMMS.DBUtility;
using System.Data.OleDb;
using CalmeVik.GBMMS.Facade;
namespace CalmeVik.GBMMS.StatisticalReport
{
    /// <summary>
    /// 药品消费人员流量统计日报表
    /// </summary>
    public class MdcDayConsumptionPersonsReport : ReportBase
    {
        public override event CompleteHandler Completed;
        private string strTitle = "药品消费人员流量统计日报表";
        private System.Windows.Forms.GroupBox paramGPBControl;//显示报表参数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public MdcDayConsumptionPersonsReport()
        {
            paramGPBControl = GetParametDate(System.DateTime.Now.AddMonths(-1), System.DateTime.Now);
            // Passes progress raised on the base event on to this class's Completed subscribers.
            base.Completed += new CompleteHandler(Completing);
        }

        public override string Title
        {
            get { return strTitle; }
        }

        public override System.Windows.Forms.GroupBox ParametControl
        {
            get
            {
                return paramGPBControl;
                
            }
            set
            {
                paramGPBControl = value;
            }
        }

        public override CalmeVik.GBMMS.StatisticalReport.Common.ReportType Type
        {
            get
            {
                return ReportType.MoneyReport;
            }
        }

        private void Completing(int present)
        {
            Completed(present);
        }

        public override void Show()
        {
            Completed(10);
            CurReportViewer = new CrystalReportViewer();
            CurReportDocument = new ReportDocument();
            Completed(20);

            CurReportDocument.Load(GetReportPath(Report_PaperSize.Default) + "ConsumptionPersonsReport.rpt");

            CurReportViewer.ShowGroupTreeButton = false;
            CurReportViewer.DisplayGroupTree = false;
            CurReportViewer.ReportSource = CurReportDocument;

            Completed(30);
            // Runs after the document is loaded and attached to the viewer, and before any printer
            // options or parameter values are set.
            base.ConnectReports(CurReportDocument);
            ParameterFields fields = CurReportViewer.ParameterFieldInfo;

            // A configured printer replaces the default one; the paper size is forced only for a
            // raw kind of zero or more.
            if (SysDispositionFCD.ReportPrinter != "默认打印机")
            {
                CurReportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;//新添加的指定打印机
                if (SysDispositionFCD.A4_RawKind > -1)
                    CurReportDocument.PrintOptions.PaperSize = (PaperSize)SysDispositionFCD.A4_RawKind;//都使用A4的
            }

            Completed(40);

            ParameterDiscreteValue nameValue = new ParameterDiscreteValue();
            nameValue.Value = Title;
            ParameterDiscreteValue param_startDate = new ParameterDiscreteValue();
            Completed(50);
            DateTime startDate = ((DateTimePicker)paramGPBControl.Controls["dtpStart"]).Value;
            // These strings are only for display in the report header; the query uses the typed
            // dates built further down, not these strings.
            param_startDate.Value = startDate.Date.ToString("yyyy年MM月dd日");
            ParameterDiscreteValue param_EndDate = new ParameterDiscreteValue();
            DateTime endDate = ((DateTimePicker)paramGPBControl.Controls["dtpEnd"]).Value;
            param_EndDate.Value = endDate.Date.ToString("yyyy年MM月dd日");

            // The date parameter names here carry an @ prefix and must match the names in the
            // report file exactly.
            fields["ReportTitle"].CurrentValues.Add(nameValue);
            fields["@StartDate"].CurrentValues.Add(param_startDate);
            fields["@EndDate"].CurrentValues.Add(param_EndDate);
            Completed(55);

            ParameterDiscreteValue company = new ParameterDiscreteValue();
            company.Value = CompanyName;
            // CompanyName comes from the base class and fills the report's Company parameter.
            fields["Company"].CurrentValues.Add(company);


            //获得数据
            string CMDText = @"select count(ID) as PersonTimes,count(ConsumptionID ) as MemberTimes  ,format(PayDate,'YYYY-MM-DD') as [Date] from Consumption  left  OUTER JOIN MemberConsumption on Consumption.ID=MemberConsumption.ConsumptionID  
                                    where(PayDate>=cdate(?) and PayDate<cdate(?) and ID like 'X%')  group by format(PayDate,'YYYY-MM-DD') order by format(PayDate,'YYYY-MM-DD') ";
            // count(ID) counts every consumption, while count(ConsumptionID) skips rows where the
            // left join found no member record. A day with 5 sales, 2 of them by members, gives
            // PersonTimes 5 and MemberTimes 2. Only IDs starting with X are counted, and a day
            // with no sales produces no row at all.
            OleDbParameter startParam = new OleDbParameter("@StartDate", OleDbType.Date);
            // The dates are passed as typed Date values with the time removed; the end bound is the
            // midnight after the end day, so the whole end day is counted.
            startParam.Value = startDate.Date;
            OleDbParameter endParam = new OleDbParameter("@EndDate", OleDbType.Date);
            endParam.Value = endDate.Date.AddDays(1);

            // The parameters are passed in the order the ? markers appear in the query, start
            // first and end second.
            this.CurReportDocument.SetDataSource(SQLHelper.ExecuteDataTable(CMDText, new OleDbParameter[] { startParam, endParam }));
            Completed(70);
            base.ShowReport();
            Completed(100);
        }
    }
}
