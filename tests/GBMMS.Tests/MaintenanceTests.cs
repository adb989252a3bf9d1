/*
 * Tests MaintenanceFCD and MdcChsPriceTagDAL against a seeded database. Seed stores a ChsCodeLike
 * setting and three western and three Chinese medicine rooms, each with one batch. Each test then
 * inserts a maintenance or price-tag record and checks three things: the queries that should find
 * it, the pending lists that should leave it out, and its update or delete. The date constants are
 * shared, so a record dated Day falls inside Start..End but outside the same range shifted one
 * month later.
 */
extern alias sysdata;
using System;
using sysdata::System.Data;
using System.Linq;
using CalmeVik.GBMMS.DAL;
using CalmeVik.GBMMS.DBUtility;
using CalmeVik.GBMMS.Facade;
using CalmeVik.GBMMS.Model;
using Xunit;

namespace CalmeVik.GBMMS.Tests
{
    public class MaintenanceTests
    {
        /// <summary>
        /// Start..End spans March 2024, the period every range query below uses; adding one month
        /// moves it to April, where no record lies.
        /// </summary>
        static readonly DateTime Start = new DateTime(2024, 3, 1), End = new DateTime(2024, 3, 31);
        /// <summary>
        /// In equals the InStorageDate Seed writes ('2024-02-01 09:30:00'), so records built with
        /// it match the seeded batches; Day (10 March) lies inside Start..End.
        /// </summary>
        static readonly DateTime Day = new DateTime(2024, 3, 10), In = new DateTime(2024, 2, 1, 9, 30, 0);

        /// <summary>
        /// Runs raw SQL text through SQLHelper; callers build the text by concatenation, so values
        /// must already be quoted.
        /// </summary>
        static void Exec(string sql)
        {
            SQLHelper.ExecuteNonQuery(CommandType.Text, sql);
        }

        /// <summary>
        /// Turns one column into strings in row order, so the array assertions also check the order
        /// in which a query returns rows.
        /// </summary>
        static string[] Col(DataTable table, string column)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }

        /// <summary>
        /// B1/Z1 and B2/Z2 in stock, B3/Z3 sold out; codes XAB12, YAB12, ZAB12
        /// </summary>
        static MaintenanceFCD Seed(bool chsCodeLike)
        {
            TestDb.Fresh();
            // The bool is concatenated into the SQL, so the stored value is its text form, "True"
            // or "False".
            Exec("insert into SysDisposition (Name, [Value]) values ('ChsCodeLike', '" + chsCodeLike + "')");
            foreach (string n in new[] { "1", "2", "3" })
            {
                // The digit picks a letter from "XYZ": for "1" the code is 'XAB12', for "3" it is
                // 'ZAB12'. Room 3 gets a batch count of 0 and the others 5, so B3/Z3 seed as sold
                // out.
                string code = "'" + "XYZ"[int.Parse(n) - 1] + "AB12'", count = n == "3" ? "0" : "5";
                Exec("insert into MdcRoom (BarCode, Name, ChsCode, TypeCode, IsUnSell) values ('B" + n + "', '阿莫西林', " + code + ", 'T" + n + "', 0)");
                Exec("insert into MdcBatch (BarCode, InStorageDate, Count, BatchNumber) values ('B" + n + "', '2024-02-01 09:30:00', " + count + ", 'P" + n + "')");
                Exec("insert into MdcChsRoom (ID, Name, ChsCode, TypeCode, IsUnSell) values ('Z" + n + "', '当归', " + code + ", 'T" + n + "', 0)");
                Exec("insert into MdcChsBatch (ID, InStorageDate, Count, OutPrice) values ('Z" + n + "', '2024-02-01 09:30:00', " + count + ", 3.5)");
            }
            return new MaintenanceFCD();
        }

        [Fact]
        public void MdcMaintenance_RecordFoundInItsPeriodByBarCodeCodeType_PendingExcludesIt_Update()
        {
            MaintenanceFCD fcd = Seed(false);
            MdcMaintenance rec = new MdcMaintenance { ID = fcd.GetNewMaintenanceID(), BarCode = "B1", InStorageDate = In, BatchNumber = "P1", MaintenancePerson = "张三", MaintenanceCount = 5, MaintenanceDate = Day, MaintenanceInfo = "正常" };
            Assert.Equal(1, fcd.Insert(rec));
            // Once a record uses the ID, the generator must hand out a different one.
            Assert.NotEqual(rec.ID, fcd.GetNewMaintenanceID());

            Assert.Equal(new[] { "B1" }, Col(fcd.GetMdcMaintenanceByBarCode("B1", Start, End), "BarCode"));
            // The record is dated Day in March, so the same query over April returns nothing.
            Assert.Empty(fcd.GetMdcMaintenanceByBarCode("B1", Start.AddMonths(1), End.AddMonths(1)).Rows);
            Assert.Single(fcd.GetMdcMaintenanceByChsCode("XAB12", Start, End).Rows);
            // With ChsCodeLike false the code must match exactly, so the suffix "AB12" finds
            // nothing; the next test sets it true and the same suffix matches.
            Assert.Empty(fcd.GetMdcMaintenanceByChsCode("AB12", Start, End).Rows);
            Assert.Single(fcd.GetMdcMaintenance("T1", Start, End).Rows);
            Assert.Empty(fcd.GetMdcMaintenance("T2", Start, End).Rows);

            // B1 now has a March record, and B3 is left out because its only batch has count 0, so
            // B2 is the only pending barcode.
            Assert.Equal(new[] { "B2" }, Col(fcd.GetUnMdcMaintenance(Start, End), "BarCode"));
            // In April, B1's March record no longer counts, so B1 is pending again alongside B2.
            Assert.Equal(new[] { "B1", "B2" }, Col(fcd.GetUnMdcMaintenance(Start.AddMonths(1), End.AddMonths(1)), "BarCode"));
            // This lookup takes no date range and returns B1's batch number P1 even though B1 was
            // maintained in March.
            Assert.Equal(new[] { "P1" }, Col(fcd.GetUnMdcMaintenanceByBarCode("B1"), "BatchNumber"));

            rec.MaintenancePerson = "李四";
            Assert.Equal(1, fcd.Update(rec));
            Assert.Equal(new[] { "李四" }, Col(fcd.GetMdcMaintenance(rec.ID), "MaintenancePerson"));
        }

