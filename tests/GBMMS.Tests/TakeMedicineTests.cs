/*
 * Exercises the take-medicine form over data the constructor seeds into a fresh database. xUnit
 * builds one instance per test, so each test starts from these rows with RoleID at 0. The form's
 * private controls and handlers are reached by reflection: Ctl reads a field by name, and Enter
 * fills the ID box and calls its KeyDown handler. Scalar then reads the State columns written by a
 * take.
 */
extern alias sysdata;
using System;
using sysdata::System.Data;
using System.Reflection;
using System.Windows.Forms;
using CalmeVik.GBMMS.DBUtility;
using CalmeVik.GBMMS.Facade;
using CalmeVik.GBMMS.Windows.TakeMedicine;
using Xunit;

namespace CalmeVik.GBMMS.Tests
{
    /// <summary>
    /// 取药: the real TakeMedicineFrm over a seeded database. Patient P001 was settled today by fee
    /// M20240001 for a western prescription (one line in stock, one sold out) and a Chinese one;
    /// patient P002 by fee M20240002 for a western consumption slip only.
    /// </summary>
    public class TakeMedicineTests : IDisposable
    {
        private TakeMedicineFrm form;

        public TakeMedicineTests()
        {
            TestDb.Fresh();
            // RoleID is static, and Dispose sets it back to 0 so a role set in one test does not
            // reach the next.
            UserLogin.RoleID = 0;
            Exec("insert into BaseInfo values ('X','DW','01','盒')");
            Exec("insert into PatientInfo (ID, Name, ChsCode, Sex, Age, AgeUnit) values ('P001','张三','ZS',1,30,'岁'), ('P002','李四','LS',0,8,'岁')");
            // Both fees carry the current time, so both fall on today's date.
            Exec(string.Format("insert into PatientFees values ('M20240001','P001','{0:yyyy-MM-dd HH:mm:ss}'), ('M20240002','P002','{0:yyyy-MM-dd HH:mm:ss}')", DateTime.Now));
            Exec("insert into RetailFees (PatientFeesID, ItemID) values ('M20240001','XR2024000001'), ('M20240001','ZR2024000001'), ('M20240002','X20240000009')");
            Exec("insert into PrescriptionInfo (ID, PatientID, ClinicalDiagnosis, SubjectType, PrescribingDoctor, AllocateDruggist, ReviewDruggist, Recipes) values " +
                 "('XR2024000001','P001','感冒','内科','李医生','王药师','赵药师',1), ('ZR2024000001','P001','咳嗽','中医科','周医生','王药师','赵药师',3)");
            Exec("insert into MdcRoom (BarCode, Name, Standards, UnitCode) values ('6901','阿莫西林','0.25g*24','01'), ('6902','布洛芬','0.2g*20','01')");
            // 6902's batch holds 0, which makes it the sold-out line.
            Exec("insert into MdcBatch (BarCode, InStorageDate, InPrice, OutPrice, Count) values ('6901','2024-01-01',8,12.5,10), ('6902','2024-01-01',3,5,0)");
            Exec("insert into Retail (ConsumptionID, BarCode, UnitCode, Count) values ('XR2024000001','6901','01',2), ('XR2024000001','6902','01',1), ('X20240000009','6901','01',1)");
            Exec("insert into MdcChsRoom (ID, Name) values ('Z001','当归')");
            Exec("insert into MdcChsBatch (ID, InStorageDate, OutPrice, Count) values ('Z001','2024-01-01',0.3,500)");
            Exec("insert into RetailChs (ConsumptionID, ChsMdcID, Count, Amount) values ('ZR2024000001','Z001',10,3)");
        }

        public void Dispose()
        {
            if (form != null) form.Dispose();
            UserLogin.RoleID = 0;
        }

        private static void Exec(string sql)
        {
            SQLHelper.ExecuteNonQuery(CommandType.Text, sql);
        }

