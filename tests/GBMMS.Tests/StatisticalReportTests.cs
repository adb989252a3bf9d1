/*
 * Drives the fourteen statistical reports the way the picker does: build a ReportBase subclass,
 * set its parameter controls if needed, call Show, then read CurReportDocument.DataSource. Seed
 * writes one data set whose dates are offsets from Sold or from today, so the rows keep the same
 * distance from the current day on every run. Run wraps Show, records the progress passed to
 * Completed, checks the window title and closes the window. Values turns one column into a sorted,
 * comma-joined string that each case compares with its expected text.
 */
extern alias sysdata;
using System;
using System.Collections.Generic;
using sysdata::System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CalmeVik.GBMMS.DBUtility;
using CalmeVik.GBMMS.Facade;
using CalmeVik.GBMMS.StatisticalReport;
using CalmeVik.GBMMS.StatisticalReport.Common;
using CrystalDecisions.Shared;
using Xunit;

namespace CalmeVik.GBMMS.Tests
{
    /// <summary>
    /// The 14 statistical reports, run through Show() as the report picker runs them.
    /// </summary>
    public class StatisticalReportTests
    {
        /// <summary>
        /// This is three days before today at 10:00, computed once when the class loads. Because
        /// the rows sit at 10:00, an end date at midnight of their day only includes them if the
        /// report counts the whole day.
        /// </summary>
        private static readonly DateTime Sold = DateTime.Now.Date.AddDays(-3).AddHours(10);

        private static string SqlDate(DateTime date)
        {
            return "'" + date.ToString("yyyy-MM-dd HH:mm:ss") + "'";
        }

        /// <summary>
        /// Two western drugs sold 3 days ago (6901 near expiry, with a commission; 6902 via a voucher),
        /// one western drug last sold 4 months ago (6903), two Chinese herbs sold, and the base data they name.
        /// </summary>
        private static void Seed()
        {
            // old is ten days before the sale and inStorage one day before. Only 6901's batch, its
            // history row and the voucher use inStorage.
            string inStorage = SqlDate(Sold.AddDays(-1)), old = SqlDate(Sold.AddDays(-10)), sold = SqlDate(Sold);
            // The history rows give 10 × 5 = 50 for 6901 and 6 × 8 = 48 for 6902, the InSum
            // values. 6901 alone expires within 10 days, matching EffectingReport's single row,
            // and 6903's last sale is 120 days before Sold.
            string[] rows =
            {
                "insert into BaseInfo values ('X','FL','01','西药甲类'),('X','FL','02','西药乙类'),('X','DW','01','盒'),('X','SC','01','甲药厂'),('X','JX','01','片剂'),"
                    + "('X','GY','01','甲供应商'),('X','GY','02','乙供应商'),('Z','FL','11','根茎类'),('Z','FL','12','花叶类'),('Z','DW','01','克'),('Z','CD','01','四川')",
                "insert into UserInfo (ID, Name, RoleID) values ('0002','张三',3)",
                "insert into MdcRoom (BarCode, Name, ChsCode, TypeCode, UnitCode, ProductionFactoryCode, DrugFormCode, LicenseTitle, Standards, IsUnSell, WorkMoney) values "
                    + "('6901','阿莫西林','AMXL','01','01','01','01','国药准字H1','0.25g*24',0,1.5),('6902','布洛芬','BLF','02','01','01','01','国药准字H2','0.3g*20',0,0),"
                    + "('6903','维生素C','WSSC','01','01','01','01','国药准字H3','0.1g*100',0,0)",
                "insert into MdcBatch (BarCode, InStorageDate, InPrice, OutPrice, Count, BatchNumber, ProductionDate, EffectiveDate, SupplyFactoryCode) values "
                    + "('6901'," + inStorage + ",10,15,3,'B1','1753-01-01 00:00:00'," + SqlDate(DateTime.Now.Date.AddDays(10)) + ",'01'),"
                    + "('6902'," + old + ",6,9,7,'B2','1753-01-01 00:00:00'," + SqlDate(DateTime.Now.Date.AddDays(400)) + ",'02'),"
                    + "('6903'," + old + ",2,3,5,'B3','1753-01-01 00:00:00'," + SqlDate(DateTime.Now.Date.AddDays(400)) + ",'02')",
                "insert into InStorageHistory (InStorageID, BarCode, InStorageDate, Name, TypeCode, UnitCode, ProductionFactoryCode, DrugFormCode, SupplyFactoryCode, Price, Count, BatchNumber, EffectiveDate, Worker) values "
                    + "('20240101001','6901'," + inStorage + ",'阿莫西林','01','01','01','01','01',10,5,'B1','1753-01-01 00:00:00','admin'),"
                    + "('V001','6902'," + old + ",'布洛芬','02','01','01','01','02',6,8,'B2','1753-01-01 00:00:00','admin')",
                "insert into MdcInVouchers (ID, VoucherDate, SupplyFactoryCode, PayState) values ('V001'," + inStorage + ",'02',0)",
                "insert into Consumption (ID, PayDate, Worker, RealPay, Cost) values ('X001'," + sold + ",'admin',30,20),('X002'," + sold + ",'admin',9,6),('Z001'," + sold + ",'admin',16,10)",
                "insert into MemberConsumption (ConsumptionID, CardID) values ('X001','C1')",
                "insert into GuideRecord (ConsumptionID, Guider) values ('X001','0002'),('X002','0002')",
                "insert into Retail (ConsumptionID, BarCode, InStorageDate, UnitCode, InPrice, OutPrice, Discount, Count, RetailDate) values "
                    + "('X001','6901'," + inStorage + ",'01',10,15,100,2," + sold + "),('X002','6902'," + old + ",'01',6,9,100,1," + sold + "),"
                    + "('X003','6903'," + old + ",'01',2,3,100,1," + SqlDate(Sold.AddDays(-120)) + ")",
                "insert into RegisterPrescribe (ConsumptionID, Name, Sex) values ('X001','李四',0),('X002','王五',1)",
                "insert into MdcChsRoom (ID, Name, ChsCode, TypeCode, UnitCode, ProductionAreaCode, Standards) values ('Z01','当归','DG','11','01','01','片'),('Z02','菊花','JH','12','01','01','朵')",
                "insert into RetailChs (ConsumptionID, ChsMdcID, InStorageDate, UnitCode, InPrice, OutPrice, Discount, Count, Amount, RetailDate) values "
                    + "('Z001','Z01'," + old + ",'01',2,3,100,4,1," + sold + "),('Z001','Z02'," + old + ",'01',1,2,100,2,1," + sold + ")",
            };
            foreach (string row in rows)
                SQLHelper.ExecuteNonQuery(CommandType.Text, row);
        }

