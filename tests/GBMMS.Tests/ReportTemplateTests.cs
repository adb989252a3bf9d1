/*
 * Tests the static ReportTemplate report methods end to end. The constructor subscribes to
 * ReportTemplate.Completed and seeds BaseInfo lookup names, and each test seeds its own rows with
 * raw SQL. It then calls one report method and inspects what that method leaves behind: the viewer
 * in the static CurReportViewer, its ReportDocument, the document's data table, its parameter
 * values and the newest open form. Because CurReportViewer and the open-form list are shared
 * across calls, the helpers always read the most recent report. Dispose unhooks the handler and
 * closes every window so the next test starts with none open.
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
using CalmeVik.GBMMS.Windows.Report;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using CrystalDecisions.Windows.Forms;
using Xunit;

namespace CalmeVik.GBMMS.Tests
{
    public class ReportTemplateTests : IDisposable
    {
        private static readonly DateTime Day = new DateTime(2024, 3, 5);
        /// <summary>
        /// Collects every value passed to Completed; the tests only check the last one.
        /// </summary>
        private readonly List<int> progress = new List<int>();
        /// <summary>
        /// Kept in a field so that Dispose can remove the same delegate instance it added; a fresh
        /// lambda would not match and so would not unsubscribe.
        /// </summary>
        private readonly ReportTemplate.CompleteHandler onCompleted;

        public ReportTemplateTests()
        {
            TestDb.Fresh();
            onCompleted = p => progress.Add(p);
            ReportTemplate.Completed += onCompleted;
            // Lookup names keyed by medicine type, node type and code. Reports that store codes
            // such as '01' are expected to show these names, for example type '01' under X
            // resolves to 抗生素 and under Z to 根茎类.
            Exec(@"insert into BaseInfo (MdsType, NodeType, Code, Name) values ('X','FL','01','抗生素'), ('X','DW','01','盒'),
                   ('X','SC','01','华北制药'), ('X','GY','01','国药供应'), ('Z','FL','01','根茎类'), ('Z','DW','01','克'),
                   ('Z','CD','01','甘肃'), ('Z','GY','01','中药供应'), ('C','JS','01','现金'), ('C','CK','000007','报损出库'),
                   ('X','WL','W1','城东诊所')");
        }

        public void Dispose()
        {
            ReportTemplate.Completed -= onCompleted;
            // The list is copied first because closing a form removes it from
            // Application.OpenForms while the loop runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
        }

        private static void Exec(string sql)
        {
            SQLHelper.ExecuteNonQuery(CommandType.Text, sql);
        }

        private static ReportDocument Doc
        {
            // Reads whichever viewer ReportTemplate set last, so after a second report call this
            // points at the newer document.
            get { return (ReportDocument)ReportTemplate.CurReportViewer.ReportSource; }
        }

        private static DataTable Rows
        {
            get { return Doc.DataSource; }
        }

        private static object Param(string name)
        {
            // Reads the first current value the report method assigned to the named parameter
            // field on the viewer.
            return ((ParameterDiscreteValue)ReportTemplate.CurReportViewer.ParameterFieldInfo[name].CurrentValues[0]).Value;
        }

        /// <summary>
        /// The call ran to 100, loaded the layout and opened a window titled as given holding the viewer.
        /// </summary>
        private void AssertShown(string title, string file)
        {
            // Completed must have ended at 100, meaning the report method reported completion.
            Assert.Equal(100, progress.Last());
            // A4 paper is expected to load its layout from the Report\P_A4 folder.
            Assert.EndsWith("Report\\P_A4\\" + file, Doc.FileName);
            // Takes the newest open form as the report's window; this works only because Dispose
            // closes earlier windows between tests.
            Form window = Application.OpenForms.Cast<Form>().Last();
            Assert.Equal(title, window.Text);
            Assert.Same(window, ReportTemplate.CurReportViewer.Parent);
        }

        private static void DrillDown(CrystalReportViewer viewer)
        {
            // Finds the first grid inside the viewer's single page view and calls DataGridView's
            // protected OnCellDoubleClick through reflection for cell (0,0). This stands in for a
            // user double-clicking the first row's first cell.
            DataGridView grid = viewer.Controls.OfType<PageView>().Single().Controls.OfType<DataGridView>().First();
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(0, 0) });
        }

        [Fact]
        public void InterPlanReport_ShowsPlanWithNamesAndPaying_OnTheSetPrinter()
        {
            // Static printer settings that the assertions below expect to be copied into the
            // document's print options, with raw kind 9 becoming the paper size.
            SysDispositionFCD.ReportPrinter = "财务打印机";
            SysDispositionFCD.A4_RawKind = 9;
            // The last two values are 4.5 and 10, so Paying is expected to be 4.5 × 10 = 45.
            Exec("insert into InterPlan values ('2024-03-05 00:00:00','阿莫西林','01','01','01','01','国药准字H1','0.25g',4.5,10)");

            ReportTemplate.InterPlanReport(GBMMS_PaperSize.A4);

            AssertShown("药品进货计划清单", "InterPlanReport.rpt");
            Assert.Equal("药品进货计划清单", Param("ReportTitle"));
            DataRow row = Rows.Rows.Cast<DataRow>().Single();
            // The four '01' codes resolve through the X entries seeded in the constructor.
            Assert.Equal(new object[] { "抗生素", "盒", "华北制药", "国药供应" }, new[] { row["Type"], row["Unit"], row["ProductionFactory"], row["SupplyFactory"] });
            Assert.Equal(45.0, Convert.ToDouble(row["Paying"]));
            Assert.Equal("财务打印机", Doc.PrintOptions.PrinterName);
            Assert.Equal(9, (int)Doc.PrintOptions.PaperSize);
            // closing the window releases the document
            ReportDocument document = Doc;
            // Closing the report window must unload its document.
            Application.OpenForms.Cast<Form>().Last().Close();
            Assert.False(document.IsLoaded);
        }

        [Fact]
        public void InterChsPlanReport_ShowsPlanWithAreaAndPaying()
        {
            // Paying is expected to be 0.5 × 200 = 100, and the codes resolve through the Z
            // entries, which gives a production area instead of a factory.
            Exec("insert into InterChsPlan values ('2024-03-05 00:00:00','黄芪','01','01','01','01','片',0.5,200)");

            ReportTemplate.InterChsPlanReport(GBMMS_PaperSize.A4);

            AssertShown("中药进货计划清单", "InterChsPlanReport.rpt");
            // This report's document carries no printer name.
            Assert.Null(Doc.PrintOptions.PrinterName);
            DataRow row = Rows.Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "根茎类", "克", "甘肃", "中药供应" }, new[] { row["Type"], row["Unit"], row["ProductionArea"], row["SupplyFactory"] });
            Assert.Equal(100.0, Convert.ToDouble(row["Paying"]));
        }

        [Fact]
        public void RoomReports_SumBatches_AndDrillDownFeedsTheSubreport()
        {
            // B2 is flagged unsellable, so only B1 appears. B1's two batches give COUNT 3 + 4 = 7
            // and Cost 2.5 × 3 + 3.0 × 4 = 19.5. InPrice 3.0 is the price of the later February
            // batch, and that batch's 1753-01-01 effective date is expected to come out as an
            // empty string.
            Exec(@"insert into MdcRoom (BarCode, Name, TypeCode, UnitCode, ProductionFactoryCode, IsUnSell) values ('B1','阿莫西林','01','01','01',0), ('B2','停售药','01','01','01',1);
                   insert into MdcBatch (BarCode, InStorageDate, InPrice, Count, EffectiveDate, SupplyFactoryCode) values
                   ('B1','2024-01-01 00:00:00',2.5,3,'2025-01-01 00:00:00','01'), ('B1','2024-02-01 00:00:00',3.0,4,'1753-01-01 00:00:00','01');
                   insert into MdcChsRoom (ID, Name, TypeCode, IsUnSell) values ('Z1','黄芪','01',0);
                   insert into MdcChsBatch (ID, InStorageDate, InPrice, Count) values ('Z1','2024-01-01 00:00:00',0.5,100)");

            ReportTemplate.MdcRoomReport(GBMMS_PaperSize.A4);
            AssertShown("药品库存清单", "MdcRoomReport.rpt");
            CrystalReportViewer roomViewer = ReportTemplate.CurReportViewer;
            ReportDocument roomDoc = Doc;
            DataRow row = Rows.Rows.Cast<DataRow>().Single();
            Assert.Equal("B1", row["BarCode"]);
            Assert.Equal(7.0, Convert.ToDouble(row["COUNT"]));
            Assert.Equal(19.5, Convert.ToDouble(row["Cost"]));
            Assert.Equal(3.0, Convert.ToDouble(row["InPrice"]));
            Assert.Equal("", row["EffectiveDate"]);
            Assert.Equal("国药供应", row["SupplyFactory"]);
            // Double-clicking B1's row fills the first subreport with B1's two batches.
            DrillDown(roomViewer);
            Assert.Equal(2, roomDoc.Subreports[0].DataSource.Rows.Count);

            ReportTemplate.MdcChsRoomReport(GBMMS_PaperSize.A4);
            AssertShown("中药库存清单", "MdcChsRoomReport.rpt");
            // Z1's cost is 0.5 × 100 = 50.
            Assert.Equal(50.0, Convert.ToDouble(Rows.Rows[0]["Cost"]));
            DrillDown(ReportTemplate.CurReportViewer);
            Assert.Equal("Z1", Doc.Subreports[0].DataSource.Rows.Cast<DataRow>().Single()["ID"]);
        }

        [Theory]
        [InlineData("MdcRoomReport")]
        [InlineData("MdcChsRoomReport")]
        public void OlderRoomReportWindow_DrillsDownAndReleasesOnlyItsOwnDocument(string report)
        {
            // Seeds both a western and a Chinese room so the same data serves either theory case.
            Exec(@"insert into MdcRoom (BarCode, Name, IsUnSell) values ('B1','阿莫西林',0); insert into MdcChsRoom (ID, Name, IsUnSell) values ('Z1','黄芪',0);
                   insert into MdcBatch (BarCode, InStorageDate, Count) values ('B1','2024-01-01 00:00:00',3);
                   insert into MdcChsBatch (ID, InStorageDate, Count) values ('Z1','2024-01-01 00:00:00',80)");
            // Calls the report method named by the theory through reflection, passing only the
            // paper size.
            typeof(ReportTemplate).GetMethod(report).Invoke(null, new object[] { GBMMS_PaperSize.A4 });
            CrystalReportViewer roomViewer = ReportTemplate.CurReportViewer;
            ReportDocument roomDoc = Doc;
            Form roomWindow = Application.OpenForms.Cast<Form>().Last();
            // Opening a second report replaces CurReportViewer, so the drill-down below must work
            // through the older viewer's own document.
            ReportTemplate.InterPlanReport(GBMMS_PaperSize.A4);
            ReportDocument planDoc = Doc;

            // The drill-down on the older window must feed that window's own subreport, here with
            // the single seeded batch.
            DrillDown(roomViewer);
            Assert.Single(roomDoc.Subreports[0].DataSource.Rows);
            // Closing the older window must unload only its own document; the plan report opened
            // afterwards stays loaded.
            roomWindow.Close();
            Assert.False(roomDoc.IsLoaded);
            Assert.True(planDoc.IsLoaded);
            // Dispose still releases the newest report's document
            ReportTemplate.Dispose();
            Assert.False(planDoc.IsLoaded);
        }

        [Fact]
        public void CheckMdcStorageReport_ShowsStockCheckRowsOfTheRange()
        {
            // Only P001 counts: it is dated inside 1–5 March and has a negative count. X001 is
            // expected to be excluded although its date matches, and P002 falls in April. Its −3
            // shows as CheckCount 3 and CheckInPrice 2.0 × 3 = 6, and Worker comes from
            // Consumption row P001.
            Exec(@"insert into MdcRoom (BarCode, Name, TypeCode, IsUnSell) values ('B1','阿莫西林','01',0);
                   insert into Consumption (ID, PayDate, Worker) values ('P001','2024-03-05 00:00:00','张三');
                   insert into Retail (ConsumptionID, BarCode, InPrice, OutPrice, Count, RetailDate) values
                   ('P001','B1',2.0,3.0,-3,'2024-03-05 00:00:00'), ('X001','B1',2.0,3.0,2,'2024-03-05 00:00:00'),
                   ('P002','B1',2.0,3.0,-1,'2024-04-05 00:00:00')");

            ReportTemplate.CheckMdcStorageReport(GBMMS_PaperSize.A4, Day.AddDays(-4), Day, null);

            AssertShown("药品盘点明细报表", "CheckMdcStorageReport.rpt");
            // The range dates are expected as text in the yyyy年MM月dd日 layout.
            Assert.Equal("2024年03月01日", Param("@StartDate"));
            Assert.Equal("2024年03月05日", Param("@EndDate"));
            DataRow row = Rows.Rows.Cast<DataRow>().Single();
            Assert.Equal(3.0, Convert.ToDouble(row["CheckCount"]));
            Assert.Equal(6.0, Convert.ToDouble(row["CheckInPrice"]));
            Assert.Equal("张三", row["Worker"]);
        }

        [Fact]
        public void CheckMdcChsStorageReport_ShowsStockCheckRowsOfTheRange()
        {
            // P001's −20 gives CheckCount 20 and CheckOutPrice 1.0 × 20 = 20. Count 80 is Z1's
            // batch stock, and Z001 is expected to be left out.
            Exec(@"insert into MdcChsRoom (ID, Name, TypeCode, IsUnSell) values ('Z1','黄芪','01',0);
                   insert into MdcChsBatch (ID, InStorageDate, Count) values ('Z1','2024-01-01 00:00:00',80);
                   insert into Consumption (ID, PayDate, Worker) values ('P001','2024-03-05 00:00:00','张三');
                   insert into RetailChs (ConsumptionID, ChsMdcID, InPrice, OutPrice, Count, RetailDate) values
                   ('P001','Z1',0.5,1.0,-20,'2024-03-05 00:00:00'), ('Z001','Z1',0.5,1.0,10,'2024-03-05 00:00:00')");

            ReportTemplate.CheckMdcChsStorageReport(GBMMS_PaperSize.A4, Day, Day, null);

            AssertShown("中药盘点明细报表", "CheckMdcChsStorageReport.rpt");
            DataRow row = Rows.Rows.Cast<DataRow>().Single();
            Assert.Equal(20.0, Convert.ToDouble(row["CheckCount"]));
            Assert.Equal(20.0, Convert.ToDouble(row["CheckOutPrice"]));
            Assert.Equal(80.0, Convert.ToDouble(row["Count"]));
        }

        [Theory]
        [InlineData("CheckMdcStorageReport", "药品盘点计划报表", "CheckMdcStoragePlanReport.rpt", false)]
        [InlineData("CheckMdcChsStorageReport", "中药盘点计划报表", "CheckMdcChsStoragePlanReport.rpt", false)]
        [InlineData("MdcMaintenanceReport", "药品陈列养护计划表", "MdcMaintenancePlanReport.rpt", true)]
        [InlineData("MdcChsMaintenanceReport", "中药养护计划表", "MdcChsMaintenancePlanReport.rpt", true)]
        public void PlanReports_ShowTheGivenTable(string report, string title, string file, bool addsMaintenanceColumns)
        {
            DataTable plan = new DataTable();
            plan.Columns.Add("Name");
            plan.Rows.Add("阿莫西林");

            // Passes the paper size, two dates and the caller's table in that order.
            typeof(ReportTemplate).GetMethod(report).Invoke(null, new object[] { GBMMS_PaperSize.A4, Day, Day, plan });

            AssertShown(title, file);
            Assert.Equal(title, Param("ReportTitle"));
            // The caller's table is used directly as the data source and is not copied.
            Assert.Same(plan, Rows);
            // The maintenance plan reports are expected to add five columns to the caller's table,
            // going from 1 to 6, while the stock-check plans leave it as it is.
            Assert.Equal(addsMaintenanceColumns ? 6 : 1, plan.Columns.Count);
        }

        [Fact]
        public void OutMdcStorageReport_ById_LooksUpShopAndOutType()
        {
            // With only an ID given, the connected shop is looked up through OutContactShop
            // (CK07001 → W1 → 城东诊所), and the out-type name is expected from the C/CK BaseInfo
            // entry. Pay is 12.0 × 2 = 24. The 1753-01-01 effective date comes out empty, while
            // the real production date does not.
            Exec(@"insert into OutContactShop values ('CK07001','W1');
                   insert into Retail (ConsumptionID, BarCode, InStorageDate, OutPrice, Count) values ('CK07001','B1','2024-01-01 00:00:00',12.0,2);
                   insert into InStorageHistory (BarCode, InStorageDate, Name, TypeCode, Price, EffectiveDate, ProductionDate) values
                   ('B1','2024-01-01 00:00:00','阿莫西林','01',8.0,'1753-01-01 00:00:00','2023-06-01 00:00:00')");

            ReportTemplate.OutMdcStorageReport(GBMMS_PaperSize.A4, "CK07001");

            AssertShown("药品出库报表", "OutMdcStorageReport.rpt");
            Assert.Equal("CK07001", Param("ID"));
            Assert.Equal("报损出库", Param("OutType"));
            Assert.Equal("城东诊所", Param("ConnectShop"));
            DataRow row = Rows.Rows.Cast<DataRow>().Single();
            Assert.Equal(24.0, Convert.ToDouble(row["Pay"]));
            Assert.Equal("", row["EffectiveDate"]);
            Assert.NotEqual("", row["ProductionDate"]);
        }

        [Fact]
        public void OutMdcChsStorageReport_ById_WithNoShopOrOutType_GivesEmptyTexts()
        {
            // With no OutContactShop row for CK99001, both text parameters are expected to be
            // empty strings. Area code '01' still resolves to 甘肃, and Pay is 1.5 × 10 = 15.
            Exec(@"insert into RetailChs (ConsumptionID, ChsMdcID, InStorageDate, OutPrice, Count) values ('CK99001','Z1','2024-01-01 00:00:00',1.5,10);
                   insert into InChsStorageHistory (ChsMdcID, InStorageDate, Name, ProductionAreaCode) values ('Z1','2024-01-01 00:00:00','黄芪','01')");

            ReportTemplate.OutMdcChsStorageReport(GBMMS_PaperSize.A4, "CK99001");

            AssertShown("中药出库报表", "OutMdcChsStorageReport.rpt");
            Assert.Equal("", Param("OutType"));
            Assert.Equal("", Param("ConnectShop"));
            DataRow row = Rows.Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "Z1", "甘肃" }, new[] { row["ID"], row["ProductionArea"] });
            Assert.Equal(15.0, Convert.ToDouble(row["Pay"]));
        }

        [Fact]
        public void OutMdcStorageReport_WithTexts_ShowsOutRowsWithTheOldestBatch()
        {
            // N1 is inserted second but has the older January date, and it is the batch expected
            // on the row; Pay is 12.0 × 2 = 24.
            Exec(@"insert into MdcRoom (BarCode, Name, TypeCode) values ('B1','阿莫西林','01');
                   insert into MdcBatch (BarCode, InStorageDate, InPrice, BatchNumber) values ('B1','2024-02-01 00:00:00',3.0,'N2'), ('B1','2024-01-01 00:00:00',2.5,'N1');
                   insert into OutMdcStorage values ('B1',12.0,2)");

            // The out type and shop name are passed as text here and used as given.
            ReportTemplate.OutMdcStorageReport(GBMMS_PaperSize.A4, "CK07001", "报损出库", "城东诊所");

            AssertShown("药品出库报表", "OutMdcStorageReport.rpt");
            Assert.Equal("城东诊所", Param("ConnectShop"));
            DataRow row = Rows.Rows.Cast<DataRow>().Single();
            Assert.Equal("N1", row["BatchNumber"]);
            Assert.Equal(24.0, Convert.ToDouble(row["Pay"]));
        }

        [Fact]
        public void OutMdcChsStorageReport_WithTexts_ShowsOutRowsWithTheOldestBatch()
        {
            // The January batch's InPrice of 0.5 is expected even though it was inserted after the
            // February one; Pay is 1.5 × 10 = 15.
            Exec(@"insert into MdcChsRoom (ID, Name, TypeCode) values ('Z1','黄芪','01');
                   insert into MdcChsBatch (ID, InStorageDate, InPrice) values ('Z1','2024-02-01 00:00:00',0.6), ('Z1','2024-01-01 00:00:00',0.5);
                   insert into OutMdcChsStorage values ('Z1',1.5,10)");

            ReportTemplate.OutMdcChsStorageReport(GBMMS_PaperSize.A4, "CK07001", "报损出库", "");

            AssertShown("中药出库报表", "OutMdcChsStorageReport.rpt");
            Assert.Equal("报损出库", Param("OutType"));
            DataRow row = Rows.Rows.Cast<DataRow>().Single();
            Assert.Equal(0.5, Convert.ToDouble(row["InPrice"]), 5);
            Assert.Equal(15.0, Convert.ToDouble(row["Pay"]));
        }

        [Fact]
        public void InOutStorageReport_GivesOneRowPerBatchWithSales()
        {
            // B1 has two history batches and so gets two rows, while B2 is left out. For the
            // January batch, SellCount 3 is X1's 2 plus CX2's 1, with P3's −1 not counted. InCount
            // 10 comes from the history row, and CurInSum 24 is the current batch count 8 × out
            // price 3.0.
            Exec(@"insert into InStorageHistory (BarCode, InStorageDate, Name, Price, Count, EffectiveDate) values
                   ('B1','2024-01-01 00:00:00','阿莫西林',2.0,10,'2025-01-01 00:00:00'), ('B1','2024-02-01 00:00:00','阿莫西林',2.2,5,'2025-02-01 00:00:00'),
                   ('B2','2024-01-01 00:00:00','其他',1.0,1,'2025-01-01 00:00:00');
                   insert into Retail (ConsumptionID, BarCode, InStorageDate, OutPrice, Count) values
                   ('X1','B1','2024-01-01 00:00:00',3.0,2), ('CX2','B1','2024-01-01 00:00:00',3.0,1), ('P3','B1','2024-01-01 00:00:00',3.0,-1);
                   insert into MdcBatch (BarCode, InStorageDate, OutPrice, Count) values ('B1','2024-01-01 00:00:00',3.0,8)");

            ReportTemplate.InOutStorageReport(GBMMS_PaperSize.A4, "B1");

            AssertShown("零售经营企业购销存登记卡", "InOutStorageReport.rpt");
            Assert.Equal(2, Rows.Rows.Count);
            DataRow first = Rows.Select("InPrice = 2.0").Single();
            Assert.Equal(3.0, Convert.ToDouble(first["SellCount"]));
            Assert.Equal(10.0, Convert.ToDouble(first["InCount"]));
            Assert.Equal(24.0, Convert.ToDouble(first["CurInSum"]));
            Assert.Equal("2024", first["YearStr"]);
        }

        [Fact]
        public void WorkOverReport_FillsAndClearsTheScratchTable()
        {
            // The leftover scratch row must not reach the report, and the table must be empty
            // afterwards. Only w1's consumptions X1 and Z1 count, while X2 belongs to w2. The
            // western RealPay is 10.0 × 2 × 95 / 100 = 19, and the pay way '01' resolves to 现金.
            Exec(@"insert into WorkOverReport (MdcType, Name) values ('药品','上次的行');
                   insert into Consumption (ID, PayDate, Worker) values ('X1','2024-03-05 00:00:00','w1'), ('Z1','2024-03-05 00:00:00','w1'), ('X2','2024-03-05 00:00:00','w2');
                   insert into ConsumptionPay values ('X1','01');
                   insert into Retail (ConsumptionID, BarCode, InStorageDate, OutPrice, Discount, Count, RetailDate) values
                   ('X1','B1','2024-01-01 00:00:00',10.0,95,2,'2024-03-05 00:00:00'), ('X2','B1','2024-01-01 00:00:00',10.0,100,1,'2024-03-05 00:00:00');
                   insert into InStorageHistory (BarCode, InStorageDate, Name, UnitCode) values ('B1','2024-01-01 00:00:00','阿莫西林','01');
                   insert into RetailChs (ConsumptionID, ChsMdcID, InStorageDate, OutPrice, Discount, Count, Amount, RetailDate) values
                   ('Z1','Z1','2024-01-01 00:00:00',1.0,100,20,3,'2024-03-05 00:00:00');
                   insert into InChsStorageHistory (ChsMdcID, InStorageDate, Name, ProductionAreaCode) values ('Z1','2024-01-01 00:00:00','黄芪','01')");

            ReportTemplate.WorkOverReport(GBMMS_PaperSize.A4, Day, "w1");

            AssertShown("交班销售明细报表", "WorkOverReport.rpt");
            Assert.Equal("w1", Param("Worker"));
            Assert.Equal("2024年03月05日", Param("WorkDate"));
            DataRow western = Rows.Select("MdcType = '药品'").Single();
            Assert.Equal(new object[] { "阿莫西林", "盒", "现金" }, new[] { western["Name"], western["Unit"], western["PayWayName"] });
            Assert.Equal(19.0, Convert.ToDouble(western["RealPay"]));
            Assert.Equal(1, Convert.ToInt32(western["Amount"]));
            DataRow chinese = Rows.Select("MdcType = '中药'").Single();
            Assert.Equal(new object[] { "黄芪", "甘肃" }, new[] { chinese["Name"], chinese["ProductionFactory"] });
            // The Chinese row's Amount is expected to be the 3 stored in RetailChs.Amount.
            Assert.Equal(3, Convert.ToInt32(chinese["Amount"]));
            Assert.Equal(0, SQLHelper.ExecuteDataTable("select * from WorkOverReport").Rows.Count);
        }

        [Fact]
        public void RegisterMdcBatchPrescribe_ShowsThePrescribedSalesOfTheBatch()
        {
            // Only the sale of the batch received on 2024-01-01 is expected, so C1 appears with
            // batch N1 and C2 from the February batch does not. The expected sex text for C1's
            // stored 1 is 女.
            Exec(@"insert into Retail (ConsumptionID, BarCode, InStorageDate, Count, RetailDate) values
                   ('C1','B1','2024-01-01 00:00:00',2,'2024-03-05 00:00:00'), ('C2','B1','2024-02-01 00:00:00',1,'2024-03-05 00:00:00');
                   insert into RegisterPrescribe values ('C1','李四',1), ('C2','赵六',0);
                   insert into InStorageHistory (BarCode, InStorageDate, Name, UnitCode, BatchNumber) values
                   ('B1','2024-01-01 00:00:00','阿莫西林','01','N1'), ('B1','2024-02-01 00:00:00','阿莫西林','01','N2')");

            ReportTemplate.RegisterMdcBatchPrescribe(GBMMS_PaperSize.A4, "B1", new DateTime(2024, 1, 1));

            AssertShown("处方药登记批次销售报表", "RegisterMdcBatchPrescribeReport.rpt");
            Assert.Equal("处方药登记批次销售报表", Param("ReportTitle"));
            DataRow row = Rows.Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "阿莫西林", "N1", "李四", "女", "盒" }, new[] { row["MdcName"], row["BatchNumber"], row["Name"], row["Sex"], row["Unit"] });
        }

        [Fact]
        public void MemberFillCashReport_ShowsTheUsersTopUpsOfTheDay()
        {
            // Sets the static logged-in user that the report reads for its worker parameter and
            // row filter.
            UserLogin.UserID = "0001";
            UserLogin.UserName = "张三";
            // Of the three top-ups on 5 March, only the rows with C0001 and H0001, which end in
            // the user ID 0001, are expected (100 and 50). C0002's 70 is excluded, and the 6 March
            // row falls outside the day. Card state 1 is expected as 挂失 and the 1753-01-01
            // birthday as an empty string.
            Exec(@"insert into MemberCard (ID, IdentityCard, Name, Sex, Birthday, CardState) values ('M1','110','王五',0,'1753-01-01 00:00:00',1);
                   insert into MemberFillCash values ('110',100,'2024-03-05 10:00:00','C0001'), ('110',50,'2024-03-05 11:00:00','H0001'),
                   ('110',70,'2024-03-05 12:00:00','C0002'), ('110',30,'2024-03-06 10:00:00','C0001')");

            ReportTemplate.MemberFillCashReport(GBMMS_PaperSize.A4, Day);

            AssertShown("会员充值还款记录报表", "MemberFillCashReport.rpt");
            Assert.Equal("张三", Param("worker"));
            Assert.Equal(new[] { 50.0, 100.0 }, Rows.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["FillCash"])).OrderBy(c => c));
            DataRow row = Rows.Rows[0];
            Assert.Equal(new object[] { "女", "挂失", "" }, new[] { row["Sex"], row["Card_State"], row["Birthday"] });
        }

        [Fact]
        public void MdcMaintenanceReport_ShowsRecordsOfTheRange()
        {
            // The April record falls outside the range. Type comes from the BaseInfo name for
            // '01', and Count is 0 because B1 has no MdcBatch rows.
            Exec(@"insert into MdcRoom (BarCode, Name, TypeCode, IsUnSell) values ('B1','阿莫西林','01',0);
                   insert into MdcMaintenance (ID, BarCode, MaintenancePerson, MaintenanceDate, BatchNumber) values
                   ('1','B1','张三','2024-03-05 00:00:00','N1'), ('2','B1','李四','2024-04-05 00:00:00','N1')");

            ReportTemplate.MdcMaintenanceReport(GBMMS_PaperSize.A4, Day, Day, null);

            AssertShown("药品养护记录表", "MdcMaintenanceReport.rpt");
            Assert.Equal("2024年03月05日", Param("@EndDate"));
            DataRow row = Rows.Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "张三", "抗生素" }, new[] { row["MaintenancePerson"], row["Type"] });
            Assert.Equal(0.0, Convert.ToDouble(row["Count"]));
        }

        [Fact]
        public void MdcChsMaintenanceReport_ShowsRecordsOfTheRange()
        {
            // Count is expected to be 30 + 20 = 50 across Z1's batches, and InPrice 0.6 comes from
            // the later February batch. The February maintenance record falls outside the range.
            Exec(@"insert into MdcChsRoom (ID, Name, TypeCode, IsUnSell) values ('Z1','黄芪','01',0);
                   insert into MdcChsBatch (ID, InStorageDate, InPrice, Count) values ('Z1','2024-01-01 00:00:00',0.5,30), ('Z1','2024-02-01 00:00:00',0.6,20);
                   insert into MdcChsMaintenance (ID, ChsMdcID, MaintenancePerson, MaintenanceDate) values
                   ('1','Z1','张三','2024-03-05 00:00:00'), ('2','Z1','李四','2024-02-05 00:00:00')");

            ReportTemplate.MdcChsMaintenanceReport(GBMMS_PaperSize.A4, Day, Day, null);

            AssertShown("中药养护记录表", "MdcChsMaintenanceReport.rpt");
            DataRow row = Rows.Rows.Cast<DataRow>().Single();
            Assert.Equal("张三", row["MaintenancePerson"]);
            Assert.Equal(0.6, Convert.ToDouble(row["InPrice"]), 5);
            Assert.Equal(50.0, Convert.ToDouble(row["Count"]));
        }

        [Fact]
        public void MemberConsumptionReport_FillsAndClearsTheScratchTable()
        {
            // Only card M1's consumptions X1 and Z1 count; the leftover scratch row must be
            // cleared and the table left empty. The western RealPay is 5.0 × 3 × 80 / 100 = 12.
            // The Chinese sale on 4 March falls inside 4–5 March, and its unit '01' resolves to
            // the Z entry 克.
            Exec(@"insert into MemberConsumptionReport (MdcType, Name) values ('药品','上次的行');
                   insert into MemberConsumption values ('X1','M1','110'), ('Z1','M1','110'), ('X2','M2','120');
                   insert into ConsumptionPay values ('X1','01');
                   insert into MdcRoom (BarCode, Name, ProductionFactoryCode) values ('B1','阿莫西林','01');
                   insert into MdcChsRoom (ID, Name, ProductionAreaCode) values ('Z1','黄芪','01');
                   insert into Retail (ConsumptionID, BarCode, UnitCode, OutPrice, Discount, Count, RetailDate) values
                   ('X1','B1','01',5.0,80,3,'2024-03-05 00:00:00'), ('X2','B1','01',5.0,100,1,'2024-03-05 00:00:00');
                   insert into RetailChs (ConsumptionID, ChsMdcID, UnitCode, OutPrice, Discount, Count, RetailDate) values
                   ('Z1','Z1','01',1.0,100,20,'2024-03-04 00:00:00')");

            ReportTemplate.MemberConsumptionReport(GBMMS_PaperSize.A4, Day.AddDays(-1), Day, "王五", "110", "M1");

            AssertShown("会员消费明细报表", "MemberConsumptionReport.rpt");
            Assert.Equal("会员消费明细报表", Param("Title"));
            Assert.Equal(new object[] { "2024年03月04日", "2024年03月05日", "王五", "M1" }, new[] { Param("start"), Param("end"), Param("name"), Param("CardID") });
            DataRow western = Rows.Select("MdcType = '药品'").Single();
            Assert.Equal(new object[] { "阿莫西林", "华北制药", "盒", "现金" }, new[] { western["Name"], western["ProductionFactoryName"], western["Unit"], western["PayWayName"] });
            Assert.Equal(12.0, Convert.ToDouble(western["RealPay"]));
            DataRow chinese = Rows.Select("MdcType = '中药'").Single();
            Assert.Equal(new object[] { "黄芪", "甘肃", "克" }, new[] { chinese["Name"], chinese["ProductionFactoryName"], chinese["Unit"] });
            Assert.Equal(0, SQLHelper.ExecuteDataTable("select * from MemberConsumptionReport").Rows.Count);
        }

        [Theory]
        [InlineData("MdcPriceTagReport", "样式二", "MdcPriceTagReport_1.rpt")]
        [InlineData("MdcPriceTagReport", "样式三", "MdcPriceTagReport_2.rpt")]
        [InlineData("MdcPriceTagReport", "样式四", "MdcPriceTagReport_3.rpt")]
        [InlineData("MdcPriceTagReport", "样式五", "MdcPriceTagReport.rpt")]
        [InlineData("MdcChsPriceTagReport", "样式二", "MdcChsPriceTagReport_1.rpt")]
        [InlineData("MdcChsPriceTagReport", "样式三", "MdcChsPriceTagReport_2.rpt")]
        [InlineData("MdcChsPriceTagReport", "样式四", "MdcChsPriceTagReport_3.rpt")]
        [InlineData("MdcChsPriceTagReport", "样式五", "MdcChsPriceTagReport.rpt")]
        public void PriceTagReports_ShowTheGivenTableInTheStylesLayout(string report, string style, string file)
        {
            DataTable tags = new DataTable();
            tags.Columns.Add("Name");
            tags.Rows.Add("阿莫西林");

            // The style text selects the layout file under the PriceTag folder: 样式二 to 样式四 pick
            // the _1 to _3 files, and 样式五 picks the file without a suffix.
            typeof(ReportTemplate).GetMethod(report).Invoke(null, new object[] { GBMMS_PaperSize.A4, "标价签", style, tags });

            AssertShown("标价签", "PriceTag\\" + file);
            Assert.Equal("标价签", Param("ReportTitle"));
            Assert.Same(tags, Rows);
        }

        [Fact]
        public void ConnectReports_PointsEveryTableAtTheDatabase()
        {
            ReportDocument document = new ReportDocument();

            // Works on a new, empty ReportDocument, so only the connection settings written by
            // ConnectReports are checked.
            ReportTemplate.ConnectReports(document);

            ConnectionInfo info = document.Database.Tables.Single().LogOnInfo.ConnectionInfo;
            Assert.Equal(Common.SettingsXml.DataPath, info.DatabaseName);
            Assert.Equal("Admin", info.UserID);
        }

        [Fact]
        public void FailingQuery_ClosesTheDocumentReports100AndRethrows()
        {
            // Dropping the table makes the plan query fail inside InterPlanReport.
            Exec("drop table InterPlan");
            int windows = Application.OpenForms.Count;

            // The exception must reach the caller; after it, progress must still end at 100, the
            // document must be unloaded and no extra window may remain open.
            Assert.ThrowsAny<Exception>(() => ReportTemplate.InterPlanReport(GBMMS_PaperSize.A4));

            Assert.Equal(100, progress.Last());
            Assert.False(Doc.IsLoaded);
            Assert.Equal(windows, Application.OpenForms.Count);
        }
    }
}
