/*
 * Checks three reports whose test names tie their SQL to IIF, CDATE, TOP 1, text joined with + and
 * an unnamed derived table. Each test calls TestDb.Fresh, seeds rows through SQLHelper, attaches
 * an empty Completed handler and runs the report, which opens a window. The result is read while
 * that window is open, and only then are all open forms closed.
 */
extern alias sysdata;
using System;
using sysdata::System.Data;
using System.Linq;
using System.Windows.Forms;
using CalmeVik.GBMMS.DBUtility;
using CalmeVik.GBMMS.StatisticalReport;
using CalmeVik.GBMMS.Windows.Report;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Xunit;

namespace CalmeVik.GBMMS.Tests
{
    /// <summary>
    /// The program's Access SQL run through SQLHelper, by the reports that hold it.
    /// </summary>
    public class SQLHelperTests
    {
        private static void Seed(params string[] sql)
        {
            foreach (string s in sql)
                SQLHelper.ExecuteNonQuery(CommandType.Text, s);
        }

        /// <summary>
        /// Reads the DataTable behind the static ReportTemplate viewer before any window closes,
        /// then closes every open form. The forms are copied with ToList first because closing one
        /// removes it from Application.OpenForms, and that would break an enumeration over the live
        /// collection.
        /// </summary>
        private static DataTable ShownByReportTemplate()
        {
            DataTable table = ((ReportDocument)ReportTemplate.CurReportViewer.ReportSource).DataSource;
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
            return table;
        }

        [Fact]
        public void CheckMdcStorageReport_IifCdateAndTop1_GiveTheNewestBatchOfEachCheckRowInTheRange()
        {
            TestDb.Fresh();
            Seed("insert into BaseInfo values ('X','GY','01','甲供应'), ('X','GY','02','乙供应')",
                "insert into MdcRoom (BarCode, Name, TypeCode, IsUnSell) values ('B1','阿莫西林','01',0), ('B2','布洛芬','01',0), ('B9*','拆零','01',0)",
                "insert into MdcBatch (BarCode, InStorageDate, InPrice, Count, EffectiveDate, SupplyFactoryCode) values " +
                "('B1','2024-02-10 00:00:00',3.0,4,'2025-01-01 00:00:00','02'), ('B1','2024-03-01 00:00:00',2.5,3,'1753-01-01 00:00:00','01'), " +
                "('B2','2024-03-01 00:00:00',1.0,5,'2026-06-01 00:00:00','02')",
                "insert into Consumption (ID, PayDate, Worker) values ('P001','2024-03-12 00:00:00','admin')",
                "insert into Retail (ConsumptionID, BarCode, InPrice, OutPrice, Count, RetailDate) values " +
                "('P001','B1',3.0,6.0,-1,'2024-03-12 00:00:00'), ('P001','B2',1.0,2.0,2,'2024-03-12 00:00:00'), ('P001','B9*',1.0,2.0,-1,'2024-03-12 00:00:00'), " +
                "('P002','B1',3.0,6.0,-2,'2024-04-01 00:00:00'), ('X001','B1',3.0,6.0,1,'2024-03-12 00:00:00')");
            // ReportTemplate.Completed is static, so this empty handler stays attached after the
            // test. It gives the event a subscriber, and the progress it passes is not checked.
            ReportTemplate.Completed += delegate { };

            ReportTemplate.CheckMdcStorageReport(GBMMS_PaperSize.A4, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31), null);

            DataTable table = ShownByReportTemplate();
            // B9* also has a P001 line in March but is expected to be left out. The P002 line of
            // 2024-04-01 falls after the range.
            Assert.Equal(new[] { "B1", "B2" }, table.Rows.Cast<DataRow>().Select(r => (string)r["BarCode"]));
            DataRow b1 = table.Rows[0], b2 = table.Rows[1];
            // B1 has two batches, so the supplier comes from the newer 2024-03-01 batch (code 01)
            // and not from the 2024-02-10 batch (code 02).
            Assert.Equal("甲供应", b1["SupplyFactory"]);
            // That newest batch carries 1753-01-01, which the report is expected to show as no
            // date text at all.
            Assert.Equal("", b1["EffectiveDate"]);
            // Count sums both B1 batches, 4 + 3 = 7. The 7L literal means the value must come back
            // boxed as a long, since Assert.Equal compares the boxed objects.
            Assert.Equal(7L, b1["Count"]);
            Assert.Equal(1L, b1["CheckCount"]);
            Assert.Equal("admin", b1["Worker"]);
            Assert.Equal(new DateTime(2026, 6, 1).ToString("d"), b2["EffectiveDate"]);
            // B2's line has count 2 at in-price 1.0 and gives -2.0, just as B1's count of -1 gives
            // CheckCount 1.
            Assert.Equal(-2.0, Convert.ToDouble(b2["CheckInPrice"]));
        }

