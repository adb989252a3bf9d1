/*
 * Builds the drug purchase record report for a date range taken from two date pickers, with a
 * default of the last month. Show loads InMdcReport.rpt, applies printer settings and passes the
 * title and the start and end dates as formatted text parameters. It then binds the union of two
 * stock-in queries: plain stock-in history rows dated by InStorageDate, and rows joined to
 * purchase vouchers dated by VoucherDate. Progress percentages reach Completed subscribers through
 * CompleteDeleget, called by Show directly and by Completing for progress from the base class.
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
    /// Drug purchase record: stock-in rows joined with purchase vouchers, within the chosen date
    /// range.
    /// </summary>
    public class InMdcReport : ReportBase
    {
        /// <summary>
        /// Combined delegate of all Completed subscribers; Show invokes it at 10, 20, 30, 40, 50,
        /// 55, 70 and 100.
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
        public InMdcReport()
        {
            strTitle = "药品购进记录";
            //设置参数并响应参数默认值
            paramGPBControl = GetParametDate(DateTime.Now.AddMonths(-1), DateTime.Now);
            // Progress raised through the base class's Completed event is relayed by Completing to
            // this class's subscribers.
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
            get { return ReportType.DrugListReport; }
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
                    //加载报表模板
                    CurReportDocument.Load(GetReportPath(Report_PaperSize.Default) + "InMdcReport.rpt");
                    CurReportViewer.ShowGroupTreeButton = false;
                    CurReportViewer.DisplayGroupTree = false;
                    CurReportViewer.ReportSource = CurReportDocument; ;

                    CompleteDeleget(30);
                    //绑定报表
                    ConnectReports(CurReportDocument);

                    //为报表中的参数字段赋值
                    ParameterFields paramFields = CurReportViewer.ParameterFieldInfo;
            // This block applies only when the configured printer differs from the default-printer
            // marker. The paper size is cast from A4_RawKind only when that value is 0 or more.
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
                    //报表起始时间
                    ParameterDiscreteValue beg = new ParameterDiscreteValue();
                    CompleteDeleget(50);
                    DateTime dtStart = ((DateTimePicker)paramGPBControl.Controls["dtpStart"]).Value;
                    // The report parameter receives display text in year, month and day form
                    // rather than a DateTime; the SQL below uses dtStart.Date itself.
                    beg.Value = dtStart.Date.ToString("yyyy年MM月dd日");
                    ParameterDiscreteValue end = new ParameterDiscreteValue();
                    DateTime dtEnd = ((DateTimePicker)paramGPBControl.Controls["dtpEnd"]).Value;
                    end.Value = dtEnd.Date.ToString("yyyy年MM月dd日");

                    paramFields["ReportTitle"].CurrentValues.Add(title);
                    paramFields["@StartDate"].CurrentValues.Add(beg);
                    // These names must exist as parameters in InMdcReport.rpt, since the
                    // collection is indexed by name.
                    paramFields["@EndDate"].CurrentValues.Add(end);
                    // The first branch keeps stock-in rows whose InStorageID is 11 characters long
                    // and dates them by InStorageDate. The second joins InStorageHistory to
                    // MdcInVouchers on InStorageID = ID and reports VoucherDate under the
                    // InStorageDate alias, so both branches share one column list. Both skip
                    // barcodes ending in '*', show expiry dates stored as 1753-01-01 as empty
                    // text, and stop before the midnight after dtEnd, so any time picked on the
                    // end day still covers that whole day. The DateTime arguments go into the text
                    // in their current-culture ToString form for cdate.
                    CompleteDeleget(55);
                    //检索条件的拼装
                    CurReportDocument.SetDataSource(SQLHelper.ExecuteDataTable(string.Format(@"SELECT(select Name from BaseInfo Where (MdsType='X' and NodeType='FL' and Code=TypeCode)) as Type,
              (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code=UnitCode)) as Unit,
              (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code=ProductionFactoryCode)) as ProductionFactory,  
              (select Name from BaseInfo Where (MdsType='X' and NodeType='GY' and Code=SupplyFactoryCode)) as SupplyFactory ,                                                                                                                                 
              (select Name from BaseInfo Where (MdsType='X' and NodeType='JX' and Code=DrugFormCode)) as DrugForm  ,  
              iif( format(EffectiveDate,'YYYY-MM-DD')='1753-01-01','' ,cstr(EffectiveDate)) as EffectiveDate ,              
               BarCode,Name,UnitCode,LicenseTitle,Standards,ProductionFactoryCode  ,[Count] ,BatchNumber,Worker ,InStorageDate     
                FROM InStorageHistory  where BarCode not like '%*' and InStorageDate >=cdate('{0}') and InStorageDate<cdate('{1}') and   len(InStorageID)=11
              union all
               (SELECT(select Name from BaseInfo Where (MdsType='X' and NodeType='FL' and Code=TypeCode)) as Type,
              (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code=UnitCode)) as Unit,
              (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code=ProductionFactoryCode)) as ProductionFactory,  
              (select Name from BaseInfo Where (MdsType='X' and NodeType='GY' and Code=InStorageHistory.SupplyFactoryCode)) as SupplyFactory ,                                                                                                                                 
              (select Name from BaseInfo Where (MdsType='X' and NodeType='JX' and Code=DrugFormCode)) as DrugForm  ,  
              iif( format(EffectiveDate,'YYYY-MM-DD')='1753-01-01','' ,cstr(EffectiveDate)) as EffectiveDate ,              
               BarCode,Name,UnitCode,LicenseTitle,Standards,ProductionFactoryCode  ,[Count] ,BatchNumber,Worker ,VoucherDate as InStorageDate     
                FROM InStorageHistory,MdcInVouchers  where  InStorageHistory.InStorageID=MdcInVouchers.ID  and BarCode not like '%*' and VoucherDate >=cdate('{0}') and VoucherDate<cdate('{1}') order by InStorageDate)" ,dtStart.Date,dtEnd.Date.AddDays(1))));
                    CompleteDeleget(70);
                    base.ShowReport();
                    CompleteDeleget(100);
        }
    }
}
