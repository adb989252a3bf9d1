/*
 * Builds the Chinese-medicine sales report, totalling retail quantity, cost, discounted revenue,
 * profit and profit percentage per medicine over a chosen date range, optionally for one type
 * code. The constructor creates the parameter group box with a one-month default range and chains
 * the base Completed event into this class's own subscribers. Show creates the Crystal viewer and
 * document, loads the template and applies printer settings. It then copies the title and date
 * range into report parameters, runs the OleDb query and binds its table, raising progress from 0
 * to 100 along the way. At least one Completed subscriber must be attached before Show, because
 * the handler is invoked without a null check.
 */
using System;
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
    /// 中药分类销售报表
    /// </summary>
    public class MdcChsSellTypeReport : ReportBase
    {
        /// <summary>
        /// Holds this class's Completed subscribers; both Show and Completing invoke it directly.
        /// </summary>
        private CompleteHandler completeHandler;

        /// <summary>
        /// Subscriptions are stored in completeHandler rather than in the base event, which is why
        /// the constructor forwards base.Completed to Completing.
        /// </summary>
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

        public MdcChsSellTypeReport()
        {
            strTitle = "中药分类销售报表";

            //默认条件，一个月    
            paramGPBControl = GetParametTypeDate(DateTime.Now.AddMonths(-1), DateTime.Now,false);

            // Relays progress raised by the base class to the subscribers held in completeHandler.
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


        /// <summary>
        /// Can also be replaced through ParametControl; any replacement must keep the control names
        /// and types that Show reads.
        /// </summary>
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
                return ReportType.BusinessReport;
            }
        }

        /// <summary>
        /// Forwards a progress value from base.Completed to this class's subscribers.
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
            // The progress values are fixed checkpoints between 0 and 100, reported in increasing
            // order as each stage finishes.
            completeHandler(0); //通知初始化

            CurReportViewer = new CrystalReportViewer();
            CurReportDocument = new ReportDocument();

            completeHandler(10);//获得查看器，和文档

            //加载分析报表模板,
            CurReportDocument.Load(GetReportPath(Report_PaperSize.Default) + "MdcChsSellTypeSumReport.rpt");

            CurReportViewer.ShowGroupTreeButton = false;//向导            
            CurReportViewer.DisplayGroupTree = false;//组     

            completeHandler(20);

            CurReportViewer.ReportSource = CurReportDocument;

            //填充数据
            ParameterFields fields = CurReportViewer.ParameterFieldInfo;


            completeHandler(30);//完成加载

            ConnectReports(CurReportDocument);    //报表数据库连接         

            // The paper size is set only when a named printer is configured and A4_RawKind is not
            // -1.
            if (SysDispositionFCD.ReportPrinter != "默认打印机")
            {
                CurReportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                if (SysDispositionFCD.A4_RawKind > -1)
                    CurReportDocument.PrintOptions.PaperSize = (PaperSize)SysDispositionFCD.A4_RawKind;
            }

            completeHandler(40);

            //报表初始化
            //报表控制

            #region 报表初始化

            ParameterDiscreteValue reportTitle = new ParameterDiscreteValue();
            //报表标题
            reportTitle.Value = Title;


            ParameterDiscreteValue startDateValue = new ParameterDiscreteValue();
            //报表日期段
            DateTime sDate = ((DateTimePicker)paramGPBControl.Controls["dtpStart"]).Value;
            // The date parameters only carry display text in Chinese year-month-day form; the
            // query filters separately on the DateTime values themselves.
            startDateValue.Value = sDate.Date.ToString("yyyy年MM月dd日");

            ParameterDiscreteValue endDateValue = new ParameterDiscreteValue();
            DateTime eDate = ((DateTimePicker)paramGPBControl.Controls["dtpEnd"]).Value;
            endDateValue.Value = eDate.Date.ToString("yyyy年MM月dd日");

            //药品分类
            ParameterDiscreteValue MdcType = new ParameterDiscreteValue();

            // The selected cboType item must be a Bind; its Code chooses between the all-types
            // query and the single-type query.
            Bind bindmdcType = ((ComboBox)paramGPBControl.Controls["cboType"]).SelectedItem as Bind;

            MdcType.Value = bindmdcType.Code;

            completeHandler(50);

            // The names ReportTitle, @StartDate and @EndDate must match parameter fields defined
            // in the loaded template.
            fields["ReportTitle"].CurrentValues.Add(reportTitle);
            fields["@StartDate"].CurrentValues.Add(startDateValue);
            fields["@EndDate"].CurrentValues.Add(endDateValue);
            #endregion
            completeHandler(60);

            completeHandler(65);

            // Sums each medicine's RetailChs rows in the range, skipping ConsumptionID values that
            // start with P. RealPay applies Discount as a percent: OutPrice 10, Count 3 and
            // Discount 90 give 27. InComePer is profit as a percent of RealPay, and iif returns 0
            // when RealPay is 0; RealPay 200 and Cost 150 give 25. Type, Unit and ProductionArea
            // are names looked up in BaseInfo.
            string strSql = @"SELECT (select Name from BaseInfo Where (MdsType='Z' and NodeType='FL' and Code=MdcChsRoom.TypeCode)) as Type,
                                   (select Name from BaseInfo Where (MdsType='Z' and NodeType='DW' and Code=MdcChsRoom.UnitCode)) as Unit,
                                   (select Name from BaseInfo Where (MdsType='Z' and NodeType='CD' and Code=MdcChsRoom.ProductionAreaCode)) as ProductionArea                                                     
                                    ,MdcChsRoom.ID,Name,TypeCode,ChsCode,MdcChsRoom.UnitCode,Standards,ProductionAreaCode   ,SumSell.ChsMdcID,SumSell.SumCount ,SumSell.Cost ,SumSell.RealPay     ,SumSell.RealPay - SumSell.Cost as InCome  ,iif(SumSell.RealPay=0,0, (SumSell.RealPay-SumSell.Cost)*100/ SumSell.RealPay) as   InComePer                               
                                   FROM MdcChsRoom ,(select ChsMdcID, sum( Count) as SumCount,  sum(InPrice*[Count]) as Cost,sum(OutPrice*[Count]*Discount/100) as RealPay from RetailChs where ConsumptionID not like 'P%' and RetailDate>=cdate('{0}') and RetailDate<cdate('{1}')   {2}  group by ChsMdcID) as SumSell
                                where MdcChsRoom.ID=SumSell.ChsMdcID  order by TypeCode,ID";
            OleDbParameter[] parameters = null;

            // The code "*" stands for all types. Any other code selects the second query, which
            // adds TypeCode=? bound positionally by the single OleDb parameter.
            if (bindmdcType.Code != "*")
            {
                strSql = @"SELECT (select Name from BaseInfo Where (MdsType='Z' and NodeType='FL' and Code=MdcChsRoom.TypeCode)) as Type,
                              (select Name from BaseInfo Where (MdsType='Z' and NodeType='DW' and Code=MdcChsRoom.UnitCode)) as Unit,
                              (select Name from BaseInfo Where (MdsType='Z' and NodeType='CD' and Code=MdcChsRoom.ProductionAreaCode)) as ProductionArea                                                     
                               ,MdcChsRoom.ID,Name,TypeCode,ChsCode,MdcChsRoom.UnitCode,Standards,ProductionAreaCode   ,SumSell.ChsMdcID,SumSell.SumCount ,SumSell.Cost ,SumSell.RealPay ,SumSell.RealPay - SumSell.Cost as InCome    ,iif(SumSell.RealPay=0,0,(SumSell.RealPay-SumSell.Cost)*100/ SumSell.RealPay)  as   InComePer                                      
                               FROM MdcChsRoom ,(select ChsMdcID, sum( Count) as SumCount,  sum(InPrice*[Count])  as Cost,sum(OutPrice*[Count]*Discount/100) as RealPay from RetailChs where ConsumptionID not like 'P%' and RetailDate>=cdate('{0}') and RetailDate<cdate('{1}') {2}  group by ChsMdcID) as SumSell
                            where MdcChsRoom.ID=SumSell.ChsMdcID  and TypeCode=? order by TypeCode,ID";
                parameters = new OleDbParameter[] { new OleDbParameter("@TypeCode", bindmdcType.Code) };

            }
            // Filled into placeholder {2}. It stays empty unless the outbound-sales setting is on,
            // in which case it also excludes ConsumptionID values starting with C.
            string strOut = "";

            // 出库销售统计方式
            if (SysDispositionFCD.OutStorageSellReport)
            {
                strOut = " and ConsumptionID not like 'C%'";
            }

            // The dates are placed in the SQL text using .Date; the end bound is the midnight after
            // the end day.
            CurReportDocument.SetDataSource(SQLHelper.ExecuteDataTable(string.Format(strSql, sDate.Date, eDate.Date.AddDays(1), strOut), parameters));
            
            completeHandler(75);

            ShowReport();

            completeHandler(100);//完成报表生成
        }
    }
}
