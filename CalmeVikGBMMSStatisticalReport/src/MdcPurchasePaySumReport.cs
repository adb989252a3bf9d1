/*
 * Builds the supplier settlement report. For vouchers dated in the chosen range, it totals Price
 * times Count of their inbound-storage history per supplier and pay state. The constructor makes a
 * date-only parameter box with a one-month default and relays base progress into this class's
 * Completed subscribers. Show loads the template, applies printer and paper settings, sets the
 * title and date display parameters, runs the query and binds its table, reporting progress from 0
 * to 100. At least one Completed subscriber must be attached before Show, since the handler is
 * invoked without a null check.
 */
using System;
using System.Data;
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
    /// 供应商结算统计
    /// </summary>
    public class MdcPurchasePaySumReport : ReportBase
    {
        /// <summary>
        /// Subscribers of this class's Completed event; invoked by both Show and Completing.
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

        public MdcPurchasePaySumReport()
        {
            strTitle = "药品供应商结算统计报表";

            //默认条件，一个月    
            paramGPBControl = GetParametDate(DateTime.Now.AddMonths(-1), DateTime.Now);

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
        /// Passes base-class progress values on to this class's subscribers.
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
            CurReportDocument.Load(GetReportPath(Report_PaperSize.Default) + "SupplyFactoryPayReport.rpt");

            CurReportViewer.ShowGroupTreeButton = false;//向导            
            CurReportViewer.DisplayGroupTree = false;//组

            CurReportViewer.ReportSource = CurReportDocument;

            completeHandler(20);//完成加载

            ParameterFields fields = CurReportViewer.ParameterFieldInfo;

            
            ConnectReports(CurReportDocument);    //报表数据库连接            

            // Printer name and paper size are applied independently; a negative A4_RawKind leaves
            // the document's paper size unchanged.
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
            // Display text for the template only; the query below uses the DateTime values
            // themselves.
            startDateValue.Value = sDate.Date.ToString("yyyy年MM月dd日");


            ParameterDiscreteValue endDateValue = new ParameterDiscreteValue();

            completeHandler(40);

            DateTime eDate = ((DateTimePicker)paramGPBControl.Controls["dtpEnd"]).Value;
            endDateValue.Value = eDate.Date.ToString("yyyy年MM月dd日");

            // These parameter names must match those defined in the loaded template.
            fields["ReportTitle"].CurrentValues.Add(reportTitle);
            fields["@StartDate"].CurrentValues.Add(startDateValue);
            fields["@EndDate"].CurrentValues.Add(endDateValue);
            #endregion

            completeHandler(50);

            // Joins vouchers to their history rows by ID, drops barcodes ending in '*', keeps
            // VoucherDate from the start day up to the day after the end day, and groups by
            // PayState and supplier. For example, rows with Price 5 and Count 4 plus Price 2 and
            // Count 10 in one group give InSum 40. The supplier name comes from BaseInfo.
            string strSql = "SELECT  (select Name from BaseInfo Where (MdsType='X' and NodeType='GY' and Code=SupplyFactoryCode))as SupplyFactory , SupplyFactoryCode,PayState,  sum(Price*[Count]) as InSum FROM (" +
                            "  select [Count], Price ,MdcInVouchers.*  from MdcInVouchers,InStorageHistory where MdcInVouchers.ID=InStorageHistory.InStorageID  and  BarCode not like '%*'  and   VoucherDate>=cdate('{0}') and VoucherDate<cdate('{1}')) tempInStorageHistory group by PayState,SupplyFactoryCode ";

            // Both bounds are cut to midnight and the end is moved one day on, so the whole end
            // day is included; they are formatted with the current culture for cdate to parse.
            CurReportDocument.SetDataSource(SQLHelper.ExecuteDataTable(string.Format(strSql, sDate.Date.ToString(), eDate.Date.AddDays(1).ToString())));


            completeHandler(75);

            ShowReport();

            completeHandler(100);//完成报表生成
        }
    }
}
