/*
 * Builds a Crystal Reports listing of batches nearing expiry. The constructor creates a day-count
 * parameter group seeded from the configured EffectiveDay. Show loads MdcEffectingReport.rpt,
 * applies printer settings and fills the title and day parameters. It then queries stock batches
 * whose expiry date lies between today and today plus the chosen number of days. Progress
 * percentages reach Completed subscribers through CompleteDeleget, called by Show directly and by
 * Completing for progress raised in the base class.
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
    /// Near-expiry report: batches still in stock whose EffectiveDate falls between today and a set
    /// number of days ahead.
    /// </summary>
    public class EffectingReport:ReportBase
    {
        /// <summary>
        /// Holds every handler added through Completed; Show calls it at fixed percentages from 10
        /// to 100 to report progress.
        /// </summary>
        private CompleteHandler CompleteDeleget = null;//完成状态处理事件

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

        /// <summary>
        /// Returned by Title and passed to the template's ReportTitle parameter in Show.
        /// </summary>
        private string strTitle = "近效期药品表";
        //类构造函数，初始化数据
        public EffectingReport()
        {
            //设置参数并响应参数默认值
            paramGPBControl = GetParametDay(SysDispositionFCD.EffectiveDay);
            // Subscribing here routes progress raised through the base class's Completed event
            // into Completing, which passes it on to this class's own subscribers.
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
                    CurReportDocument.Load(GetReportPath(Report_PaperSize.Default) + "MdcEffectingReport.rpt");
                    CurReportViewer.ShowGroupTreeButton = false;
                    CurReportViewer.DisplayGroupTree = false;
                    CurReportViewer.ReportSource = CurReportDocument; ;

                    CompleteDeleget(30);
                    //绑定报表
                    ConnectReports(CurReportDocument);

            // Printer and paper size are overridden only when the configured printer differs from
            // the default-printer marker. An A4_RawKind of -1 or less leaves the template's paper
            // size as it is.
            if (SysDispositionFCD.ReportPrinter != "默认打印机")
            {
                CurReportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;
                if (SysDispositionFCD.A4_RawKind > -1)
                    CurReportDocument.PrintOptions.PaperSize = (PaperSize)SysDispositionFCD.A4_RawKind;
            }
                    //为报表中的参数字段赋值
                    ParameterFields paramFields = CurReportViewer.ParameterFieldInfo;
                    CompleteDeleget(40);
                    //报表标题
                    ParameterDiscreteValue title = new ParameterDiscreteValue();
                    title.Value = Title;
                    //报表天数
                    ParameterDiscreteValue day = new ParameterDiscreteValue();
                    CompleteDeleget(50);
                    // The control is found by name, so the group held in ParametControl must
                    // contain a NumericUpDown called numDay. Its decimal Value feeds both the @Day
                    // parameter and the date bound below.
                    NumericUpDown numDay = ((NumericUpDown)paramGPBControl.Controls["numDay"]);
                    day.Value = numDay.Value;

                    paramFields["ReportTitle"].CurrentValues.Add(title);
                    // The collection is indexed by parameter name, so these keys must match
                    // parameters defined in MdcEffectingReport.rpt.
                    paramFields["@Day"].CurrentValues.Add(day);
                    // Convert.ToInt32 rounds the day count to a whole number. With 30 days the
                    // upper bound is the date 30 days after today, written as yyyy-MM-dd for
                    // cdate. The bound is inclusive, so a batch expiring on that day is listed.
                    CompleteDeleget(55);
            //检索条件拼装
                    string dtEnd = DateTime.Now.Date.AddDays(Convert.ToInt32(numDay.Value)).ToString("yyyy-MM-dd");

                    // Dates stored as 1753-01-01 are shown as blank text. Count>0 leaves out
                    // batches that are used up. The lower bound of today excludes batches that
                    // have already expired.
                    CurReportDocument.SetDataSource(SQLHelper.ExecuteDataTable(string.Format(@" select (select Name from BaseInfo Where (MdsType='X' and NodeType='FL' and Code=MdcRoom.TypeCode)) as Type,
                                                 (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code=MdcRoom.UnitCode)) as Unit,
                                                 (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code=MdcRoom.ProductionFactoryCode)) as ProductionFactory,
                                                 (select Name from BaseInfo Where (MdsType='X' and NodeType='GY' and Code=MdcBatch.SupplyFactoryCode) ) as SupplyFactory,
                                                 (select Name from BaseInfo Where (MdsType='X' and NodeType='JX' and Code=MdcRoom.DrugFormCode)) as DrugForm, 
                                                 iif( format(ProductionDate,'YYYY-MM-DD')='1753-01-01','' ,cstr(ProductionDate))  as ProductionDate,
                                                 iif( format(EffectiveDate,'YYYY-MM-DD')='1753-01-01','' ,cstr(EffectiveDate))  as EffectiveDate,
                                                 iif( format(InStorageDate,'YYYY-MM-DD')='1753-01-01','' ,cstr(InStorageDate))  as InStorageDate,
                                                  LicenseTitle,MdcRoom.BarCode,MdcRoom.Name,Standards ,BatchNumber,[Count]
                                           from MdcRoom,MdcBatch where MdcRoom.BarCode=MdcBatch.BarCode and   EffectiveDate <=cdate('{1}') and EffectiveDate>=cdate('{0}')  and Count>0",DateTime.Now.Date.ToString("yyyy-MM-dd"), dtEnd)));
                    CompleteDeleget(70);
                    // ShowReport is reached only after the template is loaded, the parameters are
                    // filled and the data source is bound.
                    base.ShowReport();
                    CompleteDeleget(100);
        }
    }
}
