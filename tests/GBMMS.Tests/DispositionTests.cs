/*
 * Drives the settings dialog DispositionFrm the way a user would: it finds the controls by name,
 * sets their values and clicks the buttons. It then checks what was saved and what the dialog
 * shows when opened again. Each test starts from TestDb.Fresh() and opens the dialog with Show, so
 * the test keeps running while the form is up. A Windows Forms timer answers the message boxes the
 * dialog raises, and private members are reached by reflection. Restart sits between a save and a
 * reopen, so the second dialog shows what OK wrote.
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
using Xunit;

namespace CalmeVik.GBMMS.Tests
{
    /// <summary>
    /// 参数设置 (DispositionFrm), driven on the real dialog.
    /// </summary>
    public class DispositionTests
    {
        /// <summary>
        /// Show returns at once rather than blocking like ShowDialog, so the test can work the
        /// controls; the form's Load handler has already run when it returns.
        /// </summary>
        private static DispositionFrm Open()
        {
            DispositionFrm form = new DispositionFrm();
            form.Show();
            return form;
        }

        /// <summary>
        /// Find with true searches nested containers, so controls inside tabs and group boxes are
        /// found; Single throws when a name is missing or matches twice, so a renamed control fails
        /// the test right here.
        /// </summary>
        private static T Get<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// A restart: the settings are read again from the database on next use.
        /// </summary>
        private static void Restart()
        {
            // The field is private and static, so it is set to null by reflection through its
            // name; renaming _Values breaks every test that calls this.
            typeof(SysDispositionFCD).GetField("_Values", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Runs the action, answering each message box it shows with OK; returns the boxes' captions.
        /// </summary>
        private static List<string> AnswerBoxes(Action action)
        {
            List<string> captions = new List<string>();
            // A Windows Forms timer ticks on this thread, and it keeps ticking while a modal box
            // runs its own message loop, so every 100 ms it can find the box the action is blocked
            // on.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Boxes are found by the type name of the form MessageBox opens, MessageBoxForm;
                // when no box is open the tick does nothing.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                captions.Add(box.Text);
                ((Button)box.AcceptButton).PerformClick();
            };
            timer.Start();
            // The timer is disposed even when the action throws, so it cannot go on answering
            // boxes during a later test.
            try { action(); } finally { timer.Dispose(); }
            // Captions are returned in the order the boxes were answered.
            return captions;
        }

        [Fact]
        public void Ok_SavesEverySetting_TheDialogShowsThemAfterARestart_AndCancelSavesNothing()
        {
            TestDb.Fresh();
            // Only rows with MdsType X and NodeType FL become the dialog's drug types: 04 is Z and
            // 05 is DW, so the list checked below holds three items.
            SQLHelper.ExecuteNonQuery(CommandType.Text, @"insert into BaseInfo (MdsType, NodeType, Code, Name) values
                ('X','FL','01','处方药'), ('X','FL','02','非处方药'), ('X','FL','03','特殊药品'), ('Z','FL','04','中药饮片'), ('X','DW','05','盒')");
            DispositionFrm form = Open();
            Get<TextBox>(form, "txtArriveEffectiveDay").Text = "30";
            Get<TextBox>(form, "txtUnSelledDay").Text = "45";
            Get<TextBox>(form, "txtReturnCashBase").Text = "50";
            Get<CheckBox>(form, "chkMdc").Checked = false;
            Get<CheckBox>(form, "chkIsFillCash").Checked = true;
            Get<NumericUpDown>(form, "nudMdcChsDoctor").Value = 1.5m;
            Get<ComboBox>(form, "cboReturnOption").Text = "系统自动";
            // Only the month and day of this value come back after the restart, shown as 05月20日.
            Get<DateTimePicker>(form, "dtpAutoTime").Value = new DateTime(DateTime.Today.Year, 5, 20);
            Get<CheckBox>(form, "chkPathBAK").Checked = true;
            Get<TextBox>(form, "txtPath").Text = "/tmp/bak";
            Get<CheckBox>(form, "chkTime").Checked = true;
            Get<NumericUpDown>(form, "nudPerDay").Value = 7;
            // Only the time of day of this value is checked later, shown as 06:30.
            Get<DateTimePicker>(form, "nudBackUpTime").Value = new DateTime(2020, 1, 1, 6, 30, 0);
            Get<NumericUpDown>(form, "nudMaxFileCount").Value = 4;
            Get<CheckBox>(form, "chkInCountTogether").Checked = true;
            Get<CheckBox>(form, "chkOutStorageNotSell").Checked = true;
            Get<CheckBox>(form, "chkIsDiscount").Checked = true;
            Get<NumericUpDown>(form, "numDiscount").Value = 85;
            Get<CheckBox>(form, "chkSeller").Checked = true;
            Get<TextBox>(form, "numMdcChsInCome").Text = "1.45";
            // Typed as 1.2, this value is shown as 1.20 after the restart.
            Get<TextBox>(form, "numMdcInCome").Text = "1.2";
            Get<CheckBox>(form, "chkIsSellMessageBox").Checked = true;
            ListView types = Get<ListView>(form, "chkList");
            Assert.Equal(new[] { "处方药", "非处方药", "特殊药品" }, types.Items.Cast<ListViewItem>().Select(i => i.Text));
            // Items are keyed by Code, so Items["01"] is 处方药; the checked codes are saved joined
            // by |, giving 01|03.
            types.Items["01"].Checked = true;
            types.Items["03"].Checked = true;
            Get<CheckBox>(form, "chkMemberDay").Checked = true;
            Get<Button>(form, "btnOK").PerformClick();
            // OK saves and disposes the form; a disposed form also shows that no validation box
            // held the dialog open.
            Assert.True(form.IsDisposed);
            Assert.Equal("01|03", SysDispositionFCD.SellMessageBox);

            Restart();
            form = Open();
            Assert.Equal("30", Get<TextBox>(form, "txtArriveEffectiveDay").Text);
            Assert.Equal("45", Get<TextBox>(form, "txtUnSelledDay").Text);
            Assert.Equal("50", Get<TextBox>(form, "txtReturnCashBase").Text);
            Assert.False(Get<CheckBox>(form, "chkMdc").Checked);
            // chkMdcChs was never set here, yet it comes back checked: unchecking chkMdc turns it
            // on, as the last test shows, and that state was saved too.
            Assert.True(Get<CheckBox>(form, "chkMdcChs").Checked);
            Assert.True(Get<CheckBox>(form, "chkIsFillCash").Checked);
            Assert.Equal(1.5m, Get<NumericUpDown>(form, "nudMdcChsDoctor").Value);
            Assert.Equal("系统自动", Get<ComboBox>(form, "cboReturnOption").Text);
            Assert.Equal("05月20日", Get<DateTimePicker>(form, "dtpAutoTime").Text);
            // The printer choices were not touched and come back as the default printer.
            Assert.Equal("默认打印机", Get<ComboBox>(form, "cboReport").Text);
            Assert.Equal("默认打印机", Get<ComboBox>(form, "cboTicket").Text);
            Assert.True(Get<CheckBox>(form, "chkPathBAK").Checked);
            Assert.Equal("/tmp/bak", Get<TextBox>(form, "txtPath").Text);
            Assert.True(Get<CheckBox>(form, "chkTime").Checked);
            Assert.Equal(7, Get<NumericUpDown>(form, "nudPerDay").Value);
            Assert.Equal("06:30", Get<DateTimePicker>(form, "nudBackUpTime").Text);
            Assert.Equal(4, Get<NumericUpDown>(form, "nudMaxFileCount").Value);
            Assert.True(Get<CheckBox>(form, "chkInCountTogether").Checked);
            Assert.True(Get<CheckBox>(form, "chkOutStorageNotSell").Checked);
            Assert.True(Get<CheckBox>(form, "chkIsDiscount").Checked);
            Assert.Equal(85, Get<NumericUpDown>(form, "numDiscount").Value);
            Assert.True(Get<CheckBox>(form, "chkSeller").Checked);
            Assert.Equal("1.45", Get<TextBox>(form, "numMdcChsInCome").Text);
            Assert.Equal("1.20", Get<TextBox>(form, "numMdcInCome").Text);
            Assert.True(Get<CheckBox>(form, "chkIsSellMessageBox").Checked);
            Assert.Equal(new[] { "01", "03" }, Get<ListView>(form, "chkList").CheckedItems.Cast<ListViewItem>().Select(i => i.Name));
            Assert.True(Get<CheckBox>(form, "chkMemberDay").Checked);

            Get<TextBox>(form, "txtUnSelledDay").Text = "99";
            // Cancel closes without saving, so after another restart the saved 45 is shown, not
            // 99.
            Get<Button>(form, "btnCancel").PerformClick();
            Assert.True(form.IsDisposed);
            Restart();
            form = Open();
            Assert.Equal("45", Get<TextBox>(form, "txtUnSelledDay").Text);
            form.Close();
        }

        [Fact]
        public void Ok_WithAnEmptyNumberOrNoBackupPath_WarnsKeepsTheDialogOpenAndSavesNothing()
        {
            TestDb.Fresh();
            DispositionFrm form = Open();
            Get<TextBox>(form, "txtUnSelledDay").Text = "";
            // An empty number box makes OK show one box captioned 异常 and leaves the dialog open.
            Assert.Equal(new[] { "异常" }, AnswerBoxes(() => Get<Button>(form, "btnOK").PerformClick()));
            Assert.False(form.IsDisposed);

            Get<TextBox>(form, "txtUnSelledDay").Text = "45";
            // With backup to a path checked and txtPath left empty, OK warns with a 提示 box
            // instead.
            Get<CheckBox>(form, "chkPathBAK").Checked = true;
            Assert.Equal(new[] { "提示" }, AnswerBoxes(() => Get<Button>(form, "btnOK").PerformClick()));
            Assert.False(form.IsDisposed);
            form.Close();
            // Closing is not OK, so neither attempt nor the close wrote a SysDisposition row.
            Assert.Equal(0, SQLHelper.ExecuteDataTable("select * from SysDisposition").Rows.Count);
        }

        [Fact]
        public void MemberDay_AddRefusesAnEndBeforeTheStart_AndDeleteRemovesTheRowAfterOk()
        {
            TestDb.Fresh();
            DispositionFrm form = Open();
            Get<CheckBox>(form, "chkMemberDay").Checked = true;
            Get<TabControl>(form, "tbcSet").SelectedIndex = 1;
            DataGridView grid = Get<DataGridView>(form, "dgvMemberDay");
            DateTimePicker start = Get<DateTimePicker>(form, "dtpStartDate"), end = Get<DateTimePicker>(form, "dtpEnd");
            // The ErrorProvider is a private field, read by reflection so the error text set on
            // dtpEnd can be checked.
            ErrorProvider err = (ErrorProvider)typeof(DispositionFrm).GetField("err", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

            start.Value = new DateTime(2024, 5, 2);
            end.Value = new DateTime(2024, 5, 1);
            Get<Button>(form, "btnAdd").PerformClick();
            // An end one day before the start puts this error on the end picker, and Add adds no
            // row.
            Assert.Equal("结束日期不能小于开始日期！", err.GetError(end));
            Assert.Equal(0, grid.Rows.Count);

            // the same day is allowed, whatever the time of day the pickers hold
            start.Value = new DateTime(2024, 5, 2, 10, 0, 0);
            end.Value = new DateTime(2024, 5, 2, 9, 0, 0);
            Get<Button>(form, "btnAdd").PerformClick();
            start.Value = new DateTime(2024, 6, 1);
            end.Value = new DateTime(2024, 6, 3);
            Get<Button>(form, "btnAdd").PerformClick();
            // A valid Add clears the error set earlier.
            Assert.Equal("", err.GetError(end));
            // Only the date part of StartDate is compared, because the picker values carry times
            // of day.
            Assert.Equal(new[] { new DateTime(2024, 5, 2), new DateTime(2024, 6, 1) },
                grid.Rows.Cast<DataGridViewRow>().Select(r => ((DateTime)r.Cells["StartDate"].Value).Date));
            // CreateDate is today's date with no time of day.
            Assert.Equal(DateTime.Today, grid.Rows[0].Cells["CreateDate"].Value);

            // The click handler is private, so it is invoked by reflection with the Delete column
            // and row 0, the period starting on 2024-05-02, just as a click on that cell would
            // pass.
            MethodInfo cellClick = typeof(DispositionFrm).GetMethod("dgvMemberDay_CellClick", BindingFlags.NonPublic | BindingFlags.Instance);
            // The delete asks with a 提示 box, answered OK. The database then holds only the period
            // ending 2024-06-03, so Add had stored the rows without btnOK being pressed.
            Assert.Equal(new[] { "提示" }, AnswerBoxes(() => cellClick.Invoke(form,
                new object[] { grid, new DataGridViewCellEventArgs(grid.Columns["Delete"].Index, 0) })));
            Assert.Equal(new[] { new DateTime(2024, 6, 3) },
                new MemberDayFCD().GetMemberDay().Rows.Cast<DataRow>().Select(r => ((DateTime)r["EndDate"]).Date));
            Assert.Equal(1, grid.Rows.Count);
            form.Close();
        }

        [Fact]
        public void CheckBoxes_KeepOneScopeChecked_AndEnableTheirOwnBoxes()
        {
            TestDb.Fresh();
            DispositionFrm form = Open();
            CheckBox mdc = Get<CheckBox>(form, "chkMdc"), chs = Get<CheckBox>(form, "chkMdcChs");
            // Unchecking chkMdcChs leaves chkMdc checked and disables the chs boxes. Unchecking
            // chkMdc then turns chkMdcChs back on, so one of the two stays checked.
            chs.Checked = false;
            Assert.True(mdc.Checked);
            Assert.False(Get<NumericUpDown>(form, "nudMdcChsDoctor").Enabled);
            Assert.False(Get<TextBox>(form, "numMdcChsInCome").Enabled);
            mdc.Checked = false;
            Assert.True(chs.Checked);
            Assert.True(Get<TextBox>(form, "numMdcChsInCome").Enabled);
            Assert.False(Get<TextBox>(form, "txtArriveEffectiveDay").Enabled);
            Assert.False(Get<TextBox>(form, "numMdcInCome").Enabled);

            CheckBox path = Get<CheckBox>(form, "chkPathBAK"), time = Get<CheckBox>(form, "chkTime");
            DateTimePicker backUpTime = Get<DateTimePicker>(form, "nudBackUpTime");
            // chkPathBAK enables chkTime and nudMaxFileCount, but the backup time stays disabled
            // until chkTime is checked.
            path.Checked = true;
            Assert.True(time.Enabled);
            Assert.True(Get<NumericUpDown>(form, "nudMaxFileCount").Enabled);
            Assert.False(backUpTime.Enabled);
            time.Checked = true;
            Assert.True(backUpTime.Enabled);
            Assert.True(Get<NumericUpDown>(form, "nudPerDay").Enabled);
            // Unchecking chkPathBAK disables chkTime and the controls under it, even though
            // chkTime is still checked.
            path.Checked = false;
            Assert.False(time.Enabled);
            Assert.False(backUpTime.Enabled);
            Assert.False(Get<NumericUpDown>(form, "nudPerDay").Enabled);

            // Each of these boxes enables its own list or group.
            Get<CheckBox>(form, "chkIsSellMessageBox").Checked = true;
            Assert.True(Get<ListView>(form, "chkList").Enabled);
            Get<CheckBox>(form, "chkMemberDay").Checked = true;
            Assert.True(Get<GroupBox>(form, "gpbMemberDay").Enabled);
            form.Close();
        }
    }
}
