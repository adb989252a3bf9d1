namespace CalmeVik.GBMMS.Windows.TakeMedicine
{
    partial class TakeMedicineFrm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TakeMedicineFrm));
            this.scpMain = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvPatientInfo = new System.Windows.Forms.DataGridView();
            this.pnlMid = new System.Windows.Forms.Panel();
            this.chkAutoRefresh = new System.Windows.Forms.CheckBox();
            this.gpbAutoRefresh = new System.Windows.Forms.GroupBox();
            this.rdoMdc = new System.Windows.Forms.RadioButton();
            this.rdoMdcChs = new System.Windows.Forms.RadioButton();
            this.rdoAll = new System.Windows.Forms.RadioButton();
            this.pnlButton = new System.Windows.Forms.Panel();
            this.lblPaientMSG = new System.Windows.Forms.Label();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.txtPatientInfoChsCode = new System.Windows.Forms.TextBox();
            this.cboPatientInfoChsCode = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.pnlRightButtom = new System.Windows.Forms.Panel();
            this.tabSellMdc = new System.Windows.Forms.TabControl();
            this.tabMdcPage = new System.Windows.Forms.TabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.dgvSellList = new System.Windows.Forms.DataGridView();
            this.tabMdcChsPage = new System.Windows.Forms.TabPage();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.dgvSellChsList = new System.Windows.Forms.DataGridView();
            this.pnlRightMid = new System.Windows.Forms.Panel();
            this.lblTakeState = new System.Windows.Forms.Label();
            this.lblMdcNo = new System.Windows.Forms.Label();
            this.lblMdcChsNo = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lblPatientID = new System.Windows.Forms.Label();
            this.lblAmountUnit = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.lblRHPSAmount = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.lblSubjectType = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.lblReviewDruggist = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.lblAllocateDruggist = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.lblDoctor = new System.Windows.Forms.Label();
            this.lblDialog = new System.Windows.Forms.Label();
            this.lblAge = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.lblSex = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.lblIllness = new System.Windows.Forms.Label();
            this.lblRHPS_NO = new System.Windows.Forms.Label();
            this.pnlRightTop = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnTackMdc = new System.Windows.Forms.Button();
            this.txtID = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.trmAuto = new System.Windows.Forms.Timer(this.components);
            this.scpMain.Panel1.SuspendLayout();
            this.scpMain.Panel2.SuspendLayout();
            this.scpMain.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPatientInfo)).BeginInit();
            this.pnlMid.SuspendLayout();
            this.gpbAutoRefresh.SuspendLayout();
            this.pnlButton.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.pnlRightButtom.SuspendLayout();
            this.tabSellMdc.SuspendLayout();
            this.tabMdcPage.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSellList)).BeginInit();
            this.tabMdcChsPage.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel13.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSellChsList)).BeginInit();
            this.pnlRightMid.SuspendLayout();
            this.pnlRightTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // scpMain
            // 
            this.scpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scpMain.Location = new System.Drawing.Point(0, 0);
            this.scpMain.Name = "scpMain";
            // 
            // scpMain.Panel1
            // 
            this.scpMain.Panel1.Controls.Add(this.panel1);
            this.scpMain.Panel1.Controls.Add(this.pnlMid);
            this.scpMain.Panel1.Controls.Add(this.pnlButton);
            this.scpMain.Panel1.Controls.Add(this.pnlTop);
            // 
            // scpMain.Panel2
            // 
            this.scpMain.Panel2.Controls.Add(this.pnlRightButtom);
            this.scpMain.Panel2.Controls.Add(this.pnlRightMid);
            this.scpMain.Panel2.Controls.Add(this.pnlRightTop);
            this.scpMain.Size = new System.Drawing.Size(1028, 596);
            this.scpMain.SplitterDistance = 341;
            this.scpMain.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvPatientInfo);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 201);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(341, 355);
            this.panel1.TabIndex = 3;
            // 
            // dgvPatientInfo
            // 
            this.dgvPatientInfo.AllowUserToAddRows = false;
            this.dgvPatientInfo.AllowUserToDeleteRows = false;
            this.dgvPatientInfo.BackgroundColor = System.Drawing.Color.White;
            this.dgvPatientInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvPatientInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPatientInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPatientInfo.Location = new System.Drawing.Point(0, 0);
            this.dgvPatientInfo.MultiSelect = false;
            this.dgvPatientInfo.Name = "dgvPatientInfo";
            this.dgvPatientInfo.ReadOnly = true;
            this.dgvPatientInfo.RowTemplate.Height = 23;
            this.dgvPatientInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPatientInfo.Size = new System.Drawing.Size(341, 355);
            this.dgvPatientInfo.TabIndex = 1;
            this.dgvPatientInfo.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPatientInfo_CellDoubleClick);
            // 
            // pnlMid
            // 
            this.pnlMid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlMid.Controls.Add(this.chkAutoRefresh);
            this.pnlMid.Controls.Add(this.gpbAutoRefresh);
            this.pnlMid.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlMid.Location = new System.Drawing.Point(0, 91);
            this.pnlMid.Name = "pnlMid";
            this.pnlMid.Size = new System.Drawing.Size(341, 110);
            this.pnlMid.TabIndex = 2;
            // 
            // chkAutoRefresh
            // 
            this.chkAutoRefresh.AutoSize = true;
            this.chkAutoRefresh.Location = new System.Drawing.Point(42, 12);
            this.chkAutoRefresh.Name = "chkAutoRefresh";
            this.chkAutoRefresh.Size = new System.Drawing.Size(72, 16);
            this.chkAutoRefresh.TabIndex = 5;
            this.chkAutoRefresh.Text = "自动刷新";
            this.chkAutoRefresh.UseVisualStyleBackColor = true;
            this.chkAutoRefresh.CheckedChanged += new System.EventHandler(this.chkAutoRefresh_CheckedChanged);
            // 
            // gpbAutoRefresh
            // 
            this.gpbAutoRefresh.Controls.Add(this.rdoMdc);
            this.gpbAutoRefresh.Controls.Add(this.rdoMdcChs);
            this.gpbAutoRefresh.Controls.Add(this.rdoAll);
            this.gpbAutoRefresh.Enabled = false;
            this.gpbAutoRefresh.Location = new System.Drawing.Point(23, 14);
            this.gpbAutoRefresh.Name = "gpbAutoRefresh";
            this.gpbAutoRefresh.Size = new System.Drawing.Size(293, 84);
            this.gpbAutoRefresh.TabIndex = 4;
            this.gpbAutoRefresh.TabStop = false;
            // 
            // rdoMdc
            // 
            this.rdoMdc.AutoSize = true;
            this.rdoMdc.Location = new System.Drawing.Point(80, 22);
            this.rdoMdc.Name = "rdoMdc";
            this.rdoMdc.Size = new System.Drawing.Size(47, 16);
            this.rdoMdc.TabIndex = 3;
            this.rdoMdc.Text = "药品";
            this.rdoMdc.UseVisualStyleBackColor = true;
            // 
            // rdoMdcChs
            // 
            this.rdoMdcChs.AutoSize = true;
            this.rdoMdcChs.Location = new System.Drawing.Point(80, 41);
            this.rdoMdcChs.Name = "rdoMdcChs";
            this.rdoMdcChs.Size = new System.Drawing.Size(47, 16);
            this.rdoMdcChs.TabIndex = 1;
            this.rdoMdcChs.Text = "中药";
            this.rdoMdcChs.UseVisualStyleBackColor = true;
            // 
            // rdoAll
            // 
            this.rdoAll.AutoSize = true;
            this.rdoAll.Checked = true;
            this.rdoAll.Location = new System.Drawing.Point(80, 61);
            this.rdoAll.Name = "rdoAll";
            this.rdoAll.Size = new System.Drawing.Size(47, 16);
            this.rdoAll.TabIndex = 2;
            this.rdoAll.TabStop = true;
            this.rdoAll.Text = "全部";
            this.rdoAll.UseVisualStyleBackColor = true;
            // 
            // pnlButton
            // 
            this.pnlButton.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlButton.Controls.Add(this.lblPaientMSG);
            this.pnlButton.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButton.Location = new System.Drawing.Point(0, 556);
            this.pnlButton.Name = "pnlButton";
            this.pnlButton.Size = new System.Drawing.Size(341, 40);
            this.pnlButton.TabIndex = 1;
            // 
            // lblPaientMSG
            // 
            this.lblPaientMSG.AutoSize = true;
            this.lblPaientMSG.Location = new System.Drawing.Point(21, 15);
            this.lblPaientMSG.Name = "lblPaientMSG";
            this.lblPaientMSG.Size = new System.Drawing.Size(0, 12);
            this.lblPaientMSG.TabIndex = 0;
            // 
            // pnlTop
            // 
            this.pnlTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlTop.Controls.Add(this.txtPatientInfoChsCode);
            this.pnlTop.Controls.Add(this.cboPatientInfoChsCode);
            this.pnlTop.Controls.Add(this.label12);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(341, 91);
            this.pnlTop.TabIndex = 0;
            // 
            // txtPatientInfoChsCode
            // 
            this.txtPatientInfoChsCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtPatientInfoChsCode.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPatientInfoChsCode.Location = new System.Drawing.Point(54, 36);
            this.txtPatientInfoChsCode.Name = "txtPatientInfoChsCode";
            this.txtPatientInfoChsCode.Size = new System.Drawing.Size(120, 21);
            this.txtPatientInfoChsCode.TabIndex = 6;
            this.txtPatientInfoChsCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPatientInfoChsCode_KeyDown);
            // 
            // cboPatientInfoChsCode
            // 
            this.cboPatientInfoChsCode.DropDownWidth = 300;
            this.cboPatientInfoChsCode.FormattingEnabled = true;
            this.cboPatientInfoChsCode.Location = new System.Drawing.Point(54, 37);
            this.cboPatientInfoChsCode.Name = "cboPatientInfoChsCode";
            this.cboPatientInfoChsCode.Size = new System.Drawing.Size(137, 20);
            this.cboPatientInfoChsCode.TabIndex = 5;
            this.cboPatientInfoChsCode.SelectedIndexChanged += new System.EventHandler(this.cboPatientInfoChsCode_SelectedIndexChanged);
            this.cboPatientInfoChsCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboPatientInfoChsCode_KeyDown);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label12.ForeColor = System.Drawing.Color.Navy;
            this.label12.Location = new System.Drawing.Point(21, 20);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(109, 12);
            this.label12.TabIndex = 4;
            this.label12.Text = "输入患者拼音码：";
            // 
            // pnlRightButtom
            // 
            this.pnlRightButtom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlRightButtom.Controls.Add(this.tabSellMdc);
            this.pnlRightButtom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlRightButtom.Location = new System.Drawing.Point(0, 201);
            this.pnlRightButtom.Name = "pnlRightButtom";
            this.pnlRightButtom.Size = new System.Drawing.Size(683, 395);
            this.pnlRightButtom.TabIndex = 2;
            // 
            // tabSellMdc
            // 
            this.tabSellMdc.Controls.Add(this.tabMdcPage);
            this.tabSellMdc.Controls.Add(this.tabMdcChsPage);
            this.tabSellMdc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabSellMdc.Location = new System.Drawing.Point(0, 0);
            this.tabSellMdc.Name = "tabSellMdc";
            this.tabSellMdc.SelectedIndex = 0;
            this.tabSellMdc.Size = new System.Drawing.Size(679, 391);
            this.tabSellMdc.TabIndex = 13;
            this.tabSellMdc.SelectedIndexChanged += new System.EventHandler(this.tabSellMdc_SelectedIndexChanged);
            // 
            // tabMdcPage
            // 
            this.tabMdcPage.Controls.Add(this.panel5);
            this.tabMdcPage.ImageIndex = 12;
            this.tabMdcPage.Location = new System.Drawing.Point(4, 21);
            this.tabMdcPage.Name = "tabMdcPage";
            this.tabMdcPage.Padding = new System.Windows.Forms.Padding(3);
            this.tabMdcPage.Size = new System.Drawing.Size(671, 366);
            this.tabMdcPage.TabIndex = 0;
            this.tabMdcPage.Text = "药品处方";
            this.tabMdcPage.UseVisualStyleBackColor = true;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(665, 360);
            this.panel5.TabIndex = 19;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.panel8);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(665, 360);
            this.panel6.TabIndex = 19;
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.dgvSellList);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel8.Location = new System.Drawing.Point(0, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(665, 360);
            this.panel8.TabIndex = 6;
            // 
            // dgvSellList
            // 
            this.dgvSellList.AllowUserToAddRows = false;
            this.dgvSellList.BackgroundColor = System.Drawing.Color.White;
            this.dgvSellList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvSellList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSellList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSellList.Location = new System.Drawing.Point(0, 0);
            this.dgvSellList.MultiSelect = false;
            this.dgvSellList.Name = "dgvSellList";
            this.dgvSellList.ReadOnly = true;
            this.dgvSellList.RowTemplate.Height = 23;
            this.dgvSellList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSellList.Size = new System.Drawing.Size(665, 360);
            this.dgvSellList.TabIndex = 4;
            // 
            // tabMdcChsPage
            // 
            this.tabMdcChsPage.Controls.Add(this.panel9);
            this.tabMdcChsPage.ImageIndex = 10;
            this.tabMdcChsPage.Location = new System.Drawing.Point(4, 21);
            this.tabMdcChsPage.Name = "tabMdcChsPage";
            this.tabMdcChsPage.Padding = new System.Windows.Forms.Padding(3);
            this.tabMdcChsPage.Size = new System.Drawing.Size(671, 366);
            this.tabMdcChsPage.TabIndex = 1;
            this.tabMdcChsPage.Text = "中药处方";
            this.tabMdcChsPage.UseVisualStyleBackColor = true;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.panel13);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(3, 3);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(665, 360);
            this.panel9.TabIndex = 0;
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.dgvSellChsList);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel13.Location = new System.Drawing.Point(0, 0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(665, 360);
            this.panel13.TabIndex = 23;
            // 
            // dgvSellChsList
            // 
            this.dgvSellChsList.AllowUserToAddRows = false;
            this.dgvSellChsList.BackgroundColor = System.Drawing.Color.White;
            this.dgvSellChsList.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvSellChsList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSellChsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvSellChsList.Location = new System.Drawing.Point(0, 0);
            this.dgvSellChsList.MultiSelect = false;
            this.dgvSellChsList.Name = "dgvSellChsList";
            this.dgvSellChsList.ReadOnly = true;
            this.dgvSellChsList.RowTemplate.Height = 23;
            this.dgvSellChsList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvSellChsList.Size = new System.Drawing.Size(665, 360);
            this.dgvSellChsList.TabIndex = 21;
            // 
            // pnlRightMid
            // 
            this.pnlRightMid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlRightMid.Controls.Add(this.lblTakeState);
            this.pnlRightMid.Controls.Add(this.lblMdcNo);
            this.pnlRightMid.Controls.Add(this.lblMdcChsNo);
            this.pnlRightMid.Controls.Add(this.label2);
            this.pnlRightMid.Controls.Add(this.lblPatientID);
            this.pnlRightMid.Controls.Add(this.lblAmountUnit);
            this.pnlRightMid.Controls.Add(this.label19);
            this.pnlRightMid.Controls.Add(this.lblRHPSAmount);
            this.pnlRightMid.Controls.Add(this.label20);
            this.pnlRightMid.Controls.Add(this.lblSubjectType);
            this.pnlRightMid.Controls.Add(this.label22);
            this.pnlRightMid.Controls.Add(this.lblReviewDruggist);
            this.pnlRightMid.Controls.Add(this.label23);
            this.pnlRightMid.Controls.Add(this.lblAllocateDruggist);
            this.pnlRightMid.Controls.Add(this.label25);
            this.pnlRightMid.Controls.Add(this.lblDoctor);
            this.pnlRightMid.Controls.Add(this.lblDialog);
            this.pnlRightMid.Controls.Add(this.lblAge);
            this.pnlRightMid.Controls.Add(this.label26);
            this.pnlRightMid.Controls.Add(this.lblSex);
            this.pnlRightMid.Controls.Add(this.label27);
            this.pnlRightMid.Controls.Add(this.lblName);
            this.pnlRightMid.Controls.Add(this.label24);
            this.pnlRightMid.Controls.Add(this.lblIllness);
            this.pnlRightMid.Controls.Add(this.lblRHPS_NO);
            this.pnlRightMid.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRightMid.Location = new System.Drawing.Point(0, 91);
            this.pnlRightMid.Name = "pnlRightMid";
            this.pnlRightMid.Size = new System.Drawing.Size(683, 110);
            this.pnlRightMid.TabIndex = 1;
            // 
            // lblTakeState
            // 
            this.lblTakeState.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTakeState.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblTakeState.ForeColor = System.Drawing.Color.Red;
            this.lblTakeState.Location = new System.Drawing.Point(480, 30);
            this.lblTakeState.Name = "lblTakeState";
            this.lblTakeState.Size = new System.Drawing.Size(105, 43);
            this.lblTakeState.TabIndex = 36;
            this.lblTakeState.Text = "未取";
            this.lblTakeState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblTakeState.Visible = false;
            // 
            // lblMdcNo
            // 
            this.lblMdcNo.AutoSize = true;
            this.lblMdcNo.Location = new System.Drawing.Point(451, 91);
            this.lblMdcNo.Name = "lblMdcNo";
            this.lblMdcNo.Size = new System.Drawing.Size(17, 12);
            this.lblMdcNo.TabIndex = 35;
            this.lblMdcNo.Text = "XR";
            this.lblMdcNo.Visible = false;
            // 
            // lblMdcChsNo
            // 
            this.lblMdcChsNo.AutoSize = true;
            this.lblMdcChsNo.Location = new System.Drawing.Point(428, 91);
            this.lblMdcChsNo.Name = "lblMdcChsNo";
            this.lblMdcChsNo.Size = new System.Drawing.Size(17, 12);
            this.lblMdcChsNo.TabIndex = 34;
            this.lblMdcChsNo.Text = "ZR";
            this.lblMdcChsNo.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(183, 11);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 33;
            this.label2.Text = "患者编号";
            // 
            // lblPatientID
            // 
            this.lblPatientID.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblPatientID.Location = new System.Drawing.Point(239, 3);
            this.lblPatientID.Name = "lblPatientID";
            this.lblPatientID.Size = new System.Drawing.Size(100, 23);
            this.lblPatientID.TabIndex = 32;
            this.lblPatientID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAmountUnit
            // 
            this.lblAmountUnit.AutoSize = true;
            this.lblAmountUnit.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblAmountUnit.Location = new System.Drawing.Point(393, 1);
            this.lblAmountUnit.Name = "lblAmountUnit";
            this.lblAmountUnit.Size = new System.Drawing.Size(29, 19);
            this.lblAmountUnit.TabIndex = 31;
            this.lblAmountUnit.Text = "剂";
            this.lblAmountUnit.Visible = false;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(15, 13);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(53, 12);
            this.label19.TabIndex = 1;
            this.label19.Text = "处方编号";
            // 
            // lblRHPSAmount
            // 
            this.lblRHPSAmount.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRHPSAmount.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblRHPSAmount.Location = new System.Drawing.Point(347, 1);
            this.lblRHPSAmount.Name = "lblRHPSAmount";
            this.lblRHPSAmount.Size = new System.Drawing.Size(36, 23);
            this.lblRHPSAmount.TabIndex = 30;
            this.lblRHPSAmount.Text = "1";
            this.lblRHPSAmount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblRHPSAmount.Visible = false;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(39, 40);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(29, 12);
            this.label20.TabIndex = 2;
            this.label20.Text = "姓名";
            // 
            // lblSubjectType
            // 
            this.lblSubjectType.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSubjectType.Location = new System.Drawing.Point(347, 31);
            this.lblSubjectType.Name = "lblSubjectType";
            this.lblSubjectType.Size = new System.Drawing.Size(75, 22);
            this.lblSubjectType.TabIndex = 19;
            this.lblSubjectType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(149, 37);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(29, 12);
            this.label22.TabIndex = 3;
            this.label22.Text = "性别";
            // 
            // lblReviewDruggist
            // 
            this.lblReviewDruggist.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblReviewDruggist.Location = new System.Drawing.Point(347, 80);
            this.lblReviewDruggist.Name = "lblReviewDruggist";
            this.lblReviewDruggist.Size = new System.Drawing.Size(75, 22);
            this.lblReviewDruggist.TabIndex = 18;
            this.lblReviewDruggist.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(210, 37);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(29, 12);
            this.label23.TabIndex = 4;
            this.label23.Text = "年龄";
            // 
            // lblAllocateDruggist
            // 
            this.lblAllocateDruggist.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblAllocateDruggist.Location = new System.Drawing.Point(205, 80);
            this.lblAllocateDruggist.Name = "lblAllocateDruggist";
            this.lblAllocateDruggist.Size = new System.Drawing.Size(75, 22);
            this.lblAllocateDruggist.TabIndex = 17;
            this.lblAllocateDruggist.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(310, 37);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(29, 12);
            this.label25.TabIndex = 6;
            this.label25.Text = "科别";
            // 
            // lblDoctor
            // 
            this.lblDoctor.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDoctor.Location = new System.Drawing.Point(74, 81);
            this.lblDoctor.Name = "lblDoctor";
            this.lblDoctor.Size = new System.Drawing.Size(75, 22);
            this.lblDoctor.TabIndex = 16;
            this.lblDoctor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDialog
            // 
            this.lblDialog.AutoSize = true;
            this.lblDialog.Location = new System.Drawing.Point(18, 61);
            this.lblDialog.Name = "lblDialog";
            this.lblDialog.Size = new System.Drawing.Size(53, 12);
            this.lblDialog.TabIndex = 7;
            this.lblDialog.Text = "疾病名称";
            // 
            // lblAge
            // 
            this.lblAge.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblAge.Location = new System.Drawing.Point(239, 30);
            this.lblAge.Name = "lblAge";
            this.lblAge.Size = new System.Drawing.Size(41, 22);
            this.lblAge.TabIndex = 15;
            this.lblAge.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(39, 86);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(29, 12);
            this.label26.TabIndex = 8;
            this.label26.Text = "医师";
            // 
            // lblSex
            // 
            this.lblSex.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSex.Location = new System.Drawing.Point(181, 30);
            this.lblSex.Name = "lblSex";
            this.lblSex.Size = new System.Drawing.Size(23, 22);
            this.lblSex.TabIndex = 14;
            this.lblSex.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(149, 86);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(53, 12);
            this.label27.TabIndex = 9;
            this.label27.Text = "调剂人员";
            // 
            // lblName
            // 
            this.lblName.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblName.Location = new System.Drawing.Point(74, 32);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(75, 22);
            this.lblName.TabIndex = 13;
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(286, 86);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(53, 12);
            this.label24.TabIndex = 10;
            this.label24.Text = "审核人员";
            // 
            // lblIllness
            // 
            this.lblIllness.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblIllness.Location = new System.Drawing.Point(74, 55);
            this.lblIllness.Name = "lblIllness";
            this.lblIllness.Size = new System.Drawing.Size(348, 22);
            this.lblIllness.TabIndex = 12;
            this.lblIllness.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblRHPS_NO
            // 
            this.lblRHPS_NO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblRHPS_NO.Location = new System.Drawing.Point(74, 4);
            this.lblRHPS_NO.Name = "lblRHPS_NO";
            this.lblRHPS_NO.Size = new System.Drawing.Size(101, 22);
            this.lblRHPS_NO.TabIndex = 11;
            this.lblRHPS_NO.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlRightTop
            // 
            this.pnlRightTop.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlRightTop.Controls.Add(this.btnCancel);
            this.pnlRightTop.Controls.Add(this.btnTackMdc);
            this.pnlRightTop.Controls.Add(this.txtID);
            this.pnlRightTop.Controls.Add(this.label1);
            this.pnlRightTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlRightTop.Location = new System.Drawing.Point(0, 0);
            this.pnlRightTop.Name = "pnlRightTop";
            this.pnlRightTop.Size = new System.Drawing.Size(683, 91);
            this.pnlRightTop.TabIndex = 0;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(547, 27);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(86, 37);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnTackMdc
            // 
            this.btnTackMdc.Enabled = false;
            this.btnTackMdc.Location = new System.Drawing.Point(407, 27);
            this.btnTackMdc.Name = "btnTackMdc";
            this.btnTackMdc.Size = new System.Drawing.Size(86, 37);
            this.btnTackMdc.TabIndex = 9;
            this.btnTackMdc.Text = "已取药";
            this.btnTackMdc.UseVisualStyleBackColor = true;
            this.btnTackMdc.Click += new System.EventHandler(this.btnTackMdc_Click);
            // 
            // txtID
            // 
            this.txtID.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtID.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtID.Location = new System.Drawing.Point(75, 49);
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(231, 21);
            this.txtID.TabIndex = 8;
            this.txtID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtID_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.Color.Navy;
            this.label1.Location = new System.Drawing.Point(15, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(291, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "输入收费单号、处方编号、消费单号、患者编号：";
            // 
            // trmAuto
            // 
            this.trmAuto.Interval = 30000;
            this.trmAuto.Tick += new System.EventHandler(this.trmAuto_Tick);
            // 
            // TakeMedicineFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1028, 596);
            this.Controls.Add(this.scpMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TakeMedicineFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "取药";
            this.scpMain.Panel1.ResumeLayout(false);
            this.scpMain.Panel2.ResumeLayout(false);
            this.scpMain.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPatientInfo)).EndInit();
            this.pnlMid.ResumeLayout(false);
            this.pnlMid.PerformLayout();
            this.gpbAutoRefresh.ResumeLayout(false);
            this.gpbAutoRefresh.PerformLayout();
            this.pnlButton.ResumeLayout(false);
            this.pnlButton.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            this.pnlRightButtom.ResumeLayout(false);
            this.tabSellMdc.ResumeLayout(false);
            this.tabMdcPage.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSellList)).EndInit();
            this.tabMdcChsPage.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSellChsList)).EndInit();
            this.pnlRightMid.ResumeLayout(false);
            this.pnlRightMid.PerformLayout();
            this.pnlRightTop.ResumeLayout(false);
            this.pnlRightTop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer scpMain;
        private System.Windows.Forms.Panel pnlTop;
        private System.Windows.Forms.Panel pnlButton;
        private System.Windows.Forms.TextBox txtPatientInfoChsCode;
        private System.Windows.Forms.ComboBox cboPatientInfoChsCode;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.DataGridView dgvPatientInfo;
        private System.Windows.Forms.Panel pnlRightTop;
        private System.Windows.Forms.TextBox txtID;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnTackMdc;
        private System.Windows.Forms.Panel pnlRightMid;
        private System.Windows.Forms.Panel pnlRightButtom;
        private System.Windows.Forms.TabControl tabSellMdc;
        private System.Windows.Forms.TabPage tabMdcPage;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.DataGridView dgvSellList;
        private System.Windows.Forms.TabPage tabMdcChsPage;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.Panel panel13;
        private System.Windows.Forms.DataGridView dgvSellChsList;
        private System.Windows.Forms.Label lblAmountUnit;
        private System.Windows.Forms.Label lblRHPSAmount;
        private System.Windows.Forms.Label lblSubjectType;
        private System.Windows.Forms.Label lblReviewDruggist;
        private System.Windows.Forms.Label lblAllocateDruggist;
        private System.Windows.Forms.Label lblDoctor;
        private System.Windows.Forms.Label lblAge;
        private System.Windows.Forms.Label lblSex;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblIllness;
        private System.Windows.Forms.Label lblRHPS_NO;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label lblDialog;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Panel pnlMid;
        private System.Windows.Forms.Label lblPaientMSG;
        private System.Windows.Forms.Label lblPatientID;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblMdcNo;
        private System.Windows.Forms.Label lblMdcChsNo;
        private System.Windows.Forms.Label lblTakeState;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gpbAutoRefresh;
        private System.Windows.Forms.RadioButton rdoMdc;
        private System.Windows.Forms.RadioButton rdoMdcChs;
        private System.Windows.Forms.RadioButton rdoAll;
        private System.Windows.Forms.Timer trmAuto;
        private System.Windows.Forms.CheckBox chkAutoRefresh;
    }
}
