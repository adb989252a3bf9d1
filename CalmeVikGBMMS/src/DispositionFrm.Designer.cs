namespace CalmeVik.GBMMS
{
    partial class DispositionFrm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private CalmeVik.CSharp.Ctrl.NumEditBox txtArriveEffectiveDay;
        private CalmeVik.CSharp.Ctrl.NumEditBox txtReturnCashBase;
        private System.Windows.Forms.Label lblArriveEffectiveDay;
        private System.Windows.Forms.Label lblReturnCashBase;
        private System.Windows.Forms.CheckBox chkMdc;
        private System.Windows.Forms.CheckBox chkMdcChs;
        private System.Windows.Forms.ImageList imgDisposit;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Label lblEffDay;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblOption;
        private System.Windows.Forms.ComboBox cboReturnOption;
        private System.Windows.Forms.DateTimePicker dtpAutoTime;
        private System.Windows.Forms.Label lblAutoReturn;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chkIsFillCash;
        private System.Windows.Forms.Label lblMdcChsDoctor;
        private System.Windows.Forms.NumericUpDown nudMdcChsDoctor;
        private System.Windows.Forms.Label lblMember;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cboTicket;
        private System.Windows.Forms.ComboBox cboReport;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label5;
        private CalmeVik.CSharp.Ctrl.NumEditBox txtUnSelledDay;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.CheckBox chkPathBAK;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Button btnSelectPath;
        private System.Windows.Forms.NumericUpDown nudMaxFileCount;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox chkTime;
        private System.Windows.Forms.NumericUpDown nudPerDay;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.DateTimePicker nudBackUpTime;
        private System.Windows.Forms.CheckBox chkInCountTogether;
        private System.Windows.Forms.CheckBox chkOutStorageNotSell;
        private System.Windows.Forms.CheckBox chkIsDiscount;
        private System.Windows.Forms.Label lblDiscount;
        private System.Windows.Forms.Label lblDiscountUnit;
        private System.Windows.Forms.NumericUpDown numDiscount;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button btnPic;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox chkSeller;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label12;
        private CalmeVik.GBMMS.Ctrl.EditNumBox numMdcChsInCome;
        private CalmeVik.GBMMS.Ctrl.EditNumBox numMdcInCome;
        private System.Windows.Forms.CheckBox chkIsSellMessageBox;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ListView chkList;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DispositionFrm));
            this.lblArriveEffectiveDay = new System.Windows.Forms.Label();
            this.lblReturnCashBase = new System.Windows.Forms.Label();
            this.chkMdc = new System.Windows.Forms.CheckBox();
            this.chkMdcChs = new System.Windows.Forms.CheckBox();
            this.imgDisposit = new System.Windows.Forms.ImageList(this.components);
            this.lblUnit = new System.Windows.Forms.Label();
            this.lblEffDay = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblMsg = new System.Windows.Forms.Label();
            this.chkIsFillCash = new System.Windows.Forms.CheckBox();
            this.lblAutoReturn = new System.Windows.Forms.Label();
            this.dtpAutoTime = new System.Windows.Forms.DateTimePicker();
            this.cboReturnOption = new System.Windows.Forms.ComboBox();
            this.lblOption = new System.Windows.Forms.Label();
            this.txtReturnCashBase = new CalmeVik.CSharp.Ctrl.NumEditBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkList = new System.Windows.Forms.ListView();
            this.label14 = new System.Windows.Forms.Label();
            this.chkIsSellMessageBox = new System.Windows.Forms.CheckBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.numMdcChsInCome = new CalmeVik.GBMMS.Ctrl.EditNumBox();
            this.numMdcInCome = new CalmeVik.GBMMS.Ctrl.EditNumBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtUnSelledDay = new CalmeVik.CSharp.Ctrl.NumEditBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblMember = new System.Windows.Forms.Label();
            this.nudMdcChsDoctor = new System.Windows.Forms.NumericUpDown();
            this.lblMdcChsDoctor = new System.Windows.Forms.Label();
            this.txtArriveEffectiveDay = new CalmeVik.CSharp.Ctrl.NumEditBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cboTicket = new System.Windows.Forms.ComboBox();
            this.cboReport = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.chkOutStorageNotSell = new System.Windows.Forms.CheckBox();
            this.chkInCountTogether = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label11 = new System.Windows.Forms.Label();
            this.nudBackUpTime = new System.Windows.Forms.DateTimePicker();
            this.label10 = new System.Windows.Forms.Label();
            this.nudPerDay = new System.Windows.Forms.NumericUpDown();
            this.lblCount = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.chkTime = new System.Windows.Forms.CheckBox();
            this.nudMaxFileCount = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            this.btnSelectPath = new System.Windows.Forms.Button();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.chkPathBAK = new System.Windows.Forms.CheckBox();
            this.chkIsDiscount = new System.Windows.Forms.CheckBox();
            this.lblDiscount = new System.Windows.Forms.Label();
            this.numDiscount = new System.Windows.Forms.NumericUpDown();
            this.lblDiscountUnit = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.chkSeller = new System.Windows.Forms.CheckBox();
            this.btnPic = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.tbcSet = new System.Windows.Forms.TabControl();
            this.tbpBase = new System.Windows.Forms.TabPage();
            this.tbpMemberDay = new System.Windows.Forms.TabPage();
            this.gpbMemberDay = new System.Windows.Forms.GroupBox();
            this.dgvMemberDay = new System.Windows.Forms.DataGridView();
            this.btnAdd = new System.Windows.Forms.Button();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.label18 = new System.Windows.Forms.Label();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.chkMemberDay = new System.Windows.Forms.CheckBox();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMdcChsDoctor)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPerDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxFileCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDiscount)).BeginInit();
            this.groupBox5.SuspendLayout();
            this.tbcSet.SuspendLayout();
            this.tbpBase.SuspendLayout();
            this.tbpMemberDay.SuspendLayout();
            this.gpbMemberDay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMemberDay)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // lblArriveEffectiveDay
            // 
            this.lblArriveEffectiveDay.AutoSize = true;
            this.lblArriveEffectiveDay.Location = new System.Drawing.Point(97, 108);
            this.lblArriveEffectiveDay.Name = "lblArriveEffectiveDay";
            this.lblArriveEffectiveDay.Size = new System.Drawing.Size(89, 12);
            this.lblArriveEffectiveDay.TabIndex = 2;
            this.lblArriveEffectiveDay.Text = "药品有效期提前";
            // 
            // lblReturnCashBase
            // 
            this.lblReturnCashBase.AutoSize = true;
            this.lblReturnCashBase.Location = new System.Drawing.Point(27, 25);
            this.lblReturnCashBase.Name = "lblReturnCashBase";
            this.lblReturnCashBase.Size = new System.Drawing.Size(77, 12);
            this.lblReturnCashBase.TabIndex = 3;
            this.lblReturnCashBase.Text = "积分返利基数";
            // 
            // chkMdc
            // 
            this.chkMdc.AutoSize = true;
            this.chkMdc.Location = new System.Drawing.Point(29, 104);
            this.chkMdc.Name = "chkMdc";
            this.chkMdc.Size = new System.Drawing.Size(48, 16);
            this.chkMdc.TabIndex = 4;
            this.chkMdc.Text = "药品";
            this.chkMdc.UseVisualStyleBackColor = true;
            this.chkMdc.CheckedChanged += new System.EventHandler(this.chkMdc_CheckedChanged);
            // 
            // chkMdcChs
            // 
            this.chkMdcChs.AutoSize = true;
            this.chkMdcChs.Location = new System.Drawing.Point(29, 30);
            this.chkMdcChs.Name = "chkMdcChs";
            this.chkMdcChs.Size = new System.Drawing.Size(48, 16);
            this.chkMdcChs.TabIndex = 5;
            this.chkMdcChs.Text = "中药";
            this.chkMdcChs.UseVisualStyleBackColor = true;
            this.chkMdcChs.CheckedChanged += new System.EventHandler(this.chkMdcChs_CheckedChanged);
            // 
            // imgDisposit
            // 
            this.imgDisposit.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgDisposit.ImageSize = new System.Drawing.Size(16, 16);
            this.imgDisposit.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new System.Drawing.Point(232, 25);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(35, 12);
            this.lblUnit.TabIndex = 7;
            this.lblUnit.Text = "分/元";
            // 
            // lblEffDay
            // 
            this.lblEffDay.AutoSize = true;
            this.lblEffDay.Location = new System.Drawing.Point(285, 105);
            this.lblEffDay.Name = "lblEffDay";
            this.lblEffDay.Size = new System.Drawing.Size(65, 12);
            this.lblEffDay.TabIndex = 8;
            this.lblEffDay.Text = "天统计提示";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(529, 619);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 31);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(657, 619);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 31);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblMsg);
            this.groupBox1.Controls.Add(this.chkIsFillCash);
            this.groupBox1.Controls.Add(this.lblAutoReturn);
            this.groupBox1.Controls.Add(this.dtpAutoTime);
            this.groupBox1.Controls.Add(this.cboReturnOption);
            this.groupBox1.Controls.Add(this.lblOption);
            this.groupBox1.Controls.Add(this.txtReturnCashBase);
            this.groupBox1.Controls.Add(this.lblReturnCashBase);
            this.groupBox1.Controls.Add(this.lblUnit);
            this.groupBox1.Location = new System.Drawing.Point(410, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(336, 245);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "会员积分";
            // 
            // lblMsg
            // 
            this.lblMsg.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblMsg.ForeColor = System.Drawing.Color.Navy;
            this.lblMsg.Location = new System.Drawing.Point(43, 144);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(269, 32);
            this.lblMsg.TabIndex = 16;
            this.lblMsg.Text = "（会员卡记帐：会员卡内余额不足的情况下，记为负数并完成结算。）";
            // 
            // chkIsFillCash
            // 
            this.chkIsFillCash.AutoSize = true;
            this.chkIsFillCash.Location = new System.Drawing.Point(29, 125);
            this.chkIsFillCash.Name = "chkIsFillCash";
            this.chkIsFillCash.Size = new System.Drawing.Size(84, 16);
            this.chkIsFillCash.TabIndex = 14;
            this.chkIsFillCash.Text = "会员卡记帐";
            this.chkIsFillCash.UseVisualStyleBackColor = true;
            // 
            // lblAutoReturn
            // 
            this.lblAutoReturn.AutoSize = true;
            this.lblAutoReturn.Location = new System.Drawing.Point(27, 89);
            this.lblAutoReturn.Name = "lblAutoReturn";
            this.lblAutoReturn.Size = new System.Drawing.Size(77, 12);
            this.lblAutoReturn.TabIndex = 13;
            this.lblAutoReturn.Text = "系统自动时间";
            // 
            // dtpAutoTime
            // 
            this.dtpAutoTime.CustomFormat = "MM月dd日";
            this.dtpAutoTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpAutoTime.Location = new System.Drawing.Point(116, 89);
            this.dtpAutoTime.Name = "dtpAutoTime";
            this.dtpAutoTime.Size = new System.Drawing.Size(100, 21);
            this.dtpAutoTime.TabIndex = 12;
            // 
            // cboReturnOption
            // 
            this.cboReturnOption.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboReturnOption.FormattingEnabled = true;
            this.cboReturnOption.Items.AddRange(new object[] {
            "手工",
            "系统自动"});
            this.cboReturnOption.Location = new System.Drawing.Point(116, 57);
            this.cboReturnOption.Name = "cboReturnOption";
            this.cboReturnOption.Size = new System.Drawing.Size(100, 20);
            this.cboReturnOption.TabIndex = 11;
            this.cboReturnOption.SelectedIndexChanged += new System.EventHandler(this.cboReturnOption_SelectedIndexChanged);
            // 
            // lblOption
            // 
            this.lblOption.AutoSize = true;
            this.lblOption.Location = new System.Drawing.Point(27, 57);
            this.lblOption.Name = "lblOption";
            this.lblOption.Size = new System.Drawing.Size(53, 12);
            this.lblOption.TabIndex = 10;
            this.lblOption.Text = "返利操作";
            // 
            // txtReturnCashBase
            // 
            this.txtReturnCashBase.Location = new System.Drawing.Point(116, 25);
            this.txtReturnCashBase.Name = "txtReturnCashBase";
            this.txtReturnCashBase.Size = new System.Drawing.Size(100, 21);
            this.txtReturnCashBase.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkList);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.chkIsSellMessageBox);
            this.groupBox2.Controls.Add(this.groupBox6);
            this.groupBox2.Controls.Add(this.numMdcChsInCome);
            this.groupBox2.Controls.Add(this.numMdcInCome);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.txtUnSelledDay);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.lblMember);
            this.groupBox2.Controls.Add(this.nudMdcChsDoctor);
            this.groupBox2.Controls.Add(this.lblMdcChsDoctor);
            this.groupBox2.Controls.Add(this.chkMdcChs);
            this.groupBox2.Controls.Add(this.chkMdc);
            this.groupBox2.Controls.Add(this.lblArriveEffectiveDay);
            this.groupBox2.Controls.Add(this.txtArriveEffectiveDay);
            this.groupBox2.Controls.Add(this.lblEffDay);
            this.groupBox2.Location = new System.Drawing.Point(14, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(372, 305);
            this.groupBox2.TabIndex = 12;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "经营范围";
            // 
            // chkList
            // 
            this.chkList.CheckBoxes = true;
            this.chkList.Location = new System.Drawing.Point(143, 201);
            this.chkList.Name = "chkList";
            this.chkList.Size = new System.Drawing.Size(211, 95);
            this.chkList.TabIndex = 187;
            this.chkList.UseCompatibleStateImageBehavior = false;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(46, 230);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(91, 39);
            this.label14.TabIndex = 186;
            this.label14.Text = "如：处方药品类，特殊药品类\r\n\r\n";
            // 
            // chkIsSellMessageBox
            // 
            this.chkIsSellMessageBox.Location = new System.Drawing.Point(29, 199);
            this.chkIsSellMessageBox.Name = "chkIsSellMessageBox";
            this.chkIsSellMessageBox.Size = new System.Drawing.Size(115, 28);
            this.chkIsSellMessageBox.TabIndex = 185;
            this.chkIsSellMessageBox.Text = "销售时是否提示登记";
            this.chkIsSellMessageBox.UseVisualStyleBackColor = true;
            this.chkIsSellMessageBox.CheckedChanged += new System.EventHandler(this.chkIsSellMessageBox_CheckedChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Location = new System.Drawing.Point(12, 189);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(350, 3);
            this.groupBox6.TabIndex = 184;
            this.groupBox6.TabStop = false;
            // 
            // numMdcChsInCome
            // 
            this.numMdcChsInCome.BackColor = System.Drawing.Color.White;
            this.numMdcChsInCome.DecimalLength = 2;
            this.numMdcChsInCome.Enabled = false;
            this.numMdcChsInCome.FoucDownContrl = null;
            this.numMdcChsInCome.FoucEnterContrl = null;
            this.numMdcChsInCome.FoucLeftContrl = null;
            this.numMdcChsInCome.FoucRightContrl = null;
            this.numMdcChsInCome.FoucUpContrl = null;
            this.numMdcChsInCome.Location = new System.Drawing.Point(192, 71);
            this.numMdcChsInCome.Name = "numMdcChsInCome";
            this.numMdcChsInCome.Size = new System.Drawing.Size(52, 21);
            this.numMdcChsInCome.TabIndex = 181;
            this.numMdcChsInCome.Text = "1.30";
            // 
            // numMdcInCome
            // 
            this.numMdcInCome.BackColor = System.Drawing.Color.White;
            this.numMdcInCome.DecimalLength = 2;
            this.numMdcInCome.FoucDownContrl = null;
            this.numMdcInCome.FoucEnterContrl = null;
            this.numMdcInCome.FoucLeftContrl = null;
            this.numMdcInCome.FoucRightContrl = null;
            this.numMdcInCome.FoucUpContrl = null;
            this.numMdcInCome.Location = new System.Drawing.Point(192, 158);
            this.numMdcInCome.Name = "numMdcInCome";
            this.numMdcInCome.Size = new System.Drawing.Size(52, 21);
            this.numMdcInCome.TabIndex = 180;
            this.numMdcInCome.Text = "1.30";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(99, 161);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(77, 12);
            this.label13.TabIndex = 16;
            this.label13.Text = "售价利润系数";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(99, 74);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(77, 12);
            this.label12.TabIndex = 15;
            this.label12.Text = "售价利润系数";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(285, 136);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 14;
            this.label5.Text = "天统计提示";
            // 
            // txtUnSelledDay
            // 
            this.txtUnSelledDay.Location = new System.Drawing.Point(192, 127);
            this.txtUnSelledDay.Name = "txtUnSelledDay";
            this.txtUnSelledDay.Size = new System.Drawing.Size(87, 21);
            this.txtUnSelledDay.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(97, 136);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "药品滞销";
            // 
            // lblMember
            // 
            this.lblMember.AutoSize = true;
            this.lblMember.Location = new System.Drawing.Point(97, 48);
            this.lblMember.Name = "lblMember";
            this.lblMember.Size = new System.Drawing.Size(257, 12);
            this.lblMember.TabIndex = 11;
            this.lblMember.Text = "（坐堂处方中药零售价=中药售价 X 坐堂系数）";
            // 
            // nudMdcChsDoctor
            // 
            this.nudMdcChsDoctor.DecimalPlaces = 2;
            this.nudMdcChsDoctor.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudMdcChsDoctor.Location = new System.Drawing.Point(192, 24);
            this.nudMdcChsDoctor.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudMdcChsDoctor.Name = "nudMdcChsDoctor";
            this.nudMdcChsDoctor.Size = new System.Drawing.Size(87, 21);
            this.nudMdcChsDoctor.TabIndex = 10;
            this.nudMdcChsDoctor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudMdcChsDoctor.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // lblMdcChsDoctor
            // 
            this.lblMdcChsDoctor.AutoSize = true;
            this.lblMdcChsDoctor.Location = new System.Drawing.Point(97, 31);
            this.lblMdcChsDoctor.Name = "lblMdcChsDoctor";
            this.lblMdcChsDoctor.Size = new System.Drawing.Size(77, 12);
            this.lblMdcChsDoctor.TabIndex = 9;
            this.lblMdcChsDoctor.Text = "中医坐堂系数";
            // 
            // txtArriveEffectiveDay
            // 
            this.txtArriveEffectiveDay.Location = new System.Drawing.Point(192, 99);
            this.txtArriveEffectiveDay.Name = "txtArriveEffectiveDay";
            this.txtArriveEffectiveDay.Size = new System.Drawing.Size(87, 21);
            this.txtArriveEffectiveDay.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.cboTicket);
            this.groupBox3.Controls.Add(this.cboReport);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(14, 317);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(372, 120);
            this.groupBox3.TabIndex = 14;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "打印设置";
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.Color.Navy;
            this.label6.Location = new System.Drawing.Point(230, 53);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(102, 34);
            this.label6.TabIndex = 8;
            this.label6.Text = "纸张宽度：58mm,78mm,120mm";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Navy;
            this.label4.Location = new System.Drawing.Point(232, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "纸张：A4";
            // 
            // cboTicket
            // 
            this.cboTicket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTicket.FormattingEnabled = true;
            this.cboTicket.Location = new System.Drawing.Point(99, 51);
            this.cboTicket.Name = "cboTicket";
            this.cboTicket.Size = new System.Drawing.Size(125, 20);
            this.cboTicket.TabIndex = 5;
            // 
            // cboReport
            // 
            this.cboReport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboReport.FormattingEnabled = true;
            this.cboReport.Location = new System.Drawing.Point(99, 24);
            this.cboReport.Name = "cboReport";
            this.cboReport.Size = new System.Drawing.Size(125, 20);
            this.cboReport.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(27, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "零售小票";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "报表打印机";
            // 
            // chkOutStorageNotSell
            // 
            this.chkOutStorageNotSell.AutoSize = true;
            this.chkOutStorageNotSell.Location = new System.Drawing.Point(494, 26);
            this.chkOutStorageNotSell.Name = "chkOutStorageNotSell";
            this.chkOutStorageNotSell.Size = new System.Drawing.Size(156, 16);
            this.chkOutStorageNotSell.TabIndex = 10;
            this.chkOutStorageNotSell.Text = "出库记录不纳入销售统计";
            this.chkOutStorageNotSell.UseVisualStyleBackColor = true;
            // 
            // chkInCountTogether
            // 
            this.chkInCountTogether.AutoSize = true;
            this.chkInCountTogether.Location = new System.Drawing.Point(494, 60);
            this.chkInCountTogether.Name = "chkInCountTogether";
            this.chkInCountTogether.Size = new System.Drawing.Size(156, 16);
            this.chkInCountTogether.TabIndex = 9;
            this.chkInCountTogether.Text = "入库数量可与负库存相抵";
            this.chkInCountTogether.UseVisualStyleBackColor = true;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label11);
            this.groupBox4.Controls.Add(this.nudBackUpTime);
            this.groupBox4.Controls.Add(this.label10);
            this.groupBox4.Controls.Add(this.nudPerDay);
            this.groupBox4.Controls.Add(this.lblCount);
            this.groupBox4.Controls.Add(this.label7);
            this.groupBox4.Controls.Add(this.chkTime);
            this.groupBox4.Controls.Add(this.nudMaxFileCount);
            this.groupBox4.Controls.Add(this.label8);
            this.groupBox4.Controls.Add(this.btnSelectPath);
            this.groupBox4.Controls.Add(this.txtPath);
            this.groupBox4.Controls.Add(this.chkPathBAK);
            this.groupBox4.Location = new System.Drawing.Point(410, 258);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(336, 179);
            this.groupBox4.TabIndex = 15;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "数据库备份设置";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(265, 91);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 12;
            this.label11.Text = "后备份一次";
            // 
            // nudBackUpTime
            // 
            this.nudBackUpTime.CustomFormat = "HH:mm";
            this.nudBackUpTime.Enabled = false;
            this.nudBackUpTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.nudBackUpTime.Location = new System.Drawing.Point(199, 87);
            this.nudBackUpTime.Name = "nudBackUpTime";
            this.nudBackUpTime.ShowUpDown = true;
            this.nudBackUpTime.Size = new System.Drawing.Size(60, 21);
            this.nudBackUpTime.TabIndex = 11;
            this.nudBackUpTime.Value = new System.DateTime(2012, 3, 3, 23, 1, 0, 0);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(176, 92);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(17, 12);
            this.label10.TabIndex = 10;
            this.label10.Text = "天";
            // 
            // nudPerDay
            // 
            this.nudPerDay.Enabled = false;
            this.nudPerDay.Location = new System.Drawing.Point(130, 87);
            this.nudPerDay.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.nudPerDay.Name = "nudPerDay";
            this.nudPerDay.Size = new System.Drawing.Size(40, 21);
            this.nudPerDay.TabIndex = 9;
            this.nudPerDay.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.Location = new System.Drawing.Point(244, 129);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(17, 12);
            this.lblCount.TabIndex = 8;
            this.lblCount.Text = "个";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(97, 89);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(29, 12);
            this.label7.TabIndex = 7;
            this.label7.Text = "每隔";
            // 
            // chkTime
            // 
            this.chkTime.AutoSize = true;
            this.chkTime.Enabled = false;
            this.chkTime.Location = new System.Drawing.Point(98, 53);
            this.chkTime.Name = "chkTime";
            this.chkTime.Size = new System.Drawing.Size(72, 16);
            this.chkTime.TabIndex = 6;
            this.chkTime.Text = "定时备份";
            this.chkTime.UseVisualStyleBackColor = true;
            this.chkTime.CheckedChanged += new System.EventHandler(this.chkTime_CheckedChanged);
            // 
            // nudMaxFileCount
            // 
            this.nudMaxFileCount.Enabled = false;
            this.nudMaxFileCount.Location = new System.Drawing.Point(199, 120);
            this.nudMaxFileCount.Maximum = new decimal(new int[] {
            8,
            0,
            0,
            0});
            this.nudMaxFileCount.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudMaxFileCount.Name = "nudMaxFileCount";
            this.nudMaxFileCount.Size = new System.Drawing.Size(39, 21);
            this.nudMaxFileCount.TabIndex = 5;
            this.nudMaxFileCount.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(97, 129);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(101, 12);
            this.label8.TabIndex = 4;
            this.label8.Text = "备份文件个数最多";
            // 
            // btnSelectPath
            // 
            this.btnSelectPath.Location = new System.Drawing.Point(299, 20);
            this.btnSelectPath.Name = "btnSelectPath";
            this.btnSelectPath.Size = new System.Drawing.Size(31, 23);
            this.btnSelectPath.TabIndex = 2;
            this.btnSelectPath.Text = "...";
            this.btnSelectPath.UseVisualStyleBackColor = true;
            this.btnSelectPath.Click += new System.EventHandler(this.btnSelectPath_Click);
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(98, 22);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(195, 21);
            this.txtPath.TabIndex = 1;
            // 
            // chkPathBAK
            // 
            this.chkPathBAK.AutoSize = true;
            this.chkPathBAK.Location = new System.Drawing.Point(29, 24);
            this.chkPathBAK.Name = "chkPathBAK";
            this.chkPathBAK.Size = new System.Drawing.Size(72, 16);
            this.chkPathBAK.TabIndex = 0;
            this.chkPathBAK.Text = "指定路径";
            this.chkPathBAK.UseVisualStyleBackColor = true;
            this.chkPathBAK.CheckedChanged += new System.EventHandler(this.chkPathBAK_CheckedChanged);
            // 
            // chkIsDiscount
            // 
            this.chkIsDiscount.AutoSize = true;
            this.chkIsDiscount.Location = new System.Drawing.Point(48, 49);
            this.chkIsDiscount.Name = "chkIsDiscount";
            this.chkIsDiscount.Size = new System.Drawing.Size(168, 16);
            this.chkIsDiscount.TabIndex = 11;
            this.chkIsDiscount.Text = "零售修改应付总价平摊打折\r\n";
            this.chkIsDiscount.UseVisualStyleBackColor = true;
            // 
            // lblDiscount
            // 
            this.lblDiscount.AutoSize = true;
            this.lblDiscount.Location = new System.Drawing.Point(43, 26);
            this.lblDiscount.Name = "lblDiscount";
            this.lblDiscount.Size = new System.Drawing.Size(101, 12);
            this.lblDiscount.TabIndex = 15;
            this.lblDiscount.Text = "允许零售最低折扣";
            // 
            // numDiscount
            // 
            this.numDiscount.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.numDiscount.Location = new System.Drawing.Point(150, 17);
            this.numDiscount.Name = "numDiscount";
            this.numDiscount.Size = new System.Drawing.Size(49, 21);
            this.numDiscount.TabIndex = 16;
            this.numDiscount.Value = new decimal(new int[] {
            90,
            0,
            0,
            0});
            // 
            // lblDiscountUnit
            // 
            this.lblDiscountUnit.AutoSize = true;
            this.lblDiscountUnit.Location = new System.Drawing.Point(205, 26);
            this.lblDiscountUnit.Name = "lblDiscountUnit";
            this.lblDiscountUnit.Size = new System.Drawing.Size(11, 12);
            this.lblDiscountUnit.TabIndex = 17;
            this.lblDiscountUnit.Text = "%";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.chkSeller);
            this.groupBox5.Controls.Add(this.lblDiscountUnit);
            this.groupBox5.Controls.Add(this.chkIsDiscount);
            this.groupBox5.Controls.Add(this.numDiscount);
            this.groupBox5.Controls.Add(this.lblDiscount);
            this.groupBox5.Controls.Add(this.chkOutStorageNotSell);
            this.groupBox5.Controls.Add(this.chkInCountTogether);
            this.groupBox5.Location = new System.Drawing.Point(14, 443);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(731, 100);
            this.groupBox5.TabIndex = 16;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "其他设置";
            // 
            // chkSeller
            // 
            this.chkSeller.AutoSize = true;
            this.chkSeller.Location = new System.Drawing.Point(48, 71);
            this.chkSeller.Name = "chkSeller";
            this.chkSeller.Size = new System.Drawing.Size(156, 16);
            this.chkSeller.TabIndex = 18;
            this.chkSeller.Text = "零售销售人员默认营业员";
            this.chkSeller.UseVisualStyleBackColor = true;
            // 
            // btnPic
            // 
            this.btnPic.Location = new System.Drawing.Point(37, 619);
            this.btnPic.Name = "btnPic";
            this.btnPic.Size = new System.Drawing.Size(83, 31);
            this.btnPic.TabIndex = 17;
            this.btnPic.Text = "登陆背景图";
            this.btnPic.UseVisualStyleBackColor = true;
            this.btnPic.Click += new System.EventHandler(this.btnPic_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(132, 619);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 31);
            this.btnClear.TabIndex = 18;
            this.btnClear.Text = "默认背景图";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.label9.ForeColor = System.Drawing.Color.Navy;
            this.label9.Location = new System.Drawing.Point(37, 599);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(125, 12);
            this.label9.TabIndex = 19;
            this.label9.Text = "图片尺寸： 510 * 320";
            // 
            // tbcSet
            // 
            this.tbcSet.Controls.Add(this.tbpBase);
            this.tbcSet.Controls.Add(this.tbpMemberDay);
            this.tbcSet.Location = new System.Drawing.Point(12, 12);
            this.tbcSet.Name = "tbcSet";
            this.tbcSet.SelectedIndex = 0;
            this.tbcSet.Size = new System.Drawing.Size(768, 582);
            this.tbcSet.TabIndex = 20;
            // 
            // tbpBase
            // 
            this.tbpBase.Controls.Add(this.groupBox2);
            this.tbpBase.Controls.Add(this.groupBox1);
            this.tbpBase.Controls.Add(this.groupBox3);
            this.tbpBase.Controls.Add(this.groupBox4);
            this.tbpBase.Controls.Add(this.groupBox5);
            this.tbpBase.Location = new System.Drawing.Point(4, 21);
            this.tbpBase.Name = "tbpBase";
            this.tbpBase.Padding = new System.Windows.Forms.Padding(3);
            this.tbpBase.Size = new System.Drawing.Size(760, 557);
            this.tbpBase.TabIndex = 0;
            this.tbpBase.Text = "基本参数";
            this.tbpBase.UseVisualStyleBackColor = true;
            // 
            // tbpMemberDay
            // 
            this.tbpMemberDay.Controls.Add(this.gpbMemberDay);
            this.tbpMemberDay.Controls.Add(this.label20);
            this.tbpMemberDay.Controls.Add(this.chkMemberDay);
            this.tbpMemberDay.Location = new System.Drawing.Point(4, 21);
            this.tbpMemberDay.Name = "tbpMemberDay";
            this.tbpMemberDay.Padding = new System.Windows.Forms.Padding(3);
            this.tbpMemberDay.Size = new System.Drawing.Size(760, 557);
            this.tbpMemberDay.TabIndex = 1;
            this.tbpMemberDay.Text = "会员日";
            this.tbpMemberDay.UseVisualStyleBackColor = true;
            // 
            // gpbMemberDay
            // 
            this.gpbMemberDay.Controls.Add(this.dgvMemberDay);
            this.gpbMemberDay.Controls.Add(this.btnAdd);
            this.gpbMemberDay.Controls.Add(this.dtpEnd);
            this.gpbMemberDay.Controls.Add(this.label18);
            this.gpbMemberDay.Controls.Add(this.dtpStartDate);
            this.gpbMemberDay.Controls.Add(this.label19);
            this.gpbMemberDay.Location = new System.Drawing.Point(19, 55);
            this.gpbMemberDay.Name = "gpbMemberDay";
            this.gpbMemberDay.Size = new System.Drawing.Size(723, 478);
            this.gpbMemberDay.TabIndex = 8;
            this.gpbMemberDay.TabStop = false;
            // 
            // dgvMemberDay
            // 
            this.dgvMemberDay.AllowUserToAddRows = false;
            this.dgvMemberDay.AllowUserToDeleteRows = false;
            this.dgvMemberDay.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvMemberDay.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMemberDay.Location = new System.Drawing.Point(16, 81);
            this.dgvMemberDay.Name = "dgvMemberDay";
            this.dgvMemberDay.ReadOnly = true;
            this.dgvMemberDay.RowTemplate.Height = 23;
            this.dgvMemberDay.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvMemberDay.Size = new System.Drawing.Size(688, 374);
            this.dgvMemberDay.TabIndex = 5;
            this.dgvMemberDay.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvMemberDay_CellClick);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(566, 24);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // dtpEnd
            // 
            this.dtpEnd.CustomFormat = "yyyy-MM-dd";
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new System.Drawing.Point(371, 26);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(98, 21);
            this.dtpEnd.TabIndex = 3;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(276, 35);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(89, 12);
            this.label18.TabIndex = 2;
            this.label18.Text = "会员日结束日期";
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.CustomFormat = "yyyy-MM-dd";
            this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStartDate.Location = new System.Drawing.Point(123, 26);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(98, 21);
            this.dtpStartDate.TabIndex = 1;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(28, 35);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(89, 12);
            this.label19.TabIndex = 0;
            this.label19.Text = "会员日开始日期";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.ForeColor = System.Drawing.Color.Navy;
            this.label20.Location = new System.Drawing.Point(163, 25);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(293, 12);
            this.label20.TabIndex = 7;
            this.label20.Text = "开启会员日后，会员折扣只在添加的时间内消费有效。";
            // 
            // chkMemberDay
            // 
            this.chkMemberDay.AutoSize = true;
            this.chkMemberDay.Location = new System.Drawing.Point(49, 24);
            this.chkMemberDay.Name = "chkMemberDay";
            this.chkMemberDay.Size = new System.Drawing.Size(84, 16);
            this.chkMemberDay.TabIndex = 6;
            this.chkMemberDay.Text = "开启会员日";
            this.chkMemberDay.UseVisualStyleBackColor = true;
            this.chkMemberDay.CheckedChanged += new System.EventHandler(this.chkMemberDay_CheckedChanged);
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // DispositionFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 656);
            this.Controls.Add(this.tbcSet);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnPic);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DispositionFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "参数设置";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMdcChsDoctor)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPerDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxFileCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numDiscount)).EndInit();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tbcSet.ResumeLayout(false);
            this.tbpBase.ResumeLayout(false);
            this.tbpMemberDay.ResumeLayout(false);
            this.tbpMemberDay.PerformLayout();
            this.gpbMemberDay.ResumeLayout(false);
            this.gpbMemberDay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMemberDay)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tbcSet;
        private System.Windows.Forms.TabPage tbpBase;
        private System.Windows.Forms.TabPage tbpMemberDay;
        private System.Windows.Forms.GroupBox gpbMemberDay;
        private System.Windows.Forms.DataGridView dgvMemberDay;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.CheckBox chkMemberDay;
        private System.Windows.Forms.ErrorProvider err;
    }
}