        [Fact]
        public void OutMdcStorageReport_JoinsTextWithPlus_FindsTheOutTypeOfTheSlip()
        {
            TestDb.Fresh();
            // The two CK codes differ only in leading zeros, so slip CK07001 must resolve to the
            // 000007 entry and not to the 7 one.
            Seed("insert into BaseInfo values ('C','CK','000007','报损'), ('C','CK','7','错')");
            ReportTemplate.Completed += delegate { };

            ReportTemplate.OutMdcStorageReport(GBMMS_PaperSize.A4, "CK07001");

            ParameterFields fields = ReportTemplate.CurReportViewer.ParameterFieldInfo;
            ShownByReportTemplate();
            Assert.Equal("报损", ((ParameterDiscreteValue)fields["OutType"].CurrentValues[0]).Value);
        }

        [Fact]
        public void MdcPurchaseSellDetailSumReport_SumsTheUnnamedDerivedTablePerSupplierOfTheBatch()
        {
            TestDb.Fresh();
            Seed("insert into BaseInfo values ('X','GY','01','甲供应'), ('X','GY','02','乙供应')",
                "insert into MdcRoom (BarCode, Name, IsUnSell) values ('B1','阿莫西林',0)",
                "insert into InStorageHistory (BarCode, InStorageDate, SupplyFactoryCode) values ('B1','2024-03-01 00:00:00','01'), ('B1','2024-02-10 00:00:00','02')",
                "insert into Retail (ConsumptionID, BarCode, InStorageDate, InPrice, OutPrice, Discount, Count, RetailDate) values " +
                "('X001','B1','2024-03-01 00:00:00',2.5,5.0,80,2,'2024-03-10 00:00:00'), ('X002','B1','2024-03-01 00:00:00',2.5,5.0,100,1,'2024-03-10 00:00:00'), " +
                "('X003','B1','2024-02-10 00:00:00',3.0,6.0,100,1,'2024-03-10 00:00:00'), ('P001','B1','2024-03-01 00:00:00',2.5,5.0,100,-1,'2024-03-10 00:00:00')");
            // The report is built directly, and its start and end pickers are found by name in
            // ParametControl and set before Show runs the query.
            MdcPurchaseSellDetailSumReport report = new MdcPurchaseSellDetailSumReport();
            report.Completed += delegate { };
            ((DateTimePicker)report.ParametControl.Controls["dtpStart"]).Value = new DateTime(2024, 3, 1);
            ((DateTimePicker)report.ParametControl.Controls["dtpEnd"]).Value = new DateTime(2024, 3, 31);

            report.Show();

            DataTable table = report.CurReportDocument.DataSource;
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
            // Lines group by the supplier of the batch they came from: 甲供应 owns the 2024-03-01
            // batch and 乙供应 owns the 2024-02-10 batch.
            DataRow first = table.Select("SupplyFactory='甲供应'").Single(), second = table.Select("SupplyFactory='乙供应'").Single();
            Assert.Equal(2, table.Rows.Count);
            // The P001 line with count -1 is not summed, so SumCount is 2 + 1 = 3. Cost is 2.5 × 3
            // = 7.5, and RealPay is 5.0 × 2 × 0.8 + 5.0 × 1 = 13.
            Assert.Equal(3L, first["SumCount"]);
            Assert.Equal(7.5, Convert.ToDouble(first["Cost"]));
            Assert.Equal(13.0, Convert.ToDouble(first["RealPay"]));
            Assert.Equal(1L, second["SumCount"]);
            Assert.Equal(6.0, Convert.ToDouble(second["RealPay"]));
        }
    }
}
