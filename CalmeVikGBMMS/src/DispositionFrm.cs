/*
 * Settings dialog that loads the static SysDispositionFCD parameters into its controls when built
 * and writes them all back, then calls Save, when OK is pressed; Cancel just closes.
 * InitializeComponent wires the CheckedChanged and SelectedIndexChanged handlers before Init runs,
 * so assigning saved values in Init also drives the dependent enabling and visibility logic.
 * Member-day ranges are different: adding or deleting a row goes straight through MemberDayFCD and
 * reloads the grid, whether or not OK is pressed later. The two background-image buttons likewise
 * change a file beside the executable at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CalmeVik.CSharp.Ctrl;
using CalmeVik.GBMMS.Common;
using CalmeVik.GBMMS.Facade;
using CalmeVik.GBMMS.Properties;

namespace CalmeVik.GBMMS {
    public partial class DispositionFrm : Form {

        /// <summary>
        /// These texts are matched against cboReturnOption.Text in Init, btnOK_Click and
        /// cboReturnOption_SelectedIndexChanged, so they must equal the combo items exactly; index
        /// 0 is manual and index 1 is automatic.
        /// </summary>
        private const string PERSON_OPTION = "手工";
        private const string SYS_AUTO = "系统自动";
        private MemberDayFCD memberDayFCD = new MemberDayFCD();
        /// <summary>
        /// File name, relative to the executable's folder, that btnPic_Click overwrites and
        /// btnClear_Click deletes.
        /// </summary>
        private string loginPic = "LoginImage.jpg";

        /// <summary>
        /// 构造函数
        /// </summary>
        public DispositionFrm() {
            InitializeComponent();
            // Init must follow InitializeComponent because it assigns to designer-created controls
            // and relies on their already-wired change handlers.
            this.Init();
            this.InitMdcGrid();
        }
        /// <summary>
        /// 初始化表格
        /// </summary>
        private void InitMdcGrid() {
            dgvMemberDay.Columns.Clear();
            dgvMemberDay.ColumnHeadersHeightSizeMode
                = DataGridViewColumnHeadersHeightSizeMode.EnableResizing;
            this.dgvMemberDay.ColumnHeadersHeight = 30;
            // With auto-generation off, the grid shows only the five columns below;
            // DataPropertyName maps each column to a property of the objects returned by
            // GetMemberDay.
            dgvMemberDay.AutoGenerateColumns = false;
            dgvMemberDay.Columns.Add(new DataGridViewTextBoxColumn {
                HeaderText = "ID", DataPropertyName = "ID", Name = "ID"
            });
            
            // The column Names "ID" and "Delete" are looked up by string in
            // dgvMemberDay_CellClick, so renaming them breaks deletion.
            dgvMemberDay.Columns.Add(new DataGridViewTextBoxColumn {
                HeaderText = "会员开始时间", DataPropertyName = "StartDate", Name = "StartDate"
            });
            dgvMemberDay.Columns.Add(new DataGridViewTextBoxColumn {
                HeaderText = "会员结束时间", DataPropertyName = "EndDate", Name = "EndDate"
            });
            dgvMemberDay.Columns.Add(new DataGridViewTextBoxColumn {
                HeaderText = "创建时间", DataPropertyName = "CreateDate", Name = "CreateDate"
            });
            //删除
            dgvMemberDay.Columns.Add(new DataGridViewImageColumn {
                HeaderText = "删除", Name = "Delete",
                Image = Resources.Delete1, ImageLayout = DataGridViewImageCellLayout.Zoom
            });
            // The grid is rebound by reassigning DataSource here and after every insert or delete.
            dgvMemberDay.DataSource = memberDayFCD.GetMemberDay();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init() {
            // Items are rebuilt from the constants so the texts that the handlers compare against
            // are exactly the ones listed.
            this.cboReturnOption.Items.Clear();
            this.cboReturnOption.Items.Add(PERSON_OPTION);
            this.cboReturnOption.Items.Add(SYS_AUTO);
            this.txtArriveEffectiveDay.Text 
                = SysDispositionFCD.EffectiveDay.ToString();
            this.txtUnSelledDay.Text 
                = SysDispositionFCD.UnSelledDay.ToString();
            this.txtReturnCashBase.Text 
                = SysDispositionFCD.ReturnBase.ToString();
            // A CheckBox raises CheckedChanged only when the value actually changes, so these
            // assignments run the scope handlers only when the saved value differs from the
            // designer default of unchecked.
            this.chkMdc.Checked = SysDispositionFCD.Medicine;
            this.chkMdcChs.Checked = SysDispositionFCD.MedicineChinese;
            this.chkIsFillCash.Checked = SysDispositionFCD.IsFillCash;
            this.nudMdcChsDoctor.Value = Convert.ToDecimal(SysDispositionFCD.MdcChsDoctor);
            // 备份信息
            this.nudMaxFileCount.Value = Convert.ToDecimal(SysDispositionFCD.BackUpFileMax);
            this.txtPath.Text = SysDispositionFCD.BackUpPath;
            // chkPathBAK is set before chkTime because chkTime_CheckedChanged enables the schedule
            // pickers only when chkPathBAK is already checked.
            this.chkPathBAK.Checked = SysDispositionFCD.BackUpPathIs;
            this.nudPerDay.Value = Convert.ToDecimal(SysDispositionFCD.BackUpPerDay);
            this.nudBackUpTime.Value = SysDispositionFCD.BackUpTime;
            this.chkTime.Checked = SysDispositionFCD.BackUpTimeIs;
            // 库存统计
            this.chkInCountTogether.Checked = SysDispositionFCD.InCountTogether;
            this.chkOutStorageNotSell.Checked = SysDispositionFCD.OutStorageSellReport;
            //打折
            chkIsDiscount.Checked = SysDispositionFCD.IsPayDiscount;
            numDiscount.Value = Convert.ToDecimal(SysDispositionFCD.MinDiscount);
            //营业员
            chkSeller.Checked = SysDispositionFCD.IsSellerTogether;
            // Written with two decimals, for example 1.3 becomes "1.30", and read back with
            // float.Parse in btnOK_Click.
            this.numMdcChsInCome.Text = SysDispositionFCD.MdcChsInCome.ToString("0.00");
            this.numMdcInCome.Text = SysDispositionFCD.MdcInCome.ToString("0.00");
            //销售时登记提示信息
            this.chkIsSellMessageBox.Checked = SysDispositionFCD.IsSellMessageBox;
            // Called after chkIsSellMessageBox is set because it copies that box's state into
            // chkList.Enabled.
            ShowSellMessageBox(SysDispositionFCD.SellMessageBox);
            //打印机列表
            this.cboReport.Items.Clear();
            this.cboTicket.Items.Clear();
            this.cboReport.Items.Add("默认打印机");
            this.cboTicket.Items.Add("默认打印机");
            // Both printer combos share one list, with the default-printer entry at the top, so a
            // saved name selects its entry only if that printer is still installed.
            object[] printerNames = CustomPrintPaperSize.GetPrinterList().ToArray();
            this.cboReport.Items.AddRange(printerNames);
            this.cboTicket.Items.AddRange(printerNames);
            this.cboReport.Text
                = SysDispositionFCD.ReportPrinter;
            this.cboTicket.Text
                = SysDispositionFCD.TicketPrinter;
            if (SysDispositionFCD.ReturnOption) {
                // Setting Text on a DropDownList combo selects the matching item and fires
                // cboReturnOption_SelectedIndexChanged, which shows or hides the date picker.
                this.cboReturnOption.Text = SYS_AUTO;
                // The automatic date is stored as the picker's formatted text ("MM月dd日") and
                // parsed back through Text.
                this.dtpAutoTime.Text = SysDispositionFCD.AutoReturnDate;
            } else {
                this.cboReturnOption.Text = PERSON_OPTION;
            }
            //启用会员日
            this.chkMemberDay.Checked = SysDispositionFCD.EnableMemberDay;
            //启用会员日时，设置内容才能编辑修改
            this.gpbMemberDay.Enabled = this.chkMemberDay.Checked;
        }

        /// <summary>
        /// 销售提示选择药品分类
        /// </summary>
        private String ToSellMessageBoxString() {
            // Joins the Names (type codes) of checked items with '|'; for example, checking items
            // with codes A and C out of A, B and C yields "A|C", and checking none yields an empty
            // string.
            String types = "";
            foreach (ListViewItem item in chkList.Items) {
                if (item.Checked) {
                    if (types == "")
                        types = item.Name;
                    else
                        types = types + '|' + item.Name;
                }
            }
            return types;
        }

        /// <summary>
        /// 显示药品分类列表
        /// </summary>
        private void ShowSellMessageBox(string types) {
            // Rebuilds the list from CommonFCD.GetMdsType on each call and checks every item whose
            // code appears among the '|'-separated values of types, the same format that
            // ToSellMessageBoxString produces.
            chkList.Enabled = chkIsSellMessageBox.Checked;
            Bind[] mdstypes;
            mdstypes = CommonFCD.GetMdsType();
            chkList.View = View.List;
            chkList.Items.Clear();
            foreach (Bind mdstype in mdstypes) {
                ListViewItem lvi = new ListViewItem();
                lvi.Name = mdstype.Code;
                lvi.Text = mdstype.Name;
                if (Array.IndexOf(types.Split('|'), mdstype.Code) > -1)
                    lvi.Checked = true;
                chkList.Items.Add(lvi);
            }
        }

        /// <summary>
        /// 确定
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e) {
            try {
                // A backup path is required only when path backup is enabled; returning here
                // leaves the dialog open with nothing written.
                if (this.chkPathBAK.Checked & this.txtPath.Text.Length < 1) {
                    MessageBox.Show("未指定备份文件的路径！", "提示", 
                        MessageBoxButtons.OK,  MessageBoxIcon.Warning);
                    return;
                }
                // int.Parse throws on empty or non-numeric text; the catch below shows the message
                // and keeps the dialog open without calling Save.
                SysDispositionFCD.EffectiveDay 
                    = int.Parse(txtArriveEffectiveDay.Text);
                SysDispositionFCD.UnSelledDay 
                    = int.Parse(txtUnSelledDay.Text);
                SysDispositionFCD.ReturnBase 
                    = int.Parse(this.txtReturnCashBase.Text);
                SysDispositionFCD.Medicine = this.chkMdc.Checked;
                SysDispositionFCD.MedicineChinese = this.chkMdcChs.Checked;
                SysDispositionFCD.IsFillCash = this.chkIsFillCash.Checked;
                SysDispositionFCD.MdcChsDoctor 
                    = Convert.ToSingle(this.nudMdcChsDoctor.Value);
                if (this.cboReturnOption.Text == SYS_AUTO) {
                    SysDispositionFCD.ReturnOption = true;
                    SysDispositionFCD.AutoReturnDate = this.dtpAutoTime.Text;
                } else {
                    SysDispositionFCD.ReturnOption = false;
                }
                // The A4 paper kind is looked up again only when the report printer changes,
                // because the raw kind is specific to each printer.
                if (SysDispositionFCD.ReportPrinter != cboReport.Text) {
                    SysDispositionFCD.ReportPrinter = cboReport.Text;
                    SysDispositionFCD.A4_RawKind
                        = CustomPrintPaperSize.GetPaperSizeRawKind(SysDispositionFCD.ReportPrinter, "A4");
                }
                SysDispositionFCD.TicketPrinter = cboTicket.Text;
                // 备份信息
                SysDispositionFCD.BackUpFileMax = Convert.ToInt32(this.nudMaxFileCount.Value);
                SysDispositionFCD.BackUpPath = this.txtPath.Text;
                SysDispositionFCD.BackUpPathIs = this.chkPathBAK.Checked;
                SysDispositionFCD.BackUpPerDay = Convert.ToInt32(this.nudPerDay.Value);
                SysDispositionFCD.BackUpTime = this.nudBackUpTime.Value;
                SysDispositionFCD.BackUpTimeIs = this.chkTime.Checked;
                // 库存统计
                SysDispositionFCD.InCountTogether = this.chkInCountTogether.Checked;
                SysDispositionFCD.OutStorageSellReport = this.chkOutStorageNotSell.Checked;
                SysDispositionFCD.IsPayDiscount = this.chkIsDiscount.Checked;
                SysDispositionFCD.IsSellerTogether = this.chkSeller.Checked;
                //经营范围
                SysDispositionFCD.MdcChsInCome = float.Parse(numMdcChsInCome.Text);
                SysDispositionFCD.MdcInCome = float.Parse(numMdcInCome.Text);
                //最低折扣
                if (numDiscount.Value == 0) { SysDispositionFCD.MinDiscount = 100; }
                else { SysDispositionFCD.MinDiscount = Convert.ToInt32(numDiscount.Value); }
                //销售提示登记
                SysDispositionFCD.IsSellMessageBox = chkIsSellMessageBox.Checked;
                string mdsTypes = ToSellMessageBoxString();
                // If the joined codes exceed 255 characters the user is warned and the method
                // returns before SellMessageBox is assigned and before Save, so the dialog stays
                // open for a new selection.
                if (mdsTypes.Length > 255) //约255个字符
                {
                    MessageBox.Show("[销售提示登记]选择的药品分类不能超过35种，请重新选择后保存！", "警告", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                SysDispositionFCD.SellMessageBox = mdsTypes;
                //会员日
                SysDispositionFCD.EnableMemberDay = this.chkMemberDay.Checked;
                // Save is reached only after every field has parsed and the length check has
                // passed; Close runs only after Save returns.
                SysDispositionFCD.Save();
                this.Close();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "异常", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// 启用中药设置
        /// </summary>
        private void chkMdcChs_CheckedChanged(object sender, EventArgs e) {
            // Unchecking 中药 forces 药品 on, and chkMdc_CheckedChanged does the reverse, so at least
            // one business scope always stays checked. Setting the other box raises its own handler,
            // but that handler only forces a box on, so the two never bounce each other off.
            if (!this.chkMdcChs.Checked) { this.chkMdc.Checked = true; }
            // Everything tied to the Chinese-medicine scope follows this box: the doctor
            // coefficient, its labels, the unsold-days box and the Chinese-medicine profit
            // coefficient.
            this.lblMdcChsDoctor.Enabled = this.chkMdcChs.Checked;
            this.nudMdcChsDoctor.Enabled = this.chkMdcChs.Checked;
            this.lblMember.Enabled = this.chkMdcChs.Checked;
            //经营范围
            txtUnSelledDay.Enabled = this.chkMdcChs.Checked;
            numMdcChsInCome.Enabled = this.chkMdcChs.Checked;
        }

        private void chkMdc_CheckedChanged(object sender, EventArgs e) {
            // Mirror of chkMdcChs_CheckedChanged: unchecking this box forces the Chinese-medicine
            // box on.
            if (!this.chkMdc.Checked) { this.chkMdcChs.Checked = true; }
            this.txtArriveEffectiveDay.Enabled = this.chkMdc.Checked;
            this.lblArriveEffectiveDay.Enabled = this.chkMdc.Checked;
            this.lblEffDay.Enabled = this.chkMdc.Checked;
            //经营范围
            this.numMdcInCome.Enabled = this.chkMdc.Checked;
        }

        private void cboReturnOption_SelectedIndexChanged(object sender, EventArgs e) {
            // Only the automatic option needs a date, so the label and picker are hidden for
            // manual rebate.
            if (this.cboReturnOption.Text == SYS_AUTO) {
                this.lblAutoReturn.Visible = true;
                this.dtpAutoTime.Visible = true;
            } else {
                this.lblAutoReturn.Visible = false;
                this.dtpAutoTime.Visible = false;
            }
        }

        private void chkTime_CheckedChanged(object sender, EventArgs e) {
            // While path backup is off the schedule pickers stay disabled whatever this box says.
            if (this.chkPathBAK.Checked) {
                this.nudBackUpTime.Enabled = this.chkTime.Checked;
                this.nudPerDay.Enabled = this.chkTime.Checked;
            }
        }

        /// <summary>
        /// 开启备份文件设置
        /// </summary>
        private void chkPathBAK_CheckedChanged(object sender, EventArgs e) {
            this.chkTime.Enabled = this.chkPathBAK.Checked;
            this.btnSelectPath.Enabled = this.chkPathBAK.Checked;
            // The pickers follow chkTime first and are then forced off below when path backup is
            // disabled, so they are enabled only when both boxes are checked.
            this.nudBackUpTime.Enabled = this.chkTime.Checked;
            this.nudMaxFileCount.Enabled = this.chkPathBAK.Checked;
            this.nudPerDay.Enabled = this.chkTime.Checked;
            if (!this.chkPathBAK.Checked) {
                this.nudBackUpTime.Enabled = false;
                this.nudPerDay.Enabled = false;
            }
        }

        private void btnSelectPath_Click(object sender, EventArgs e) {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // Starts the browser at the current path; if the dialog is cancelled the path text is
            // left unchanged.
            dialog.SelectedPath = this.txtPath.Text;
            if (dialog.ShowDialog() == DialogResult.OK) {
                this.txtPath.Text = dialog.SelectedPath;
            }
        }

        private void btnPic_Click(object sender, EventArgs e) {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.RestoreDirectory = true;		//使窗口能够记录上次关闭前的路径
            fileDialog.Filter = " 背景图片(*.jpg)|*.jpg";
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                string appDir = Path.GetDirectoryName(Application.ExecutablePath);
                // Copies the chosen JPEG over any existing file of the same name (overwrite is
                // true), so the change takes effect immediately rather than on OK.
                File.Copy(fileDialog.FileName, appDir + "\\" + loginPic, true);
                MessageBox.Show("登陆背景图设置成功！", "成功", MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
            }
        }

        private void btnClear_Click(object sender, EventArgs e) {
            string appDir = Path.GetDirectoryName(Application.ExecutablePath);
            // File.Delete does not throw when the file is already absent, so pressing this button
            // repeatedly is harmless.
            File.Delete(appDir + "\\" + loginPic);
        }

        private void chkIsSellMessageBox_CheckedChanged(object sender, EventArgs e) {
            // Only enables or disables the list; the check marks are kept and are still saved on
            // OK.
            chkList.Enabled = chkIsSellMessageBox.Checked;
        }
        /// <summary>
        /// 添加会员日开始和结束日期
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e) {
            try {
                err.Clear();
                // Dates are compared without time, so a start equal to the end is accepted as a
                // one-day range.
                if (this.dtpStartDate.Value.Date > this.dtpEnd.Value.Date) {
                    err.SetError(dtpEnd, "结束日期不能小于开始日期！");
                    return;
                }
                // The row is stored at once with today's date as its creation date, then the grid
                // is reloaded to show it.
                memberDayFCD.Insert(dtpStartDate.Value, this.dtpEnd.Value, DateTime.Now.Date);
                this.dgvMemberDay.DataSource = memberDayFCD.GetMemberDay();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 删除会员日设置
        /// </summary>
        private void dgvMemberDay_CellClick(object sender, DataGridViewCellEventArgs e) {
            try {
                // Header clicks report a row or column index of -1 and are ignored here.
                if (e.RowIndex >= 0 & e.ColumnIndex >= 0) {
                    string columnName = dgvMemberDay.Columns[e.ColumnIndex].Name;
                    switch (columnName) {
                        //删除
                        case "Delete":
                            // Reads the ID cell of the clicked row; the record is deleted only
                            // after the user confirms, and the grid is then reloaded.
                            string md_id = dgvMemberDay.Rows[e.RowIndex].Cells["ID"].Value.ToString();
                            if (MessageBox.Show(String.Format("是否确定删除[ID={0}]会员日记录？", md_id), "提示", MessageBoxButtons.OKCancel,
                                MessageBoxIcon.Question) != DialogResult.OK) { return; }
                            this.memberDayFCD.Delete(md_id);
                            this.dgvMemberDay.DataSource = memberDayFCD.GetMemberDay();
                            break;
                        default:
                            break;
                    }
                }
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        //开启会员日
        private void chkMemberDay_CheckedChanged(object sender, EventArgs e) {
            //启用会员日时，设置内容才能编辑修改
            this.gpbMemberDay.Enabled = this.chkMemberDay.Checked;
        }
    }
}
