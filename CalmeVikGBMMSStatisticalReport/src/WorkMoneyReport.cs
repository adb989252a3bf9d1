/*
 * Builds a commission summary per salesperson and fills its detail subreport when a row is opened.
 * Show makes a fresh viewer and document, hooks the drill-down handler and sets the title and the
 * yyyy-MM-dd date parameters. It then binds one grouped query to the main report. On a drill-down,
 * Guider_DrillDownSubreport reads those date parameters back from the page view, runs the
 * row-level query over the same range and binds the rows to the first subreport of the viewer's
 * document. The date parameter strings are the only way the range passes from Show to the handler.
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
    /// 提成统计报表
    /// </summary>
    public class WorkMoneyReport : ReportBase
    {
        /// <summary>
        /// Commission report: for each salesperson it sums quantity times the per-item WorkMoney
        /// rate.
        /// </summary>
        public override event CompleteHandler Completed;
        /// <summary>
        /// This is the ReportTitle parameter value, read directly here rather than through Title.
        /// </summary>
        private string strTitle = "销售人员药品提成报表";
        /// <summary>
        /// Show reads dtpStart and dtpEnd from this group by name, so a group set through
        /// ParametControl must keep those controls.
        /// </summary>
        private System.Windows.Forms.GroupBox paramGPBControl;//显示报表参数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public WorkMoneyReport()
        {
            // The default range runs from one month ago to now.
            paramGPBControl = GetParametDate(System.DateTime.Now.AddMonths(-1), System.DateTime.Now);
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
            // Completed is raised with no null check, so this throws when nothing has subscribed.
            Completed(present);
        }

        public override void Show()
        {
            // Progress rises from 0 to 100 across Show.
            Completed(0);

            // A fresh viewer on each call means each date parameter list is empty before Add, so
            // index 0 in the drill-down is this run's value.
            CurReportViewer = new CrystalReportViewer();
            CurReportDocument = new ReportDocument();
            
            Completed(10);

            //读取报表文件
            CurReportDocument.Load(GetReportPath(Report_PaperSize.Default) + "WorkedMoneyReport.rpt");

            // The drill-down feeds the item-level commission lines into the subreport of the
            // document shown.
            this.CurReportViewer.DrillDownSubreport += new DrillSubreportEventHandler(Guider_DrillDownSubreport);
            // The group tree and its button are hidden, so only the report pages show.
            CurReportViewer.ShowGroupTreeButton = false;
            CurReportViewer.DisplayGroupTree = false;
            Completed(20);
            //显示报表
            CurReportViewer.ReportSource = CurReportDocument;


            ParameterFields fields = CurReportViewer.ParameterFieldInfo;


            // The printer and paper size are only overridden when a named printer is configured
            // instead of the default.
            if (SysDispositionFCD.ReportPrinter != "默认打印机")
            {
                CurReportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;//新添加的指定打印机
                // With -1 or below the template's paper size stays.
                if (SysDispositionFCD.A4_RawKind > -1)
                    CurReportDocument.PrintOptions.PaperSize = (PaperSize)SysDispositionFCD.A4_RawKind;//都使用A4的
            }

            Completed(30);
            //指定参数值
            ParameterValues value = new ParameterValues();
            // Assigning a new ParameterValues to CurrentValues replaces any earlier title value,
            // unlike the Add calls used for the dates.
            ParameterDiscreteValue nameValue = new ParameterDiscreteValue();
            nameValue.Value = strTitle;
            value.Add(nameValue);

            Completed(40);
            //设置参数
            ParameterField field = fields["ReportTitle"];
            field.CurrentValues = value;


            //MoneyReportDate
            ParameterDiscreteValue param_startDate = new ParameterDiscreteValue();
            ParameterDiscreteValue param_EndDate = new ParameterDiscreteValue();
            // The yyyy-MM-dd strings are parsed back with cdate in the SQL, and the drill-down
            // reuses these same values.
            param_startDate.Value = ((DateTimePicker)paramGPBControl.Controls["dtpStart"]).Value.ToString("yyyy-MM-dd");
            // Formatting to yyyy-MM-dd drops the time of day, so the range works on whole days.
            param_EndDate.Value = ((DateTimePicker)paramGPBControl.Controls["dtpEnd"]).Value.ToString("yyyy-MM-dd");
            fields["startDate"].CurrentValues.Add(param_startDate);
            fields["EndDate"].CurrentValues.Add(param_EndDate);


            //获得数据
            string CMDText = @"select  (select Name from UserInfo where ID=Guider) as GuiderName,Guider,sum( [Count]*WorkMoney) as WorkedMoney from MdcRoom ,
                                            (SELECT Retail.BarCode,Retail.RetailDate,[Count],Guider from GuideRecord,Retail where GuideRecord.ConsumptionID=Retail.ConsumptionID and  Retail.RetailDate>=cdate(?) and Retail.RetailDate<cdate(?)) GuideRecordTemp
                                            where MdcRoom.BarCode=GuideRecordTemp.BarCode and WorkMoney>0 group by Guider";
            // The ? markers are bound by position: start date first, then end date.
            OleDbParameter[] dateParams = new OleDbParameter[]
            {
                new OleDbParameter("@startDate", param_startDate.Value.ToString()),
                new OleDbParameter("@EndDate", DateTime.Parse(param_EndDate.Value.ToString()).AddDays(1).ToString("yyyy-MM-dd"))
            };
            Completed(50);
            // For each Guider the query sums Count times WorkMoney over retail lines in the range
            // whose MdcRoom item has WorkMoney above zero. For example, three units at a rate of
            // 2.5 add 7.5. Items without a positive rate give no line, and a Guider with no such
            // line gets no row. The end string is parsed, moved one day later and formatted again,
            // so lines from the whole end day fall below the bound.
            this.CurReportDocument.SetDataSource(SQLHelper.ExecuteDataTable(CMDText, dateParams));
            Completed(75);
            //显示报表
            base.ShowReport();
            Completed(100);
        }

        //子报表事件绑定
        private void Guider_DrillDownSubreport(object source, DrillSubreportEventArgs e)
        {
            // The as cast yields null when the sender is not a PageView, and the next line would
            // then throw.
            PageView viwer = source as PageView;
            // Uses the first stored value of each date parameter, which is the one Show added.
            ParameterDiscreteValue param_startDate = viwer.ParameterFieldInfo["startDate"].CurrentValues[0] as ParameterDiscreteValue;
            ParameterDiscreteValue param_EndDate = viwer.ParameterFieldInfo["EndDate"].CurrentValues[0] as ParameterDiscreteValue;



            // Row-level version of the summary query, with the same WorkMoney>0 rule and date
            // range, so the detail lines add up to the summary figures.
            string sqlTxt = @"SELECT   (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code =GuideRecordTemp.UnitCode)) as Unit ,
                                    (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code =MdcRoom.ProductionFactoryCode )) as ProductionFactory ,       
                                     GuideRecordTemp.BarCode,  GuideRecordTemp.[Count],  WorkMoney,
                                     WorkMoney*[Count] as  WorkedMoney,
                                       GuideRecordTemp.RetailDate,  MdcRoom.Name, 
                                       MdcRoom.LicenseTitle,  MdcRoom.Standards, 
                                       Guider, 
                                       ConsumptionID                                    
                                FROM  MdcRoom ,
                                            (SELECT Retail.BarCode,Retail.RetailDate,[Count],Guider ,GuideRecord.ConsumptionID,UnitCode from GuideRecord,Retail where GuideRecord.ConsumptionID=Retail.ConsumptionID and  Retail.RetailDate>=cdate(?) and Retail.RetailDate<cdate(?)) GuideRecordTemp
                                            where MdcRoom.BarCode=GuideRecordTemp.BarCode and WorkMoney>0 order by GuideRecordTemp.RetailDate ,ConsumptionID";
            // DateTime.Parse reads back the yyyy-MM-dd string stored by Show, and the end bound
            // again becomes the following midnight.
            OleDbParameter[] dateParams = new OleDbParameter[]
            {
                new OleDbParameter("@startDate", param_startDate.Value.ToString()),
                new OleDbParameter("@EndDate", DateTime.Parse(param_EndDate.Value.ToString()).AddDays(1).ToString("yyyy-MM-dd"))
            };


            // Reading ReportSource again gives the document the viewer holds, which Show assigned,
            // and the subreport bound below belongs to that document.
            CurReportDocument = CurReportViewer.ReportSource as ReportDocument;

            // Subreport index 0 must exist in the template.
            CurReportDocument.Subreports[0].SetDataSource(SQLHelper.ExecuteDataTable(sqlTxt, dateParams));
        }

    }
}
