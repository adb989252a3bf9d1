/*
 * Produces monthly counts of consumptions and member consumptions over a picked date range. The
 * constructor builds the date group and hooks base progress to Completing, which relays it to this
 * class's Completed event. Show makes a fresh viewer and document and loads the template. It then
 * sets the printer, title, date and company parameters, binds the rows of one grouped query and
 * calls base.ShowReport. Completed is raised with no null check, so it needs a subscriber before
 * Show runs.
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
    /// 药品消费人员流量统计月报表
    /// </summary>
    public class MdcMonthConsumptionPersonsReport : ReportBase
    {
        /// <summary>
        /// Monthly customer traffic. It uses the same template as the daily report but groups rows
        /// by month label.
        /// </summary>
        public override event CompleteHandler Completed;
        /// <summary>
        /// This is the Title value, and through Title it also becomes the ReportTitle parameter.
        /// </summary>
        private string strTitle = "药品消费人员流量统计月报表";
        /// <summary>
        /// Show finds the pickers in this group by the names dtpStart and dtpEnd, so any group
        /// supplied instead must keep those names.
        /// </summary>
        private System.Windows.Forms.GroupBox paramGPBControl;//显示报表参数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public MdcMonthConsumptionPersonsReport()
        {
            // The default range is one year, because the rows are monthly.
            paramGPBControl = GetParametDate(System.DateTime.Now.AddYears(-1), System.DateTime.Now);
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
                // A replacement group is only read at the next Show. If a named control is
                // missing, the lookup returns null and Show throws.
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
            // Show makes a new viewer and document on each call, so the Add calls below start from
            // empty parameter lists and do not stack values from an earlier run.
            CurReportViewer = new CrystalReportViewer();
            CurReportDocument = new ReportDocument();
            Completed(20);

            CurReportDocument.Load(GetReportPath(Report_PaperSize.Default) + "ConsumptionPersonsReport.rpt");

            CurReportViewer.ShowGroupTreeButton = false;
            CurReportViewer.DisplayGroupTree = false;
            CurReportViewer.ReportSource = CurReportDocument;

            Completed(30);
            base.ConnectReports(CurReportDocument);
            ParameterFields fields = CurReportViewer.ParameterFieldInfo;

            if (SysDispositionFCD.ReportPrinter != "默认打印机")
            {
                CurReportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;//新添加的指定打印机
                // With -1 or lower the template's paper size stays; any other value is cast
                // straight to PaperSize.
                if (SysDispositionFCD.A4_RawKind > -1)
                    CurReportDocument.PrintOptions.PaperSize = (PaperSize)SysDispositionFCD.A4_RawKind;//都使用A4的
            }

            Completed(40);

            ParameterDiscreteValue nameValue = new ParameterDiscreteValue();
            nameValue.Value = Title;
            ParameterDiscreteValue param_startDate = new ParameterDiscreteValue();
            Completed(50);
            // The picker value may carry a time of day; every use below takes .Date first.
            DateTime startDate = ((DateTimePicker)paramGPBControl.Controls["dtpStart"]).Value;
            // These formatted dates are for display only; the query uses the typed values.
            param_startDate.Value = startDate.Date.ToString("yyyy年MM月dd日");
            ParameterDiscreteValue param_EndDate = new ParameterDiscreteValue();
            DateTime endDate = ((DateTimePicker)paramGPBControl.Controls["dtpEnd"]).Value;
            param_EndDate.Value = endDate.Date.ToString("yyyy年MM月dd日");

            fields["ReportTitle"].CurrentValues.Add(nameValue);
            // The @ prefixed names must match the template parameters, which this report shares
            // with the daily report.
            fields["@StartDate"].CurrentValues.Add(param_startDate);
            fields["@EndDate"].CurrentValues.Add(param_EndDate);
            Completed(55);
            ParameterDiscreteValue company = new ParameterDiscreteValue();
            company.Value = CompanyName;
            fields["Company"].CurrentValues.Add(company);


            //获得数据
            string CMDText = @"select count(ID) as PersonTimes,count(ConsumptionID ) as MemberTimes  ,format(PayDate,'YYYY年MM月') as [Date] from Consumption  left  OUTER JOIN MemberConsumption on Consumption.ID=MemberConsumption.ConsumptionID  
                                    where(PayDate>=cdate(?) and PayDate<cdate(?) and ID like 'X%')  group by format(PayDate,'YYYY年MM月') order by format(PayDate,'YYYY年MM月') ";
            OleDbParameter startParam = new OleDbParameter("@StartDate", OleDbType.Date);
            // Times are stripped from the dates; the end bound is the midnight after the end day,
            // so the whole end day is counted.
            startParam.Value = startDate.Date;
            OleDbParameter endParam = new OleDbParameter("@EndDate", OleDbType.Date);
            endParam.Value = endDate.Date.AddDays(1);

            // Rows are grouped by format(PayDate,'YYYY年MM月'), a label with a four-digit year and a
            // two-digit month, so sorting the label also puts the months in time order. Only IDs
            // starting with X are counted. PersonTimes counts every joined row, and MemberTimes
            // counts only rows where the left join found a MemberConsumption match. For example, a
            // month with five consumptions, two of them matched, gives 5 and 2. The start
            // parameter comes first because the ? markers bind by position.
            this.CurReportDocument.SetDataSource(SQLHelper.ExecuteDataTable(CMDText, new OleDbParameter[] { startParam, endParam }));
            Completed(70);
            base.ShowReport();
            Completed(100);
        }
    }
}
