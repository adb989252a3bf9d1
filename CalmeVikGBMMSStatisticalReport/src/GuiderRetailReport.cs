/*
 * Builds the per-salesperson sales report. Show loads the report file and fills the title and date
 * parameters from the date pickers in the parameter group box. It then binds one row per Guider,
 * with summed pay, cost and margin taken from Consumption and GuideRecord. The progress values
 * passed to Completed rise from 0 to 100 as Show goes on. When the user drills into the subreport,
 * Guider_DrillDownSubreport reads the same date parameters back from the viewer and binds retail
 * line detail to the first subreport, so Show must run before any drill-down.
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
    public class GuiderRetailReport : ReportBase
    {
        /// <summary>
        /// This class declares its own event; progress from this class and from the base both reach
        /// subscribers through it.
        /// </summary>
        public override event CompleteHandler Completed;
        private string strTitle = "销售人员药品销售报表";
        private System.Windows.Forms.GroupBox paramGPBControl;//显示报表参数
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public GuiderRetailReport()
        {
            // The parameter box defaults to the month ending now and must hold DateTimePickers
            // named dtpStart and dtpEnd, which Show looks up by name.
            paramGPBControl = GetParametDate(System.DateTime.Now.AddMonths(-1), System.DateTime.Now);
            // Subscribing through base hooks the base class's own event to Completing, which
            // raises it again on this class's event, so progress reported by base methods is
            // passed on.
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
            Completed(0);

            CurReportViewer = new CrystalReportViewer();
            CurReportDocument = new ReportDocument();
            Completed(10);

            //读取报表文件
            CurReportDocument.Load(GetReportPath(Report_PaperSize.Default) + "GuiderRetailReport.rpt");

            // The handler is attached here so that drilling into the subreport loads its data only
            // when the user asks for it.
            this.CurReportViewer.DrillDownSubreport += new DrillSubreportEventHandler(Guider_DrillDownSubreport);
            CurReportViewer.ShowGroupTreeButton = false;
            CurReportViewer.DisplayGroupTree = false;
            Completed(20);
            //显示报表
            CurReportViewer.ReportSource = CurReportDocument;


            // The parameter fields are read from the viewer after ReportSource is set, so the
            // values added below are the ones the viewer uses.
            ParameterFields fields = CurReportViewer.ParameterFieldInfo;


            // A configured printer replaces the default one; the paper size is forced only when a
            // raw kind of zero or more is configured.
            if (SysDispositionFCD.ReportPrinter != "默认打印机")
            {
                CurReportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;//新添加的指定打印机
                if (SysDispositionFCD.A4_RawKind > -1)
                    CurReportDocument.PrintOptions.PaperSize = (PaperSize)SysDispositionFCD.A4_RawKind;//都使用A4的
            }


            Completed(30);
            //指定参数值
            ParameterValues value = new ParameterValues();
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
            // The dates are stored as yyyy-MM-dd strings, and the drill-down handler parses these
            // same strings back, so the format must stay readable by DateTime.Parse.
            param_startDate.Value = ((DateTimePicker)paramGPBControl.Controls["dtpStart"]).Value.ToString("yyyy-MM-dd");
            param_EndDate.Value = ((DateTimePicker)paramGPBControl.Controls["dtpEnd"]).Value.ToString("yyyy-MM-dd");
            fields["startDate"].CurrentValues.Add(param_startDate);
            fields["EndDate"].CurrentValues.Add(param_EndDate);

            //获得数据
            string  filterString = "";
            // When this setting is on, consumptions whose ID starts with C are left out, both here
            // and in the drill-down query.
            if (SysDispositionFCD.OutStorageSellReport == true)
            {
                filterString = " and Consumption.ID not like 'C%'";
            }

            // OleDb binds ? markers by position, not by name, so the start parameter must come
            // before the end parameter. The end parameter is the day after the end date, so the
            // whole end day is covered.
            String CMDText = string.Format("select (select Name from UserInfo where ID=Guider) as GuiderName, Guider,sum(RealPay) as Pays,sum(Cost) as Costs, (sum(RealPay) -sum(Cost)) as Own from Consumption,GuideRecord where ID=ConsumptionID  and PayDate>=cdate(?) and   PayDate<cdate(?) {0} group by Guider", filterString);
            // Example: an end date of the 10th gives a bound of the 11th, so a payment at 23:59 on
            // the 10th still passes PayDate<cdate(?).
            OleDbParameter[] dateParams = new OleDbParameter[]
            {
                new OleDbParameter("@startDate", param_startDate.Value.ToString()),
                new OleDbParameter("@EndDate", DateTime.Parse(param_EndDate.Value.ToString()).AddDays(1).ToString("yyyy-MM-dd"))
            };
            Completed(50);

            // The columns GuiderName, Guider, Pays, Costs and Own must match the fields the report
            // file expects; Own is Pays minus Costs for each Guider.
            this.CurReportDocument.SetDataSource(SQLHelper.ExecuteDataTable(CMDText, dateParams));
            Completed(75);
            //显示报表
            base.ShowReport();

            Completed(100);
        }

        //子报表事件绑定
        private void Guider_DrillDownSubreport(object source, DrillSubreportEventArgs e)
        {
            // The source is the page view whose ParameterFieldInfo still holds the values Show
            // added, so the first current value of each date parameter is the date the user chose.
            PageView viwer = source as PageView;
            ParameterDiscreteValue param_startDate = viwer.ParameterFieldInfo["startDate"].CurrentValues[0] as ParameterDiscreteValue;
            ParameterDiscreteValue param_EndDate = viwer.ParameterFieldInfo["EndDate"].CurrentValues[0] as ParameterDiscreteValue;



            // This is the same filter as in Show, so the detail rows agree with the summary
            // totals.
            string filterString = "";
            if (SysDispositionFCD.OutStorageSellReport == true)
            {
                filterString = " and Consumption.ID not like 'C%'";
            }
            ///获得数据

            string sqlTxt = string.Format(@"SELECT   (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code =Retail.UnitCode)) as Unit ,
                                    (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code =MdcRoom.ProductionFactoryCode )) as ProductionFactory ,       
                                     Retail.BarCode,  Retail.[Count],    Retail.InPrice,OutPrice*[Count]*Retail.Discount/100 as  SumPay,
                                       Retail.OutPrice,  Retail.Discount,  Retail.RetailDate,  MdcRoom.Name, 
                                       MdcRoom.LicenseTitle,  MdcRoom.Standards, 
                                       GuideRecord.Guider, 
                                       GuideRecord.ConsumptionID, 
                                       Consumption.Worker as [Work]
                                FROM (Consumption RIGHT JOIN (GuideRecord LEFT JOIN Retail ON GuideRecord.ConsumptionID = Retail.ConsumptionID) ON Consumption.ID = GuideRecord.ConsumptionID) LEFT JOIN MdcRoom ON Retail.BarCode = MdcRoom.BarCode
                                where Retail.RetailDate>=cdate(?) and Retail.RetailDate<cdate(?) {0} order by Retail.RetailDate ,GuideRecord.ConsumptionID", 
                                filterString);
            // SumPay applies the discount as a percentage: price 20, count 3 and discount 90 give
            // 20*3*90/100 = 54. The query filters by date range only, not by the Guider that was
            // clicked, and its end bound is again the day after the chosen end date.
            OleDbParameter[] dateParams = new OleDbParameter[]
            {
                new OleDbParameter("@startDate", param_startDate.Value.ToString()),
                new OleDbParameter("@EndDate", DateTime.Parse(param_EndDate.Value.ToString()).AddDays(1).ToString("yyyy-MM-dd"))
            };


            // The document is read back from the viewer, so the subreport data is bound to the
            // document the viewer is showing.
            CurReportDocument = CurReportViewer.ReportSource as ReportDocument;

            // Only the first subreport receives the detail table.
            CurReportDocument.Subreports[0].SetDataSource(SQLHelper.ExecuteDataTable(sqlTxt, dateParams));
        }

    }
}