        [Fact]
        public void ChsCodeLike_MatchesCodesEndingInTheValue()
        {
            MaintenanceFCD fcd = Seed(true);
            fcd.Insert(new MdcMaintenance { ID = fcd.GetNewMaintenanceID(), BarCode = "B1", InStorageDate = In, MaintenanceDate = Day });
            // All three seeded codes end in AB12, but only B1 has a maintenance record, so exactly
            // one row comes back.
            Assert.Single(fcd.GetMdcMaintenanceByChsCode("AB12", Start, End).Rows);
            // The suffix match covers B1, B2 and B3; B1 is maintained and B3 has no stock, which
            // leaves B2.
            Assert.Equal(new[] { "B2" }, Col(fcd.GetUnMdcMaintenanceByChsCode("AB12", Start, End), "BarCode"));
        }

        [Fact]
        public void MdcChsMaintenance_ByChsMdcIDAndType_PendingExcludesIt_OwnIDs()
        {
            MaintenanceFCD fcd = Seed(false);
            MdcChsMaintenance rec = new MdcChsMaintenance { ID = fcd.GetNewChsMaintenanceID(), ChsMdcID = "Z1", InStorageDate = In, MaintenancePerson = "张三", MaintenanceCount = 2.5f, MaintenanceDate = Day };
            Assert.Equal(1, fcd.Insert(rec));
            // On a fresh database both generators start at the same value, and inserting a
            // Chinese-medicine record does not consume the western one, so the two ID series are
            // separate.
            Assert.Equal(rec.ID, fcd.GetNewMaintenanceID());

            Assert.Single(fcd.GetMdcChsMaintenanceByBarCode("Z1", Start, End).Rows);
            Assert.Empty(fcd.GetMdcChsMaintenance(Start.AddMonths(1), End.AddMonths(1)).Rows);
            // Z1 is maintained and Z3's batch has count 0, so Z2 is the only pending ID.
            Assert.Equal(new[] { "Z2" }, Col(fcd.GetUnMdcChsMaintenance(Start, End), "ID"));
            // Type T1 contains only Z1, which has been maintained, so nothing is pending for it.
            Assert.Empty(fcd.GetUnMdcChsMaintenance("T1", Start, End).Rows);

            rec.MaintenanceInfo = "受潮";
            Assert.Equal(1, fcd.Update(rec));
            Assert.Equal(new[] { "受潮" }, Col(fcd.GetMdcChsMaintenance(rec.ID), "MaintenanceInfo"));
        }

        [Fact]
        public void MdcChsPriceTag_InsertUpdateReportDelete()
        {
            Seed(false);
            // Adds a second Z1 batch with a different out price, so the report below has to take
            // its price from the tag and not from the batches.
            Exec("insert into MdcChsBatch (ID, InStorageDate, Count, OutPrice) values ('Z1', '2024-03-01 08:00:00', 5, 4)");
            MdcChsPriceTagDAL dal = new MdcChsPriceTagDAL();
            MdcChsPriceTag tag = new MdcChsPriceTag { ID = "Z1", Name = "当归", OutPrice = 3.5f, InStorageDate = In };
            Assert.Equal(1, dal.Insert(tag));
            Assert.Equal(1, dal.Insert(new MdcChsPriceTag { ID = "Z2", InStorageDate = In }));

            DataTable report = dal.GetMdcChsPriceTagReport("Z1");
            // Only one row comes back for Z1 despite its two batches, and the column named 售价
            // shows the tag's 3.5 rather than the new batch's 4.
            Assert.Equal(new[] { "3.5" }, Col(report, "售价"));
            // With no ID the report covers both inserted tags.
            Assert.Equal(2, dal.GetMdcChsPriceTagReport().Rows.Count);

            tag.OutPrice = 4.5f;
            Assert.Equal(1, dal.Update(tag));
            Assert.Equal(new[] { "4.5" }, Col(dal.GetMdcPriceTag("Z1"), "OutPrice"));
            Assert.Equal(1, dal.Delete("Z1"));
            // After Z1 is deleted, the unfiltered query lists only Z2.
            Assert.Equal(new[] { "Z2" }, Col(dal.GetMdcPriceTag(), "ID"));
            // Delete with no argument removes every remaining tag; only Z2 is left, so it reports
            // one row.
            Assert.Equal(1, dal.Delete());
        }
    }
}