        /// <summary>
        /// Runs the report as the picker does; returns the progress it reported. Closes its window
        /// (after the action, if any).
        /// </summary>
        private static List<int> Run(ReportBase report, Action whileOpen = null)
        {
            List<int> progress = new List<int>();
            // Every progress value raised during Show is kept in order. The handler is removed
            // right after, so a second Run on the same report records into its own list.
            CompleteHandler handler = delegate (int present) { progress.Add(present); };
            report.Completed += handler;
            report.Show();
            report.Completed -= handler;
            // Single needs exactly one open form hosting this viewer, so every Run has to close
            // its window before the next one opens.
            Form window = Application.OpenForms.Cast<Form>().Single(f => f.Controls.Contains(report.CurReportViewer));
            Assert.Equal(report.Title, window.Text);
            whileOpen?.Invoke();
            window.Close();
            return progress;
        }

        private static string Values(DataTable table, string column)
        {
            // The sort is ordinal, so expected lists are in code-point order: 布洛芬 comes before
            // 阿莫西林, and 乙供应商 before 甲供应商.
            return string.Join(",", table.Rows.Cast<DataRow>()
                .Select(r => Convert.ToString(r[column])).OrderBy(s => s, StringComparer.Ordinal));
        }

        /// <summary>
        /// Guider Own 13 equals the two guided slips' 30 − 20 + 9 − 6, and WorkedMoney 3 is 6901's
        /// 1.5 × 2 sold. MemberTimes 1 is X001, the one slip with a card. InCome 2 and 4 equal (2 −
        /// 1) × 2 for herb type 12 and (3 − 2) × 4 for type 11.
        /// </summary>
        [Theory]
        [InlineData(typeof(EffectingReport), "BarCode", "6901")]
        [InlineData(typeof(InMdcReport), "BarCode", "6901,6902")]
        [InlineData(typeof(RegisterPrescribeReport), "MdcName", "布洛芬,阿莫西林")]
        [InlineData(typeof(UnSelledDetailReport), "BarCode", "6903")]
        [InlineData(typeof(GuiderRetailReport), "Own", "13")]
        [InlineData(typeof(WorkMoneyReport), "WorkedMoney", "3")]
        [InlineData(typeof(MdcDayConsumptionPersonsReport), "PersonTimes", "2")]
        [InlineData(typeof(MdcMonthConsumptionPersonsReport), "MemberTimes", "1")]
        [InlineData(typeof(MdcChsDayConsumptionPersonsReport), "PersonTimes", "1")]
        [InlineData(typeof(MdcChsMonthConsumptionPersonsReport), "MemberTimes", "0")]
        [InlineData(typeof(MdcChsSellTypeReport), "InCome", "2,4")]
        [InlineData(typeof(MdcPurchaseSumReport), "InSum", "48,50")]
        [InlineData(typeof(MdcPurchasePaySumReport), "SupplyFactory", "乙供应商")]
        [InlineData(typeof(MdcPurchaseSellDetailSumReport), "SupplyFactory", "乙供应商,甲供应商")]
        public void Show_OnNoData_ShowsAnEmptyReport_OnSeededRows_ShowsWhatItsSqlSelects(Type type, string column, string expected)
        {
            TestDb.Fresh();
            SysDispositionFCD.ReportPrinter = "报表打印机";
            ReportBase report = (ReportBase)Activator.CreateInstance(type);

            // On an empty database Show still finishes, ending its progress at 100 with no rows.
            Assert.Equal(100, Run(report).Last());
            Assert.Empty(report.CurReportDocument.DataSource.Rows);

            // The same report object is shown again with its pickers at their defaults, so Show
            // has to rebuild the data on every call.
            Seed();
            Run(report);
            Assert.Equal(expected, Values(report.CurReportDocument.DataSource, column));
            Assert.Equal(report.Title, ((ParameterDiscreteValue)report.CurReportViewer.ParameterFieldInfo["ReportTitle"].CurrentValues[0]).Value);
            // no A4 paper kind found for the printer (-1): the template's paper size stays
            Assert.Equal("报表打印机", report.CurReportDocument.PrintOptions.PrinterName);
            Assert.Equal(PaperSize.DefaultPaperSize, report.CurReportDocument.PrintOptions.PaperSize);
        }

