/*
 * Builds the supply purchase report, totalling inbound-storage amounts (Price times Count) per day
 * and supplier over a chosen range, optionally for one supplier. History rows come from two
 * sources merged with UNION ALL: direct entries dated by InStorageDate, and voucher-linked entries
 * dated by their voucher's VoucherDate. The constructor builds the supplier and date parameter box
 * and forwards base progress to Completed subscribers. Show loads the template, sets printer and
 * display parameters, runs the query and binds its table, reporting progress from 0 to 100. A
 * Completed subscriber is needed before Show, since the handler is called without a null check.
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
    /// 进销统计---采购统计
    /// </summary>
    public class MdcPurchaseSumReport : ReportBase
    {
        /// <summary>
        /// Subscribers of Completed; invoked by both Show and Completing.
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

        public MdcPurchaseSumReport()
        {
            strTitle = "药品供应采购统计报表";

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
        /// Passes progress from base.Completed to this class's subscribers.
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
            CurReportDocument.Load(GetReportPath(Report_PaperSize.Default) + "PurchaseSumReport.rpt");

            CurReportViewer.ShowGroupTreeButton = false;//向导            
            CurReportViewer.DisplayGroupTree = false;//组


            CurReportViewer.ReportSource = CurReportDocument;

            completeHandler(20);//完成加载

            ParameterFields fields = CurReportViewer.ParameterFieldInfo;

            ConnectReports(CurReportDocument);    //报表数据库连接            

            // Printer name and paper size are applied separately; a negative A4_RawKind keeps the
            // document's paper size.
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
            // Display text only; the query filters on the DateTime values.
            startDateValue.Value = sDate.Date.ToString("yyyy年MM月dd日");

            ParameterDiscreteValue endDateValue = new ParameterDiscreteValue();

            completeHandler(40);

            DateTime eDate = ((DateTimePicker)paramGPBControl.Controls["dtpEnd"]).Value;
            endDateValue.Value = eDate.Date.ToString("yyyy年MM月dd日");

            //供应商
            ComboBox cboType = ((ComboBox)paramGPBControl.Controls["cboType"]);

            // Must be a Bind item; its Code decides the supplier filter below.
            Bind bindType = cboType.SelectedItem as Bind;
            string supplyFactoryFilter = "";
            OleDbParameter[] parameters = null;
            // An empty Code means all suppliers. In that case supplyFactoryFilter stays empty and no
            // parameters are sent.
            if (!bindType.Code.Equals(""))
            {
                supplyFactoryFilter = " and InStorageHistory.SupplyFactoryCode=? ";
                // The filter text lands in {2}, which appears in both UNION branches, so there are
                // two ? placeholders needing two values. OleDb binds by position, so both
                // parameters carry the same code.
                parameters = new OleDbParameter[] { new OleDbParameter("@SupplyFactoryCode", bindType.Code), new OleDbParameter("@SupplyFactoryCode2", bindType.Code) };
            }
            

            // Parameter names must match those defined in the loaded template.
            fields["ReportTitle"].CurrentValues.Add(reportTitle);
            fields["@StartDate"].CurrentValues.Add(startDateValue);
            fields["@EndDate"].CurrentValues.Add(endDateValue);
            #endregion

            completeHandler(50);

            
            // The first branch takes history rows whose InStorageID is exactly 11 characters long;
            // the second joins history to MdcInVouchers by ID. Both branches drop barcodes ending
            // in '*'. Grouping by InsertDate and supplier merges all of one supplier's rows on the
            // same date: Price 3 with Count 10 plus Price 4 with Count 5 give InSum 50.
            string strSql ="SELECT  (select Name from BaseInfo Where (MdsType='X' and NodeType='GY' and Code=SupplyFactoryCode))as SupplyFactory , SupplyFactoryCode,InsertDate as VoucherDate ,  sum(Price*[Count]) as InSum FROM (\r\n"+ 
                                "                                select InStorageHistory.* ,InStorageDate as InsertDate from InStorageHistory where  BarCode not like '%*' and InStorageDate>=cdate('{0}') and InStorageDate<cdate('{1}') and len(InStorageID)=11 {2} UNION all\r\n"+
                                "                                select InStorageHistory.* ,VoucherDate as InsertDate from MdcInVouchers,InStorageHistory where MdcInVouchers.ID=InStorageHistory.InStorageID  and  BarCode not like '%*' and   VoucherDate>=cdate('{0}') and VoucherDate<cdate('{1}') {2}) tempInStorageHistory group by InsertDate,SupplyFactoryCode order by InsertDate";

            // Each date is cut to midnight (the end date to the midnight after it) before its
            // default string form is placed in the SQL and parsed by cdate.
            CurReportDocument.SetDataSource(SQLHelper.ExecuteDataTable(string.Format(strSql, sDate.Date.ToString(), eDate.Date.AddDays(1).ToString(), supplyFactoryFilter), parameters));

            completeHandler(75);

            ShowReport();

            completeHandler(100);//完成报表生成
        }
    }
}
