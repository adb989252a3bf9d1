/*
 * Builds the slow-moving drug report. Show loads the report file, sets the title and Day
 * parameters, and binds the rows returned by StorageManageFCD.GetXUnSelledDetail for a cutoff date
 * worked out from the day count. The day count comes from a NumericUpDown named numDay in the
 * parameter box, which starts at the configured unsold-day setting. Progress goes from 10 to 100
 * through Completed.
 */
using System;
using CalmeVik.GBMMS.StatisticalReport.Common;

using CrystalDecisions;
using CrystalDecisions.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using CalmeVik.GBMMS.Facade;

namespace CalmeVik.GBMMS.StatisticalReport
{
    public class UnSelledDetailReport : ReportBase
    {
        public override event CompleteHandler Completed;
        private string strTitle = "滞销药品报表";
        private System.Windows.Forms.GroupBox paramGPBControl;//显示报表参数
        //初始化参数存储对象
        public UnSelledDetailReport()
        {
            // The default day count is read from configuration when the report object is built, so
            // a later change to the setting only applies to a new instance.
            paramGPBControl = GetParametUnSellDay(SysDispositionFCD.UnSelledDay);
            // Passes progress raised on the base event on to this class's Completed subscribers.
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
            Completed(10);
            CurReportViewer = new CrystalReportViewer();
            CurReportDocument = new ReportDocument();
            Completed(20);

            CurReportDocument.Load(GetReportPath(Report_PaperSize.Default) + "UnSelledReport.rpt");
            
            CurReportViewer.ShowGroupTreeButton = false;
            CurReportViewer.DisplayGroupTree = false;
            CurReportViewer.ReportSource = CurReportDocument;

            Completed(30);
            // Runs after the document is attached to the viewer and before the printer options and
            // parameters are set.
            base.ConnectReports(CurReportDocument);


            // A configured printer replaces the default one; the paper size is forced only for a
            // raw kind of zero or more.
            if (SysDispositionFCD.ReportPrinter != "默认打印机")
            {
                CurReportDocument.PrintOptions.PrinterName = SysDispositionFCD.ReportPrinter;//新添加的指定打印机
                if (SysDispositionFCD.A4_RawKind > -1)
                    CurReportDocument.PrintOptions.PaperSize = (PaperSize)SysDispositionFCD.A4_RawKind;//都使用A4的
            }


            ParameterFields fields = CurReportViewer.ParameterFieldInfo;

            Completed(40);

            ParameterDiscreteValue nameValue = new ParameterDiscreteValue();
            nameValue.Value = Title;
            ParameterDiscreteValue dayValue = new ParameterDiscreteValue();
            Completed(50);

            NumericUpDown numDay = (NumericUpDown)paramGPBControl.Controls["numDay"];

            // The Day parameter receives the control's raw decimal value, while the cutoff below
            // uses the value rounded to an integer.
            dayValue.Value = numDay.Value;

            fields["ReportTitle"].CurrentValues.Add(nameValue);
            fields["Day"].CurrentValues.Add(dayValue);

            Completed(55);

            StorageManageFCD itemsFCD = new StorageManageFCD();
            String day;
            // The cutoff is today's date minus the day count, formatted as yyyy-MM-dd. With 30
            // days it is the date 30 days before today, and with 0 it is today. Convert.ToInt32
            // rounds a fractional value to the nearest even integer, so 2.5 becomes 2.
            day = System.DateTime.Now.Date.AddDays(-Convert.ToInt32(numDay.Value)).ToString("yyyy-MM-dd");
           
           //指定数据源
            CurReportDocument.SetDataSource (itemsFCD.GetXUnSelledDetail(day));
            Completed(70);
            base.ShowReport();
            Completed(100);
        }
    }
}