        /// <summary>
        /// daysBeforeSold is 1 for the three purchase reports, whose rows are dated inStorage, and
        /// 0 for the sale-dated ones. The end picker sits at midnight while the rows are at 10:00.
        /// </summary>
        [Theory]
        [InlineData(typeof(InMdcReport), 1, "BarCode", "6901,6902")]
        [InlineData(typeof(RegisterPrescribeReport), 0, "MdcName", "布洛芬,阿莫西林")]
        [InlineData(typeof(GuiderRetailReport), 0, "Own", "13")]
        [InlineData(typeof(WorkMoneyReport), 0, "WorkedMoney", "3")]
        [InlineData(typeof(MdcDayConsumptionPersonsReport), 0, "PersonTimes", "2")]
        [InlineData(typeof(MdcMonthConsumptionPersonsReport), 0, "MemberTimes", "1")]
        [InlineData(typeof(MdcChsDayConsumptionPersonsReport), 0, "PersonTimes", "1")]
        [InlineData(typeof(MdcChsMonthConsumptionPersonsReport), 0, "PersonTimes", "1")]
        [InlineData(typeof(MdcChsSellTypeReport), 0, "InCome", "2,4")]
        [InlineData(typeof(MdcPurchaseSumReport), 1, "InSum", "48,50")]
        [InlineData(typeof(MdcPurchasePaySumReport), 1, "SupplyFactory", "乙供应商")]
        [InlineData(typeof(MdcPurchaseSellDetailSumReport), 0, "SupplyFactory", "乙供应商,甲供应商")]
        public void Show_EndDateIsTheDayOfTheRows_CountsThatWholeDay(Type type, int daysBeforeSold, string column, string expected)
        {
            TestDb.Fresh();
            Seed();
            ReportBase report = (ReportBase)Activator.CreateInstance(type);
            ((DateTimePicker)report.ParametControl.Controls["dtpEnd"]).Value = Sold.Date.AddDays(-daysBeforeSold);

            Run(report);
            Assert.Equal(expected, Values(report.CurReportDocument.DataSource, column));
        }

        /// <summary>
        /// Two slips fall on one day at 09:00 and 15:30, adding up to PersonTimes 2. The first and
        /// last dates share month and day a year apart, so they must stay separate rows.
        /// </summary>
        [Theory]
        [InlineData(typeof(MdcDayConsumptionPersonsReport), "X", "2024-03-10,2024-12-10,2025-03-10")]
        [InlineData(typeof(MdcChsDayConsumptionPersonsReport), "Z", "2024-03-10,2024-12-10,2025-03-10")]
        [InlineData(typeof(MdcMonthConsumptionPersonsReport), "X", "2024年03月,2024年12月,2025年03月")]
        [InlineData(typeof(MdcChsMonthConsumptionPersonsReport), "Z", "2024年03月,2024年12月,2025年03月")]
        public void ConsumptionPersonsReports_GiveOneRowPerDayOrMonthOfEachYear_InDateOrder(Type type, string prefix, string dates)
        {
            TestDb.Fresh();
            // The ID prefix matches the report family: X for the western reports and Z for the
            // Chinese ones.
            SQLHelper.ExecuteNonQuery(CommandType.Text, string.Format("insert into Consumption (ID, PayDate) values ('{0}1','2024-03-10 09:00:00'),"
                + "('{0}2','2024-03-10 15:30:00'),('{0}3','2024-12-10 10:00:00'),('{0}4','2025-03-10 10:00:00')", prefix));
            ReportBase report = (ReportBase)Activator.CreateInstance(type);
            ((DateTimePicker)report.ParametControl.Controls["dtpStart"]).Value = new DateTime(2024, 3, 1);
            ((DateTimePicker)report.ParametControl.Controls["dtpEnd"]).Value = new DateTime(2025, 3, 31);

            Run(report);
            DataRow[] rows = report.CurReportDocument.DataSource.Rows.Cast<DataRow>().ToArray();
            Assert.Equal(dates, string.Join(",", rows.Select(r => r["Date"])));
            Assert.Equal("2,1,1", string.Join(",", rows.Select(r => r["PersonTimes"])));
        }