        private static object Scalar(string sql)
        {
            // Returns the first cell of the first row. An empty result throws at Rows[0].
            return SQLHelper.ExecuteDataTable(sql).Rows[0][0];
        }

        private T Ctl<T>(string field)
        {
            // If the field name is wrong, GetField returns null and the call throws
            // NullReferenceException.
            return (T)typeof(TakeMedicineFrm).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private void Show()
        {
            form = new TakeMedicineFrm();
            form.Show();
        }

        /// <summary>Types a number into 输入收费单号... and presses Enter.</summary>
        private void Enter(string id)
        {
            Ctl<TextBox>("txtID").Text = id;
            typeof(TakeMedicineFrm).GetMethod("txtID_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, new KeyEventArgs(Keys.Enter) });
        }

        [Fact]
        public void SlipNumber_OpensHeaderPatientAndLines_SoldOutLineGreyed()
        {
            Show();
            Enter("XR2024000001");
            Assert.Equal("XR2024000001", Ctl<Label>("lblRHPS_NO").Text);
            Assert.Equal("感冒", Ctl<Label>("lblIllness").Text);
            Assert.Equal("李医生", Ctl<Label>("lblDoctor").Text);
            Assert.Equal("张三", Ctl<Label>("lblName").Text);
            Assert.Equal("男", Ctl<Label>("lblSex").Text);
            Assert.Equal("30岁", Ctl<Label>("lblAge").Text);
            Assert.Equal("未取", Ctl<Label>("lblTakeState").Text);
            Assert.True(Ctl<Button>("btnTackMdc").Enabled);
            DataGridView grid = Ctl<DataGridView>("dgvSellList");
            Assert.Equal(2, grid.RowCount);
            Assert.Equal("阿莫西林", grid.Rows[0].Cells["Name"].Value);
            Assert.Equal("盒", grid.Rows[0].Cells["Unit"].Value);
            Assert.Equal("12.50", grid.Rows[0].Cells["OutPrice"].FormattedValue);
            Assert.Equal("2", grid.Rows[0].Cells["SellCount"].FormattedValue);
            Assert.Equal("", grid.Rows[0].ErrorText);
            Assert.Equal("布洛芬", grid.Rows[1].Cells["Name"].Value);
            // 6902's batch count is 0, so only its row gets this error text.
            Assert.Equal("库存不存在该药品！", grid.Rows[1].ErrorText);
        }

        [Fact]
        public void Take_MarksSlipPrescriptionAndPatient_15ThenWhenAllTaken16()
        {
            Show();
            Enter("P001");
            // both slips open; the Chinese one was opened last and is shown
            Assert.Equal("ZR2024000001", Ctl<Label>("lblRHPS_NO").Text);
            Assert.Equal(3, Ctl<DataGridView>("dgvSellChsList").Rows[0].Cells["Amount"].Value);
            Ctl<Button>("btnTackMdc").PerformClick();
            // Taking the Chinese slip changes only that slip's rows. The western slip stays at 0,
            // and the patient gets 15 rather than 16 while a slip is still untaken.
            Assert.Equal(6L, Scalar("select State from RetailFees where ItemID='ZR2024000001'"));
            Assert.Equal(4L, Scalar("select State from PrescriptionInfo where ID='ZR2024000001'"));
            Assert.Equal(0L, Scalar("select State from RetailFees where ItemID='XR2024000001'"));
            Assert.Equal(15L, Scalar("select State from PatientInfo where ID='P001'"));
            // the collected slip can't be taken again, here or after coming back to its tab
            Assert.False(Ctl<Button>("btnTackMdc").Enabled);
            TabControl tabs = Ctl<TabControl>("tabSellMdc");
            tabs.SelectedTab = Ctl<TabPage>("tabMdcPage");
            // The take button follows the slip on the selected tab: it is enabled for the untaken
            // western slip and disabled again for the taken Chinese one.
            Assert.True(Ctl<Button>("btnTackMdc").Enabled);
            tabs.SelectedTab = Ctl<TabPage>("tabMdcChsPage");
            Assert.False(Ctl<Button>("btnTackMdc").Enabled);

            tabs.SelectedTab = Ctl<TabPage>("tabMdcPage");
            Assert.Equal("XR2024000001", Ctl<Label>("lblRHPS_NO").Text);
            Ctl<Button>("btnTackMdc").PerformClick();
            Assert.Equal(6L, Scalar("select State from RetailFees where ItemID='XR2024000001'"));
            Assert.Equal(4L, Scalar("select State from PrescriptionInfo where ID='XR2024000001'"));
            // With both slips taken, the patient moves to 16 and the slip label is cleared.
            Assert.Equal(16L, Scalar("select State from PatientInfo where ID='P001'"));
            Assert.Equal("", Ctl<Label>("lblRHPS_NO").Text);
            DataGridView list = Ctl<DataGridView>("dgvPatientInfo");
            Assert.Equal("已取药", list.Rows[0].Cells["State"].Value);
            Assert.Equal("未取药", list.Rows[1].Cells["State"].Value);
        }

        [Fact]
        public void FeeNumber_ConsumptionSlip_ShowsAndMarksThatFeesPatient()
        {
            Show();
            Enter("M20240002");
            Assert.Equal("X20240000009", Ctl<Label>("lblRHPS_NO").Text);
            Assert.Equal("李四", Ctl<Label>("lblName").Text);
            Assert.Equal("女", Ctl<Label>("lblSex").Text);
            Ctl<Button>("btnTackMdc").PerformClick();
            Assert.Equal(6L, Scalar("select State from RetailFees where ItemID='X20240000009'"));
            // P002 has a single slip, so one take moves the patient straight to 16.
            Assert.Equal(16L, Scalar("select State from PatientInfo where ID='P002'"));
        }

        [Fact]
        public void RoleWithoutWesternRight_TakesOnlyChineseAndListIsHeldToChinese()
        {
            // Role 3 gets Z2301 but not X2301, which only role 4 has.
            Exec("insert into RolePermission values (3,'X23'), (3,'Z23'), (3,'Z2301'), (4,'X2301')");
            UserLogin.RoleID = 3;
            Show();
            Assert.True(Ctl<RadioButton>("rdoMdcChs").Checked);
            Assert.False(Ctl<RadioButton>("rdoAll").Enabled);
            Assert.False(Ctl<RadioButton>("rdoMdc").Enabled);
            Ctl<CheckBox>("chkAutoRefresh").Checked = true;
            // The timer's Tick handler is called directly to reload the list. The list holds only
            // P001, the patient with a Chinese slip.
            typeof(TakeMedicineFrm).GetMethod("trmAuto_Tick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            DataGridView list = Ctl<DataGridView>("dgvPatientInfo");
            Assert.Equal(1, list.RowCount);
            Assert.Equal("P001", list.Rows[0].Cells["PatientID"].Value);

            Enter("P001");
            Assert.Same(Ctl<TabPage>("tabMdcChsPage"), Ctl<TabControl>("tabSellMdc").SelectedTab);
            Assert.True(Ctl<Button>("btnTackMdc").Enabled);
            Ctl<TabControl>("tabSellMdc").SelectedTab = Ctl<TabPage>("tabMdcPage");
            Assert.False(Ctl<Button>("btnTackMdc").Enabled);
        }

        [Fact]
        public void RoleWithWesternRight_TakesTheFirstWesternSlipOnTheOpeningTab()
        {
            // Role 4 holds X2301 alone, and that is enough to enable taking the western slip on
            // the opening tab.
            Exec("insert into RolePermission values (4,'X2301')");
            UserLogin.RoleID = 4;
            Show();
            Enter("XR2024000001");
            Assert.True(Ctl<Button>("btnTackMdc").Enabled);
        }
    }
}
