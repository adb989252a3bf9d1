/*
 * Builds the per-supplier sales report. Retail rows in a date range are matched to inbound-storage
 * history to find their supplier, then totalled per barcode, supplier and retail day with cost,
 * discounted revenue and profit. The constructor creates a parameter box with a supplier choice
 * and a one-month default range, and forwards base progress to this class's Completed subscribers.
 * Show loads the template, applies printer settings, fills the title and date display parameters,
 * picks the all-suppliers or single-supplier query, binds the result and reports progress from 0
 * to 100. A Completed subscriber must exist before Show runs, as the handler is called without a
 * null check.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using CalmeVik.GBMMS.StatisticalReport.Common;
using CalmeVik.GBMMS.DBUtility;
using CalmeVik.GBMMS.Facade;

namespace CalmeVik.GBMMS.StatisticalReport
{
    /// <summary>
    /// 进销统计---供应商销售
    /// </summary>
    public class MdcPurchaseSellDetailSumReport : ReportBase
    {
        /// <summary>
        /// Subscribers of Completed; both Show and Completing invoke it.
        /// </summary>
        private CompleteHandler completeHandler;

        public override event CompleteHandler Completed
        {
            add
            {
                completeHandler += value;
            }
            remove
            {
                completeHandler -= value;
            }
        }

        public MdcPurchaseSellDetailSumReport()
        {
            strTitle = "药品供应商销售统计报表";

            //默认条件，一个月    
            paramGPBControl = GetParametMdsSupplyFactoryDate(DateTime.Now.AddMonths(-1), DateTime.Now);

            base.Completed += new CompleteHandler(Completing);
        }


        private string strTitle;

        /// <summary>
        /// 获得过程性报表标题
        /// </summary>
        public override string Title
        {
            get { return strTitle; }
        }


        private GroupBox paramGPBControl;

        /// <summary>
        /// 报表条件
        /// </summary>
        public override GroupBox ParametControl
        {
            get
            {
                return paramGPBControl;//参数控件；
            }
            set
            {
                paramGPBControl = value;//参数控件；
            }
        }

        /// <summary>
        /// 报表类型
        /// </summary>
        public override ReportType Type
        {
            get
            {
                return ReportType.Medicament;
            }
        }

        /// <summary>
        /// Relays base-class progress values to this class's subscribers.
        /// </summary>
        private void Completing(int present)
        {
            completeHandler(present);
        }

        /// <summary>
        /// 生成报表
        /// </summary>
        public override void Show()
        {
            completeHandler(0); //通知初始化

            CurReportViewer = new CrystalReportViewer();
            CurReportDocument = new ReportDocument();

            completeHandler(10);//获得查看器，和文档

            //加载分析报表模板,
            CurReportDocument.Load(GetReportPath(Report_PaperSize.Default) + "MdcPurchaseSellSumReport.rpt");

            CurReportViewer.ShowGroupTreeButton = false;//向导            
            CurReportViewer.DisplayGroupTree = false;//组


            CurReportViewer.ReportSource = CurReportDocument;

            completeHandler(20);

            //填充数据
            ParameterFields fields = CurReportViewer.ParameterFieldInfo;

            ConnectReports(CurReportDocument);    //报表数据库连接            

            // Printer name and paper size are set independently; a negative A4_RawKind leaves the
            // document's paper size untouched.
            if (SysDispositionFCD.ReportPrinter != "默认打印机")
            {
                CurReportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
            }
            if (SysDispositionFCD.A4_RawKind > -1)
            {
                CurReportDocument.PrintOptions.PaperSize = (PaperSize)SysDispositionFCD.A4_RawKind;
            }

            completeHandler(30);

            //报表初始化
            //报表控制

            #region 报表初始化

            ParameterDiscreteValue reportTitle = new ParameterDiscreteValue();
            //报表标题
            reportTitle.Value = Title;


            ParameterDiscreteValue startDateValue = new ParameterDiscreteValue();
            //报表日期段
            DateTime sDate = ((DateTimePicker)paramGPBControl.Controls["dtpStart"]).Value;
            // Display text only; filtering uses the DateTime values below.
            startDateValue.Value = sDate.Date.ToString("yyyy年MM月dd日");

            ParameterDiscreteValue endDateValue = new ParameterDiscreteValue();

            completeHandler(40);

            DateTime eDate = ((DateTimePicker)paramGPBControl.Controls["dtpEnd"]).Value;
            endDateValue.Value = eDate.Date.ToString("yyyy年MM月dd日");

            //供应商
            ComboBox cboType = ((ComboBox)paramGPBControl.Controls["cboType"]);

            // The selected item must be a Bind; an empty Code means all suppliers.
            Bind bindType = cboType.SelectedItem as Bind;


            // Names must match parameters defined in the loaded template.
            fields["ReportTitle"].CurrentValues.Add(reportTitle);
            fields["@StartDate"].CurrentValues.Add(startDateValue);
            fields["@EndDate"].CurrentValues.Add(endDateValue);
            #endregion

            completeHandler(50);

            // The inner distinct join attaches SupplyFactoryCode to each Retail row by matching
            // BarCode and InStorageDate, collapsing identical joined rows. Rows whose
            // ConsumptionID starts with P are skipped, and totals are grouped per barcode,
            // supplier and RetailDate, so one barcode can yield several rows. RealPay applies
            // Discount as a percent: OutPrice 8, Count 5 and Discount 50 give 20, and with Cost 12
            // InCome is 8. Names for type, unit, producer and supplier come from BaseInfo.
            string strSql = @" SELECT(select Name from BaseInfo Where (MdsType='X' and NodeType='FL' and Code=MdcRoom.TypeCode)) as Type,
              (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code=MdcRoom.UnitCode)) as Unit,
              (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code=MdcRoom.ProductionFactoryCode)) as ProductionFactory  ,
              (select Name from BaseInfo Where (MdsType='X' and NodeType='GY' and Code=SupplyFactoryCode)) as SupplyFactory ,RetailDate,
               MdcRoom.BarCode,Name,TypeCode,ChsCode,MdcRoom.UnitCode,LicenseTitle,Standards,ProductionFactoryCode  ,SumSell.SumCount,SumSell.Cost,SumSell.RealPay , SumSell.RealPay-SumSell.Cost as InCome                   
                FROM MdcRoom , (select Retail.BarCode,SupplyFactoryCode,RetailDate, sum( Retail.Count) as SumCount,  sum(InPrice*[Retail.Count])  as Cost,sum(OutPrice*[Retail.Count]*Discount/100) as RealPay 
               from (select distinct Retail.*, SupplyFactoryCode from   Retail , InStorageHistory  where   Retail.BarCode= InStorageHistory.BarCode  and Retail.InStorageDate= InStorageHistory.InStorageDate ) where ConsumptionID not like 'P%' and    RetailDate>=Cdate('{0}') and RetailDate<Cdate('{1}') {2} group by Retail.BarCode,SupplyFactoryCode,RetailDate)     as SumSell   
               where MdcRoom.BarCode=SumSell.BarCode order by TypeCode,MdcRoom.BarCode";
            OleDbParameter[] parameters = null;
            // A non-empty code switches to the query that adds SupplyFactoryCode=? inside the
            // subquery, bound by the one positional OleDb parameter.
            if (bindType.Code != "")
            {
                strSql = @" SELECT(select Name from BaseInfo Where (MdsType='X' and NodeType='FL' and Code=MdcRoom.TypeCode)) as Type,
              (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code=MdcRoom.UnitCode)) as Unit,
              (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code=MdcRoom.ProductionFactoryCode)) as ProductionFactory  ,
              (select Name from BaseInfo Where (MdsType='X' and NodeType='GY' and Code=SupplyFactoryCode)) as SupplyFactory ,RetailDate,
               MdcRoom.BarCode,Name,TypeCode,ChsCode,MdcRoom.UnitCode,LicenseTitle,Standards,ProductionFactoryCode  ,SumSell.SumCount,SumSell.Cost,SumSell.RealPay , SumSell.RealPay-SumSell.Cost as InCome                   
                FROM MdcRoom , (select Retail.BarCode,SupplyFactoryCode,RetailDate, sum( Retail.Count) as SumCount,  sum(InPrice*[Retail.Count])  as Cost,sum(OutPrice*[Retail.Count]*Discount/100) as RealPay 
               from (select distinct Retail.*, SupplyFactoryCode from   Retail , InStorageHistory  where   Retail.BarCode= InStorageHistory.BarCode  and Retail.InStorageDate= InStorageHistory.InStorageDate ) where ConsumptionID not like 'P%' and   SupplyFactoryCode=? and RetailDate>=Cdate('{0}') and RetailDate<Cdate('{1}') {2} group by Retail.BarCode,SupplyFactoryCode,RetailDate)     as SumSell   
               where MdcRoom.BarCode=SumSell.BarCode order by TypeCode,MdcRoom.BarCode";
                parameters = new OleDbParameter[] { new OleDbParameter("@SupplyFactoryCode", bindType.Code) };
            }
            // Goes into placeholder {2}. When the outbound-sales setting is on, it also excludes
            // ConsumptionID values starting with C.
            string strOut = "";

            // 出库销售统计方式
            if (SysDispositionFCD.OutStorageSellReport)
            {
                strOut = " and ConsumptionID not like 'C%'";
            }

            // The bounds are midnight of the start day and the midnight after the end day,
            // formatted with the current culture and parsed by cdate.
            CurReportDocument.SetDataSource(SQLHelper.ExecuteDataTable(string.Format(strSql, sDate.Date.ToString(), eDate.Date.AddDays(1).ToString(), strOut), parameters));


            completeHandler(75);

            ShowReport();

            completeHandler(100);//完成报表生成
        }
    }
}