        [Theory]
        [InlineData(typeof(MdcPurchaseSellDetailSumReport), "01", "SupplyFactory", "甲供应商")]
        [InlineData(typeof(MdcPurchaseSumReport), "02", "InSum", "48")]
        [InlineData(typeof(MdcChsSellTypeReport), "12", "Name", "菊花")]
        [InlineData(typeof(RegisterPrescribeReport), "01", "MdcName", "阿莫西林")]
        public void Show_WithOneItemChosen_ShowsOnlyItsRows(Type type, string code, string column, string expected)
        {
            TestDb.Fresh();
            Seed();
            ReportBase report = (ReportBase)Activator.CreateInstance(type);
            ComboBox cboType = (ComboBox)report.ParametControl.Controls["cboType"];
            // Items are matched by their Bind Code, and Single requires exactly one item with that
            // code. For example, type 12 leaves only Z02, the one herb of that type.
            cboType.SelectedItem = cboType.Items.Cast<Bind>().Single(b => b.Code == code);

            Run(report);
            Assert.Equal(expected, Values(report.CurReportDocument.DataSource, column));
        }

        [Theory]
        [InlineData(typeof(GuiderRetailReport), "BarCode", "6901,6902")]
        [InlineData(typeof(WorkMoneyReport), "BarCode", "6901")]
        public void DrillDown_FillsTheSubreportWithTheItemLines(Type type, string column, string expected)
        {
            TestDb.Fresh();
            Seed();
            ReportBase report = (ReportBase)Activator.CreateInstance(type);
            ((DateTimePicker)report.ParametControl.Controls["dtpEnd"]).Value = Sold.Date;
            // as a double-click on a row of the viewer's page does
            Run(report, delegate
            {
                // The page control is found by its runtime type name, and the viewer's non-public
                // DrillDown is invoked by reflection. If either name changes, GetMethod or Single
                // fails.
                Control page = report.CurReportViewer.Controls.Cast<Control>().Single(c => c.GetType().Name == "PageView");
                report.CurReportViewer.GetType().GetMethod("DrillDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(report.CurReportViewer, new object[] { page });
            });
            // For GuiderRetailReport the subreport holds both guided slips' drugs. For
            // WorkMoneyReport it holds only 6901, the one drug with a WorkMoney.
            Assert.Equal(expected, Values(report.CurReportDocument.Subreports[0].DataSource, column));
        }

        [Fact]
        public void Picker_ShowsTheChosenReportsParameters_AndOnOkRunsIt()
        {
            TestDb.Fresh();
            Seed();
            ReportSelectFrm picker = new ReportSelectFrm();
            picker.Show();
            TreeView tree = picker.Controls.OfType<TreeView>().Single();
            // The fourteen reports sit one level below the top nodes, so the count sums each top
            // node's children.
            Assert.Equal(14, tree.Nodes.Cast<TreeNode>().Sum(n => n.Nodes.Count));
            // The node's Tag is the ReportBase instance that the picker runs on OK.
            tree.SelectedNode = tree.Nodes[1].Nodes.Cast<TreeNode>().Single(n => n.Text == "滞销药品报表");
            ReportBase report = (ReportBase)tree.SelectedNode.Tag;
            // The picker's only Panel hosts the chosen report's parameter control as its first
            // child, and numDay there shows that the panel switched to this report.
            Assert.NotNull(picker.Controls.OfType<Panel>().Single().Controls[0].Controls["numDay"]);

            picker.Controls.OfType<Button>().Single(b => b.Text == "确定").PerformClick();
            Assert.Equal(100, picker.Controls.OfType<ProgressBar>().Single().Value);
            Form window = Application.OpenForms.Cast<Form>().Single(f => f.Text == "滞销药品报表");
            window.Close();
            picker.Close();
            // 6903, last sold 120 days before Sold, is the only unsold drug.
            Assert.Equal("6903", Values(report.CurReportDocument.DataSource, "BarCode"));
        }
    }
}
