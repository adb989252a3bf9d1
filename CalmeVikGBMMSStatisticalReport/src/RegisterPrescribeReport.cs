/*
 * Builds the prescription drug sales report for a date range and a drug type chosen in a combo
 * box. Show loads RegisterPrescribeReport.rpt, applies printer settings and sets the title and
 * begin and end date parameters. It then builds a query that matches retail sales within the range
 * to their prescription registrations and to the stock-in history row with the same barcode and
 * stock-in date. A type filter is added unless the selected code is "*". Progress reaches
 * Completed subscribers through CompleteDeleget, starting at 0, and Completing relays progress
 * from the base class.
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
    /// Prescription drug sales report. Each row links a retail sale to its prescription
    /// registration and to the stock-in batch that supplied it.
    /// </summary>
    public class RegisterPrescribeReport:ReportBase
    {
        /// <summary>
        /// Combined delegate of the Completed subscribers; Show invokes it at 0, 10, 20, 30, 40,
        /// 50, 60, 75 and 100.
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
        public RegisterPrescribeReport()
        {
            strTitle = "处方药登记销售报表";
            //设置参数并响应参数默认值
            paramGPBControl = GetParametTypeDate(DateTime.Now.AddMonths(-1), DateTime.Now, true);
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
            //开始生成报表
            CompleteDeleget(0);
                //报表查看器
                CurReportViewer = new CrystalReportViewer();
                //报表文档
                CurReportDocument = new ReportDocument();
                CompleteDeleget(10);
                //加载报表文档
                CurReportDocument.Load(GetReportPath(Report_PaperSize.Default) + "RegisterPrescribeReport.rpt");
            
                //报表一些隐藏属性
                CurReportViewer.ShowGroupTreeButton = false;
                CurReportViewer.DisplayGroupTree = false;

                CompleteDeleget(20);
                //报表文档赋予报表查看器
                CurReportViewer.ReportSource = CurReportDocument;

                //为报表中的参数字段赋值
                ParameterFields paramFields = CurReportViewer.ParameterFieldInfo;
                CompleteDeleget(30);
                //报表模板赋予数据源
                ConnectReports(CurReportDocument);

            // Printer and paper settings change only when a specific printer is configured, and
            // the paper size only when A4_RawKind is 0 or more.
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
                DateTime dtStart = ((DateTimePicker)paramGPBControl.Controls["dtpStart"]).Value;
                beg.Value = dtStart.Date.ToString("yyyy年MM月dd日");
                ParameterDiscreteValue end = new ParameterDiscreteValue();
                DateTime dtEnd = ((DateTimePicker)paramGPBControl.Controls["dtpEnd"]).Value;
                end.Value = dtEnd.Date.ToString("yyyy年MM月dd日");
                CompleteDeleget(50);
                ParameterDiscreteValue typeCode = new ParameterDiscreteValue();
                // The cast through "as" gives null when no Bind item is selected, and bind.Code
                // then throws.
                Bind bind = ((ComboBox)paramGPBControl.Controls["cboType"]).SelectedItem as Bind;
                // The code "*" stands for all types and adds no type filter to the query.
                typeCode.Value = bind.Code;

                //添加参数到报表
                paramFields["ReportTitle"].CurrentValues.Add(title);
                paramFields["BegDate"].CurrentValues.Add(beg);
                // Only the title and the two date parameters go to the template; these names must
                // exist in RegisterPrescribeReport.rpt.
                paramFields["EndDate"].CurrentValues.Add(end);

                // In the query, {0} is the start date, and {1} is the day after the end date, an
                // exclusive bound that covers the whole end day. {2} is either a TypeCode
                // condition or empty. TempRetail pairs each Retail row with RegisterPrescribe by
                // ConsumptionID, and the outer join picks the InStorageHistory batch with the same
                // BarCode and InStorageDate. DISTINCT collapses identical joined rows, and Sex
                // shows 女 when true and 男 otherwise.
                CompleteDeleget(60);
                //查询语句
                string strSql = @" select distinct InStorageHistory.Name as MdcName,BatchNumber,iif( Sex ,'女' ,'男') as Sex ,                                        
                                        (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code =UnitCode)) as Unit ,
                                          (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code =ProductionFactoryCode )) as ProductionFactory ,
                             TempRetail.* from InStorageHistory, ( select BarCode,[Count],RetailDate,InStorageDate, RegisterPrescribe.* from   Retail,RegisterPrescribe where Retail.ConsumptionID=RegisterPrescribe.ConsumptionID and RetailDate>=cdate('{0}') and RetailDate<cdate('{1}') ) as TempRetail where InStorageHistory.BarCode=TempRetail.BarCode  {2}   and InStorageHistory.InStorageDate=TempRetail.InStorageDate order by ConsumptionID";
                //查询分类
                if (bind.Code != "*")
                {
                    // The selected type code is written straight into the SQL text.
                    strSql = string.Format(strSql, dtStart.Date,dtEnd.Date.AddDays(1), string.Format(" and TypeCode='{0}' ",bind.Code));

                }
                else
                {
                    strSql = string.Format(strSql, dtStart.Date,dtEnd.Date.AddDays(1), "");
                }
                //填充数据源
                CurReportDocument.SetDataSource(SQLHelper.ExecuteDataTable(strSql));
                // ShowReport runs only after the data source has been bound and the parameters
                // filled.
                CompleteDeleget(75);
                base.ShowReport();
                CompleteDeleget(100);
        }
    }
}
