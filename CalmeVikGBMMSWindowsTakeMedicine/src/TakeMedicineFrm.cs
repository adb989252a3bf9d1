/*
 * Runs a dispensing screen: the left grid lists today's settled patients, and the right pane shows
 * one Western item (id containing X) on tabMdcPage and one Chinese item on tabMdcChsPage, all
 * looked up through SellMedicineFCD. A patient double-click, a choice in the code combo, or a
 * number typed into txtID all end in Open. For each side, the hidden labels lblMdcNo and
 * lblMdcChsNo hold shared state: Text is the item id, Name its state string, and Tag an
 * uncollected id that a later one displaced. btnTackMdc_Click writes the collected states back,
 * and the tab handler reopens the stored id.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CalmeVik.GBMMS.Model;
using CalmeVik.GBMMS.Facade;
using CalmeVik.CSharp.Ctrl;

namespace CalmeVik.GBMMS.Windows.TakeMedicine
{
    /// <summary>
    /// 此窗体为取药窗体等操作
    /// </summary>
    public partial class TakeMedicineFrm : Form
    {
        #region 字段及属性
        /// <summary>
        /// 文本框提示
        /// </summary>
        private const string ITEM_DEFAULT = "请输入拼音码，然后按回车键";
        /// <summary>
        /// 销售单(西药,中药)外观类
        /// </summary>
        private SellMedicineFCD sellMedicineFCD = new SellMedicineFCD();
        /// <summary>
        /// 取药西药权限
        /// </summary>
        private TakeMdcPermission takeMdcPermission = new TakeMdcPermission(false);
        /// <summary>
        /// 取药中药权限
        /// </summary>
        private TakeMdcPermission takeMdcChsPermission = new TakeMdcPermission(false);
        /// <summary>
        /// 取药页权限
        /// </summary>
        private TakeMdcPermission selectTakeMdcPermission = new TakeMdcPermission(false);
        /// <summary>
        /// 只有中药取药权限
        /// </summary>
        private bool onlyMdcChs = false;
        /// <summary>
        /// 用户数据外观类
        /// </summary>
        private UserFCD userFCD = new UserFCD();
        #endregion
        /// <summary>
        /// 构造函数
        /// </summary>
        public TakeMedicineFrm()
        {
            // InitializeComponent must run first because Init touches the grids and combo it
            // creates. GetRolePermission runs last, so CheckRolePermission ends up setting
            // btnTackMdc and the radio buttons after Init has loaded the patient list.
            InitializeComponent();
            //窗体加载
            Init();
            //得到用户权限
            GetRolePermission();
        }
        /// <summary>
        /// 得到用户权限
        /// </summary>
        private void GetRolePermission()
        {
            // Role 0 gets every collection right. Other roles get only the Take flags found under
            // the "X23" and "Z23" sub-codes. For those roles selectTakeMdcPermission starts as the
            // Western permission of the tab the form opens on, until the tab handler assigns one.
            if (0 == UserLogin.RoleID)
            {
                takeMdcPermission = new TakeMdcPermission(true);
                takeMdcChsPermission = new TakeMdcPermission(true);
                selectTakeMdcPermission = new TakeMdcPermission(true);
            }
            else
            {
                //取药西药
                foreach (DataRow curRow in userFCD.GetRolePermissionSubCode(UserLogin.RoleID, "X23").Rows)
                {
                    //子项ID
                    string ID = curRow["Code"].ToString();
                    //截掉题头，仅保留4位编码
                    ID = ID.Substring(1, 4);
                    // ID is the Code with its first character dropped and the next four kept, so a
                    // Code "ABCDEF" yields "BCDE". A Code shorter than five characters makes
                    // Substring throw ArgumentOutOfRangeException. Only an exact match with
                    // PermissionConst.Take grants the Western right, and extra rows cannot take it
                    // away again.
                    if (PermissionConst.Take.Equals(ID))
                    {
                        takeMdcPermission.Take = true;
                    }
                }
                //取药中药
                foreach (DataRow curRow in userFCD.GetRolePermissionSubCode(UserLogin.RoleID, "Z23").Rows)
                {
                    //子项ID
                    string ID = curRow["Code"].ToString();
                    //截掉题头，仅保留4位编码
                    ID = ID.Substring(1, 4);
                    // Same rule as the Western loop, read from the "Z23" rows, and it sets only
                    // the Chinese flag.
                    if (PermissionConst.Take.Equals(ID))
                    {
                        takeMdcChsPermission.Take = true;
                    }
                }
                // onlyMdcChs becomes true only when the Chinese right is found and the Western one
                // is not. For example, a role with a matching row under "Z23" and none under "X23"
                // ends with onlyMdcChs = true. Role 0 never reaches this branch, so for it
                // onlyMdcChs stays false.
                if (takeMdcChsPermission.Take)
                {
                    if (!takeMdcPermission.Take)
                    {
                        onlyMdcChs = true;
                    }
                }
                selectTakeMdcPermission = takeMdcPermission;
            }
            // Called on both branches, so the button and radio states match whatever permissions
            // were just read.
            CheckRolePermission();
        }
        /// <summary>
        /// 按钮权限初始化
        /// </summary>
        private void CheckRolePermission()
        {
            // The button follows whichever permission is currently selected. The tab handler
            // reassigns selectTakeMdcPermission before calling this method, so the button tracks
            // the tab in view.
            btnTackMdc.Enabled = selectTakeMdcPermission.Take;
            // With only the Chinese right, the auto-refresh filter is locked to the Chinese
            // choice, so ShowPrescriptionInfoToday asks GetPatientInfoTake for filter 2 whenever
            // auto refresh is on. The other two radios are disabled so the user cannot pick them.
            if (onlyMdcChs)
            {
                rdoMdcChs.Checked = true;
                rdoAll.Enabled = false;
                rdoMdc.Enabled = false;
            }
            else
            {
                // These radios sit inside gpbAutoRefresh, which the designer disables until
                // chkAutoRefresh is ticked. Enabling them here still leaves them unusable while
                // auto refresh is off.
                rdoAll.Enabled = true;
                rdoMdc.Enabled = true;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            //初始化列表
            InitGridDataPatientInfo();
            //初始化列表
            InitGridRHPSMdc();
            //初始化列表
            InitRHPSMdcChsGrid();
            //加载
            ShowPrescriptionInfoToday();
            //初始化拼音码
            cboPatientInfoChsCode.Items.Clear();
            // The combo starts with a plain prompt string instead of a Bind item. The selection
            // handlers cast with "as Bind", so picking this prompt loads nothing.
            cboPatientInfoChsCode.Items.Add(ITEM_DEFAULT);
            //SplitContainer调宽度
            scpMain.SplitterIncrement = 150;
            // The window is maximized from inside the constructor chain, so the form opens
            // maximized regardless of the designer's ClientSize.
            this.WindowState = FormWindowState.Maximized;
        }
        /// <summary>
        /// 初始化Label
        /// </summary>
        private void ClearRHPS()
        {
            // Resets the right pane to an empty state. Callers run this before loading a new
            // patient or number, so details from the previous item never mix with the new one.
            lblRHPS_NO.Text = "";
            lblIllness.Text = "";
            lblName.Text = "";
            lblSex.Text = "";
            lblAge.Text = "";
            lblSubjectType.Text = "";
            lblDoctor.Text = "";
            lblAllocateDruggist.Text = "";
            lblReviewDruggist.Text = "";
            lblPatientID.Text = "";
            // The two drug grids are unbound (rows are added through RowCount), so Rows.Clear
            // empties them directly.
            dgvSellList.Rows.Clear();
            dgvSellChsList.Rows.Clear();
            lblMdcChsNo.Text = "";
            lblMdcNo.Text = "";
            // Clearing txtID here is why txtID_KeyDown copies the typed text into a local before
            // calling this method.
            txtID.Text = "";
            // The large 未取 or 已取 banner is hidden until Open or the tab handler shows it again for
            // a loaded item.
            lblTakeState.Visible = false;

            // A null Tag means no uncollected item was displaced on that side. btnTackMdc_Click
            // tests both Tags to choose between patient state 15 and 16.
            lblMdcChsNo.Tag = null;
            lblMdcNo.Tag = null;

            // An unopened side is given state "6", the value Open shows as 已取. As a result, the
            // tab handler keeps btnTackMdc disabled on an empty tab, Open's Tag capture (which
            // needs "0") cannot fire for the first item on a side, and btnTackMdc_Click can clear
            // the form once the one loaded side is collected.
            lblMdcChsNo.Name = "6";
            lblMdcNo.Name = "6";
        }
        /// <summary>
        /// 打开患者当前处方
        /// </summary>
        /// <param name="patientID">患者编号</param>
        private void OpenCurPatientPrescribe(string patientID)
        {
            // The patient ID is shown first. The Open calls below may overwrite it with the
            // PatientID stored on each item's prescription record.
            lblPatientID.Text = patientID;
            // Only items for the current date are fetched, since DateTime.Now.Date drops the time
            // of day.
            DataTable ret = sellMedicineFCD.GetRetailFeesTake(patientID,DateTime.Now.Date);
            // Each row goes through Open in turn, so the last Western row and the last Chinese row
            // are the ones left on screen. The selected tab ends on the side of the final row,
            // unless onlyMdcChs forces the Chinese tab. This method does not clear the pane
            // itself; its callers call ClearRHPS first.
            foreach (DataRow row in ret.Rows)
            {
                //ID-编号
                string ItemID = row["ItemID"].ToString();
                //ID-状态
                string state = row["State"].ToString();
                Open(ItemID, state);
            }
        }
        /// <summary>
        /// 打开患者当前门诊记录
        /// </summary>
        /// <param name="id">门诊号</param>
        private void OpenCurItemFees(string id)
        {
            // This method clears the pane itself, unlike OpenCurPatientPrescribe.
            ClearRHPS();
            // Looks up today's items under the number typed in txtID. txtID_KeyDown routes numbers
            // containing "M" here.
            DataTable ret = sellMedicineFCD.GetRetailFeesTakeByFeesID(id, DateTime.Now.Date);
            // Every row rewrites lblPatientID, so the value left showing comes from the last row.
            // Each row is then opened exactly as in OpenCurPatientPrescribe.
            foreach (DataRow row in ret.Rows)
            {
                //显示患者编号
                lblPatientID.Text = row["PatientID"].ToString();
                //ID-编号
                string ItemID = row["ItemID"].ToString();
                //ID-状态
                string state = row["State"].ToString();
                Open(ItemID, state);
            }
        }
        /// <summary>
        /// 打开
        /// </summary>
        /// <param name="id">ID-编号</param>
        /// <param name="state">ID-状态</param>
        private void Open(string id,string state)
        {
            // An empty id returns before any label or button changes, so a row with no ItemID is
            // skipped.
            if (string.IsNullOrEmpty(id)) return;
            // The banner is shown for any non-empty id. Only state "0", empty, or "6" changes its
            // text; any other state leaves the previous text and the button unchanged.
            lblTakeState.Visible = true;
            // "0" and a missing state are both treated as uncollected. The button then follows the
            // currently selected permission, so a user without the take right still sees it
            // disabled.
            if ("0".Equals(state) | string.IsNullOrEmpty(state))
            {
                lblTakeState.Text = "未取";
                //空时 药品取药可用
                btnTackMdc.Enabled = selectTakeMdcPermission.Take;
            }
            // State "6" is the collected state. The button is forced off whatever the permission.
            if ("6".Equals(state))
            {
                lblTakeState.Text = "已取";
                //已取时 药品取药不可用
                btnTackMdc.Enabled = false;
            }
            // lblRHPS_NO holds the id that btnTackMdc_Click will update. It is set before the
            // Open* call so that method's lookups see the same id.
            lblRHPS_NO.Text = id;
            // Any id containing "X" is routed to the Western side, and everything else to the
            // Chinese side. For example, "XR…" and "X…" both go Western, while "ZR…" goes Chinese.
            if (id.IndexOf("X") > -1)
            {
                // When a different Western id replaces one already shown, and both the old and new
                // items are uncollected, the old id is kept in Tag. For example, if A (state "0")
                // is open and B (state "0") arrives, Tag becomes A. Ids of eight characters or
                // fewer, including the empty text after ClearRHPS, are never saved.
                if (lblMdcNo.Text.Length > 8 & lblMdcNo.Text != id)
                {
                    if ("0".Equals(state) | string.IsNullOrEmpty(state))
                    {
                        if (lblMdcNo.Name.Equals("0"))
                        {
                            lblMdcNo.Tag = lblMdcNo.Text;
                        }
                    }
                }
                // Ids containing "XR" load through the prescription path; other Western ids load
                // through the consumption path. Both fill the same labels and dgvSellList.
                if (id.IndexOf("XR") > -1)
                    OpenPrescription(id);
                else
                    OpenConsumption(id);
                // Text and Name are updated before the tab is selected below. If that selection
                // switches tabs, tabSellMdc_SelectedIndexChanged runs at once and reads these
                // values to reload the item and recompute the button.
                lblMdcNo.Text = id;
                lblMdcNo.Name = state;
                // Selecting the tab raises SelectedIndexChanged only when the tab actually
                // changes. If the Western tab was already showing, the button state set above in
                // this method stands.
                tabSellMdc.SelectedTab = tabMdcPage;
            }
            else
            {
                // Mirrors the Western Tag capture, using lblMdcChsNo and the same length and state
                // conditions.
                if (lblMdcChsNo.Text.Length > 8 & lblMdcChsNo.Text != id)
                {
                    if ("0".Equals(state) | string.IsNullOrEmpty(state))
                    {
                        if (lblMdcChsNo.Name.Equals("0"))
                        {
                            lblMdcChsNo.Tag = lblMdcChsNo.Text;
                        }
                    }
                }
                // Ids containing "ZR" load as Chinese prescriptions; every other non-X id loads as
                // a Chinese consumption record.
                if (id.IndexOf("ZR") > -1)
                    OpenPrescriptionChs(id);
                else
                    OpenConsumptionChs(id);
                // As on the Western side, id and state are stored before the tab switch so the tab
                // handler sees the new values.
                lblMdcChsNo.Text = id;
                lblMdcChsNo.Name = state;
                tabSellMdc.SelectedTab = tabMdcChsPage;
            }
            // For a user with only the Chinese right, the Chinese tab is selected again after a
            // Western id, which may raise the tab handler once more.
            if (onlyMdcChs)
            {
                tabSellMdc.SelectedTab = tabMdcChsPage;
            }
        }
        /// <summary>
        /// 加载药品
        /// </summary>
        /// <param name="curRow">药品行</param>
        /// <param name="selCount">数量</param>
        private void AddMdcRow(DataRow curRow, int selCount)
        {
            // i is the index of the row about to be added. Raising RowCount on this unbound grid
            // appends one blank row at that index.
            int i = dgvSellList.RowCount;
            dgvSellList.RowCount += 1;

            // The serial number is the 1-based row count after the append. On an empty grid, i = 0
            // and ID becomes 1; the next row gets ID 2.
            dgvSellList.Rows[i].Cells["ID"].Value = dgvSellList.RowCount;
            // The row is copied from the stock record returned by GetSellMdcRoom, not from the
            // prescription line. Only SellCount comes from the prescription. Every column name
            // used here must exist in both the DataRow and the grid, or the indexer throws
            // ArgumentException.
            dgvSellList.Rows[i].Cells["BarCode"].Value = curRow["BarCode"];
            dgvSellList.Rows[i].Cells["Name"].Value = curRow["Name"];
            dgvSellList.Rows[i].Cells["Standards"].Value = curRow["Standards"];
            dgvSellList.Rows[i].Cells["Unit"].Value = curRow["Unit"];
            dgvSellList.Rows[i].Cells["InPrice"].Value = curRow["InPrice"];
            dgvSellList.Rows[i].Cells["OutPrice"].Value = curRow["OutPrice"];
            dgvSellList.Rows[i].Cells["Count"].Value = curRow["Count"];
            dgvSellList.Rows[i].Cells["SellCount"].Value = selCount;
            dgvSellList.Rows[i].Cells["LicenseTitle"].Value = curRow["LicenseTitle"];
            dgvSellList.Rows[i].Cells["ProductionFactory"].Value = curRow["ProductionFactory"];
            dgvSellList.Rows[i].Cells["UnitCode"].Value = curRow["UnitCode"];
            dgvSellList.Rows[i].Cells["IsDiscount"].Value = curRow["IsDiscount"];
            dgvSellList.Rows[i].Cells["IsFraction"].Value = curRow["IsFraction"];
            dgvSellList.Rows[i].Cells["FractionBase"].Value = curRow["FractionBase"];
            dgvSellList.Rows[i].Cells["InStorageDate"].Value = curRow["InStorageDate"];
            dgvSellList.Rows[i].Cells["BatchNumber"].Value = curRow["BatchNumber"];
            dgvSellList.Rows[i].Cells["PriceCode"].Value = curRow["PriceCode"];
            dgvSellList.Rows[i].Cells["EffectiveDate"].Value = curRow["EffectiveDate"];
            dgvSellList.Rows[i].Cells["Location"].Value = curRow["Location"];
            // An empty or "0" Discount is displayed as "100"; any other value is copied unchanged.
            // For example, Discount "" gives PeopleDiscount "100", and Discount "95" gives "95".
            if (curRow["Discount"].ToString() == "" | curRow["Discount"].ToString() == "0")
                dgvSellList.Rows[i].Cells["PeopleDiscount"].Value = "100";
            else
                dgvSellList.Rows[i].Cells["PeopleDiscount"].Value = curRow["Discount"];
        }
        /// <summary>
        /// 增加药品型号行，避免药品信息不全！
        /// </summary>
        /// <param name="curRow">药品型号行</param>
        /// <param name="selCount">药品数量</param>
        private void AddMdcRowNo(DataRow curRow, int selCount)
        {
            // Fallback row for a drug with no stock record. It is built from the prescription line
            // itself and fills only the identity, unit and quantity columns.
            int i = dgvSellList.RowCount;
            dgvSellList.RowCount += 1;

            dgvSellList.Rows[i].Cells["ID"].Value = dgvSellList.RowCount;
            // The prescription line's "ID" column is shown in the BarCode column, so the line
            // table must carry an ID column for this path to work.
            dgvSellList.Rows[i].Cells["BarCode"].Value = curRow["ID"];
            dgvSellList.Rows[i].Cells["Name"].Value = curRow["Name"];
            dgvSellList.Rows[i].Cells["Standards"].Value = curRow["Standards"];
            dgvSellList.Rows[i].Cells["Unit"].Value = curRow["Unit"];
            dgvSellList.Rows[i].Cells["SellCount"].Value = selCount;
            // The row error text and grey font mark the line as missing from stock, while its
            // quantity still shows.
            dgvSellList.Rows[i].ErrorText = "库存不存在该药品！";
            dgvSellList.Rows[i].DefaultCellStyle.ForeColor = Color.Gray;
        }
        /// <summary>
        /// 打开西药处方
        /// </summary>
        /// <param name="id">处方编号</param>
        private void OpenPrescription(string id)
        {
            // The dose-count labels are used only on the Chinese side, so they are hidden whenever
            // a Western item loads.
            lblRHPSAmount.Visible = false;
            lblAmountUnit.Visible = false;
            //处方编号
            DataRow curPrescription = null;
            DataTable prescribe;
            // The header is looked up by the same id. If no row comes back, the labels keep their
            // earlier text and lblPatientID keeps the value set by the caller.
            prescribe = sellMedicineFCD.GetPrescriptionInfoByID(id);
            if (prescribe.Rows.Count > 0)
            {
                curPrescription = prescribe.Rows[0];

                lblRHPS_NO.Text = id;
                lblIllness.Text = curPrescription["ClinicalDiagnosis"].ToString();
                lblSubjectType.Text = curPrescription["SubjectType"].ToString();
                lblDoctor.Text = curPrescription["PrescribingDoctor"].ToString();
                lblAllocateDruggist.Text = curPrescription["AllocateDruggist"].ToString();
                lblReviewDruggist.Text = curPrescription["ReviewDruggist"].ToString();
                lblPatientID.Text = curPrescription["PatientID"].ToString();
            }
            // The patient lookup uses whatever lblPatientID holds at this point: the
            // prescription's PatientID if one was found above, otherwise the caller's value.
            DataTable patientInfo = sellMedicineFCD.GetPatientInfoByID(lblPatientID.Text);
            if (patientInfo.Rows.Count > 0)
            {
                curPrescription = patientInfo.Rows[0];

                lblName.Text = curPrescription["Name"].ToString();
                // A true Sex value shows 男 and a false one shows 女. A DBNull value makes
                // Convert.ToBoolean throw, and the calling event handler reports that in a message
                // box.
                if (Convert.ToBoolean(curPrescription["Sex"]))
                {
                    lblSex.Text = "男";
                }
                else
                {
                    lblSex.Text = "女";
                }
                // Age and AgeUnit are joined with no separator. For example, "35" and "岁" display
                // as "35岁".
                lblAge.Text = curPrescription["Age"].ToString() + curPrescription["AgeUnit"].ToString();
            }
            //得到销售药品列表

            //处方药品列表
            DataTable curMdcList = sellMedicineFCD.GetRetailList(id);
            // The grid is emptied before the lines are added, so reopening the same id does not
            // append a second copy.
            dgvSellList.Rows.Clear();
            // For each prescription line, the drug is looked up in stock by its BarCode. Count
            // must parse as an integer; a value such as "2.5" makes int.Parse throw
            // FormatException.
            foreach (DataRow curRow in curMdcList.Rows)
            {
                //药品ID
                string curMdcID = curRow["BarCode"].ToString();
                //药品数量
                int selCount = int.Parse(curRow["Count"].ToString());

                DataTable sellRoom = sellMedicineFCD.GetSellMdcRoom(curMdcID);
                // The first stock row is used when stock has the drug. Otherwise the line is added
                // as a grey placeholder through AddMdcRowNo.
                if (sellRoom.Rows.Count > 0)
                {
                    this.AddMdcRow(sellRoom.Rows[0], selCount);
                }
                else
                {
                    this.AddMdcRowNo(curRow, selCount);
                }
            }

        }
        /// <summary>
        /// 打开西药消费单
        /// </summary>
        /// <param name="id">消费单编号</param>
        private void OpenConsumption(string id)
        {
            // Consumption records go through the same lookups and grid filling as
            // OpenPrescription: header by id, patient by lblPatientID, lines from GetRetailList
            // and stock from GetSellMdcRoom.
            lblRHPSAmount.Visible = false;
            lblAmountUnit.Visible = false;
            //处方编号
            DataRow curPrescription = null;
            DataTable prescribe;
            prescribe = sellMedicineFCD.GetPrescriptionInfoByID(id);
            if (prescribe.Rows.Count > 0)
            {
                curPrescription = prescribe.Rows[0];

                lblRHPS_NO.Text = id;
                lblIllness.Text = curPrescription["ClinicalDiagnosis"].ToString();
                lblSubjectType.Text = curPrescription["SubjectType"].ToString();
                lblDoctor.Text = curPrescription["PrescribingDoctor"].ToString();
                lblAllocateDruggist.Text = curPrescription["AllocateDruggist"].ToString();
                lblReviewDruggist.Text = curPrescription["ReviewDruggist"].ToString();
                lblPatientID.Text = curPrescription["PatientID"].ToString();
            }
            DataTable patientInfo = sellMedicineFCD.GetPatientInfoByID(lblPatientID.Text);
            if (patientInfo.Rows.Count > 0)
            {
                curPrescription = patientInfo.Rows[0];

                lblName.Text = curPrescription["Name"].ToString();
                if (Convert.ToBoolean(curPrescription["Sex"]))
                {
                    lblSex.Text = "男";
                }
                else
                {
                    lblSex.Text = "女";
                }
                lblAge.Text = curPrescription["Age"].ToString() + curPrescription["AgeUnit"].ToString();
            }
            //得到销售药品列表

            //处方药品列表
            DataTable curMdcList = sellMedicineFCD.GetRetailList(id);
            dgvSellList.Rows.Clear();
            foreach (DataRow curRow in curMdcList.Rows)
            {
                //药品ID
                string curMdcID = curRow["BarCode"].ToString();
                //药品数量
                int selCount = int.Parse(curRow["Count"].ToString());

                DataTable sellRoom = sellMedicineFCD.GetSellMdcRoom(curMdcID);
                if (sellRoom.Rows.Count > 0)
                {
                    this.AddMdcRow(sellRoom.Rows[0], selCount);
                }
                else
                {
                    this.AddMdcRowNo(curRow, selCount);
                }
            }

        }
        /// <summary>
        /// 加载中药
        /// </summary>
        /// <param name="curRow">中药行</param>
        /// <param name="selCount">处方数量</param>
        /// <param name="amount">剂</param>
        private void AddMdcChsRow(DataRow curRow, int selCount, int amount)
        {
            // Chinese counterpart of AddMdcRow: it appends one row to dgvSellChsList and numbers
            // it from 1 in the same way.
            int i = dgvSellChsList.RowCount;
            dgvSellChsList.RowCount += 1;

            dgvSellChsList.Rows[i].Cells["ID"].Value = dgvSellChsList.RowCount;
            // The stock record's ID fills the ChsMdcID column. This overload receives the stock
            // row from GetSellMdcChsRoom.
            dgvSellChsList.Rows[i].Cells["ChsMdcID"].Value = curRow["ID"];
            dgvSellChsList.Rows[i].Cells["Name"].Value = curRow["Name"];
            dgvSellChsList.Rows[i].Cells["Standards"].Value = curRow["Standards"];
            dgvSellChsList.Rows[i].Cells["Unit"].Value = curRow["Unit"];
            dgvSellChsList.Rows[i].Cells["InPrice"].Value = curRow["InPrice"];
            dgvSellChsList.Rows[i].Cells["OutPrice"].Value = curRow["OutPrice"];
            // Price is copied from OutPrice, so both start out equal. The Price column is hidden
            // by ColumnRHPSChsSort.
            dgvSellChsList.Rows[i].Cells["Price"].Value = curRow["OutPrice"];
            dgvSellChsList.Rows[i].Cells["Count"].Value = curRow["Count"];
            dgvSellChsList.Rows[i].Cells["SellCount"].Value = selCount;
            // amount is the dose count passed in by the caller; it is the same value for every
            // line of one record.
            dgvSellChsList.Rows[i].Cells["Amount"].Value = amount;
            dgvSellChsList.Rows[i].Cells["ProductionArea"].Value = curRow["ProductionArea"];
            dgvSellChsList.Rows[i].Cells["UnitCode"].Value = curRow["UnitCode"];
            dgvSellChsList.Rows[i].Cells["IsDiscount"].Value = curRow["IsDiscount"];
            dgvSellChsList.Rows[i].Cells["IsFraction"].Value = curRow["IsFraction"];
            dgvSellChsList.Rows[i].Cells["FractionBase"].Value = curRow["FractionBase"];
            dgvSellChsList.Rows[i].Cells["InStorageDate"].Value = curRow["InStorageDate"];
            dgvSellChsList.Rows[i].Cells["PriceCode"].Value = curRow["PriceCode"];
            dgvSellChsList.Rows[i].Cells["Location"].Value = curRow["Location"];
            // Same rule as the Western grid: an empty or "0" Discount becomes "100".
            if (curRow["Discount"].ToString() == "" | curRow["Discount"].ToString() == "0")
                dgvSellChsList.Rows[i].Cells["PeopleDiscount"].Value = "100";
            else
                dgvSellChsList.Rows[i].Cells["PeopleDiscount"].Value = curRow["Discount"];
        }
        /// <summary>
        /// 打开中药处方
        /// </summary>
        ///<param name="id">中药处方编号</param>
        private void OpenPrescriptionChs(string id)
        {
            // Reset to "1" before the lookup. If no prescription header is found, each line is
            // added with a dose count of 1.
            lblRHPSAmount.Visible = true;
            lblAmountUnit.Visible = true;
            lblRHPSAmount.Text = "1";
            DataRow curPrescription = null;
            DataTable prescribe;
            //处方编号
            prescribe = sellMedicineFCD.GetPrescriptionInfoByID(id);
            if (prescribe.Rows.Count > 0)
            {
                curPrescription = prescribe.Rows[0];
                lblRHPS_NO.Text = id;
                lblIllness.Text = curPrescription["ClinicalDiagnosis"].ToString();
                lblSubjectType.Text = curPrescription["SubjectType"].ToString();
                lblDoctor.Text = curPrescription["PrescribingDoctor"].ToString();
                lblAllocateDruggist.Text = curPrescription["AllocateDruggist"].ToString();
                lblReviewDruggist.Text = curPrescription["ReviewDruggist"].ToString();
                lblPatientID.Text = curPrescription["PatientID"].ToString();
                // The header's Recipes value replaces the default dose count. It must parse as an
                // integer when the lines are added below, or int.Parse throws FormatException.
                lblRHPSAmount.Text = curPrescription["Recipes"].ToString();
            }
            DataTable patientInfo = sellMedicineFCD.GetPatientInfoByID(lblPatientID.Text);
            if (patientInfo.Rows.Count > 0)
            {
                curPrescription = patientInfo.Rows[0];

                lblName.Text = curPrescription["Name"].ToString();
                if (Convert.ToBoolean(curPrescription["Sex"]))
                {
                    lblSex.Text = "男";
                }
                else
                {
                    lblSex.Text = "女";
                }
                lblAge.Text = curPrescription["Age"].ToString() + curPrescription["AgeUnit"].ToString();

            }
            //得到销售药品列表
            //处方药品列表
            DataTable curMdcList = sellMedicineFCD.GetRetailChsList(id);
            // Clears the Chinese grid so reopening a record replaces its lines instead of adding
            // to them.
            dgvSellChsList.Rows.Clear();
            foreach (DataRow curRow in curMdcList.Rows)
            {
                //中药ID
                string curMdcID = curRow["ChsMdcID"].ToString();
                //中药数量
                int selCount = int.Parse(curRow["Count"].ToString());

                // Each line is matched to stock by its ChsMdcID. The first stock row wins.
                DataTable sellRoom = sellMedicineFCD.GetSellMdcChsRoom(curMdcID);
                if (sellRoom.Rows.Count > 0)
                {
                    // The dose count is re-read from lblRHPSAmount for every line, so all lines of
                    // a prescription carry the same Amount. For example, Recipes "7" gives Amount
                    // 7 on each row.
                    this.AddMdcChsRow(sellRoom.Rows[0], selCount,int.Parse(lblRHPSAmount.Text));
                }
                else
                {
                    // A drug missing from stock uses the two-argument overload with the
                    // prescription line. That overload needs ID, Name, Unit and Count columns on
                    // the line, and it leaves Amount empty.
                    this.AddMdcChsRow(curRow, selCount);
                }
            }
        }
        /// <summary>
        /// 打开中药消费单
        /// </summary>
        ///<param name="id">中药消费单编号</param>
        private void OpenConsumptionChs(string id)
        {
            // Shows the dose labels like OpenPrescriptionChs and also starts from a count of 1
            // before reading the header.
            lblRHPSAmount.Visible = true;
            lblAmountUnit.Visible = true;
            lblRHPSAmount.Text = "1";
            DataRow curPrescription = null;
            DataTable prescribe;
            //处方编号
            prescribe = sellMedicineFCD.GetPrescriptionInfoByID(id);
            if (prescribe.Rows.Count > 0)
            {
                curPrescription = prescribe.Rows[0];
                lblRHPS_NO.Text = id;
                lblIllness.Text = curPrescription["ClinicalDiagnosis"].ToString();
                lblSubjectType.Text = curPrescription["SubjectType"].ToString();
                lblDoctor.Text = curPrescription["PrescribingDoctor"].ToString();
                lblAllocateDruggist.Text = curPrescription["AllocateDruggist"].ToString();
                lblReviewDruggist.Text = curPrescription["ReviewDruggist"].ToString();
                lblPatientID.Text = curPrescription["PatientID"].ToString();
                lblRHPSAmount.Text = curPrescription["Recipes"].ToString();
            }
            DataTable patientInfo = sellMedicineFCD.GetPatientInfoByID(lblPatientID.Text);
            if (patientInfo.Rows.Count > 0)
            {
                curPrescription = patientInfo.Rows[0];

                lblName.Text = curPrescription["Name"].ToString();
                if (Convert.ToBoolean(curPrescription["Sex"]))
                {
                    lblSex.Text = "男";
                }
                else
                {
                    lblSex.Text = "女";
                }
                lblAge.Text = curPrescription["Age"].ToString() + curPrescription["AgeUnit"].ToString();

            }
            //得到销售药品列表
            //处方药品列表
            DataTable curMdcList = sellMedicineFCD.GetRetailChsList(id);
            dgvSellChsList.Rows.Clear();
            foreach (DataRow curRow in curMdcList.Rows)
            {
                //中药ID
                string curMdcID = curRow["ChsMdcID"].ToString();
                //中药数量
                int selCount = int.Parse(curRow["Count"].ToString());
                // Unlike the prescription path, each line's own Amount overwrites the dose count,
                // so the label ends up showing the last line's value. For example, lines with
                // Amount 3 and 5 leave "5" on the label, while the grid rows keep 3 and 5.
                lblRHPSAmount.Text = curRow["Amount"].ToString();
                DataTable sellRoom = sellMedicineFCD.GetSellMdcChsRoom(curMdcID);
                if (sellRoom.Rows.Count > 0)
                {
                    // The per-line Amount just written to the label is what this row receives.
                    this.AddMdcChsRow(sellRoom.Rows[0], selCount, int.Parse(lblRHPSAmount.Text));
                }
                else
                {
                    this.AddMdcChsRow(curRow, selCount);
                }
            }
        }
        /// <summary>
        /// 打开患者当前处方当天数据
        /// </summary>
        private void ShowPrescriptionInfoToday()
        {
            // Without auto refresh, the radios are ignored and filter 0 is always used. With auto
            // refresh on, the checked radio picks filter 0, 1 or 2 for rdoAll, rdoMdc or
            // rdoMdcChs. Only one radio in the group is checked, so one query runs.
            if (rdoAll.Checked || !chkAutoRefresh.Checked)
            {
                dgvPatientInfo.DataSource = sellMedicineFCD.GetPatientInfoTake(0, DateTime.Now.Date);
            }
            // For example, with chkAutoRefresh ticked and rdoMdc checked, only this branch runs
            // and requests filter 1.
            if (rdoMdc.Checked && chkAutoRefresh.Checked)
            {
                dgvPatientInfo.DataSource = sellMedicineFCD.GetPatientInfoTake(1, DateTime.Now.Date);
            }
            if (rdoMdcChs.Checked && chkAutoRefresh.Checked)
            {
                dgvPatientInfo.DataSource = sellMedicineFCD.GetPatientInfoTake(2, DateTime.Now.Date);
            }
            // The count comes from the grid's rows. Since the designer turns off
            // AllowUserToAddRows, it equals the number of data rows returned.
            lblPaientMSG.Text = string.Format("已结算处方 {0} 个", dgvPatientInfo.RowCount);
        }
        /// <summary>
        /// 加载库存中不存在的中药
        /// </summary>
        /// <param name="curRow">中药行</param>
        /// <param name="selCount">数量</param>
        private void AddMdcChsRow(DataRow curRow, int selCount)
        {
            // Grey placeholder for a Chinese drug missing from stock. Only identity, unit and
            // count columns are filled, and the error text marks the row.
            int i = dgvSellChsList.RowCount;
            dgvSellChsList.RowCount += 1;

            dgvSellChsList.Rows[i].Cells["ID"].Value = dgvSellChsList.RowCount;
            dgvSellChsList.Rows[i].Cells["ChsMdcID"].Value = curRow["ID"];
            dgvSellChsList.Rows[i].Cells["Name"].Value = curRow["Name"];
            dgvSellChsList.Rows[i].Cells["Unit"].Value = curRow["Unit"];
            dgvSellChsList.Rows[i].Cells["Count"].Value = curRow["Count"];
            dgvSellChsList.Rows[i].Cells["SellCount"].Value = selCount;
            dgvSellChsList.Rows[i].ErrorText = "库存不存在该药品！";
            dgvSellChsList.Rows[i].DefaultCellStyle.ForeColor = Color.Gray;
        }
        /// <summary>
        /// 初始化待销售列表
        /// </summary>
        private void InitGridDataPatientInfo()
        {
            // Automatic column generation is off, so only the columns added below appear, each
            // bound by DataPropertyName to a column of the GetPatientInfoTake result.
            dgvPatientInfo.AutoGenerateColumns = false;

            DataGridViewTextBoxColumn ID = new DataGridViewTextBoxColumn();
            ID.HeaderText = "处方编号";
            ID.DataPropertyName = "ID";
            ID.Name = "ID";
            dgvPatientInfo.Columns.Add(ID);

            DataGridViewTextBoxColumn PatientID = new DataGridViewTextBoxColumn();
            PatientID.HeaderText = "患者编号";
            PatientID.DataPropertyName = "PatientID";
            PatientID.Name = "PatientID";
            dgvPatientInfo.Columns.Add(PatientID);

            DataGridViewTextBoxColumn PatientName = new DataGridViewTextBoxColumn();
            PatientName.HeaderText = "姓名";
            PatientName.DataPropertyName = "Name";
            PatientName.Name = "Name";
            dgvPatientInfo.Columns.Add(PatientName);

            DataGridViewTextBoxColumn sex = new DataGridViewTextBoxColumn();
            sex.HeaderText = "性别";
            sex.DataPropertyName = "Sex";
            sex.Name = "Sex";
            dgvPatientInfo.Columns.Add(sex);

            DataGridViewTextBoxColumn age = new DataGridViewTextBoxColumn();
            age.HeaderText = "年龄";
            age.DataPropertyName = "Age";
            age.Name = "Age";
            dgvPatientInfo.Columns.Add(age);

            // State and StateCode share the header 状态. State is shown, while StateCode is hidden
            // by ColumnGridDataPatientInfoSort.
            DataGridViewTextBoxColumn State = new DataGridViewTextBoxColumn();
            State.HeaderText = "状态";
            State.DataPropertyName = "State";
            State.Name = "State";
            dgvPatientInfo.Columns.Add(State);

            DataGridViewTextBoxColumn StateCode = new DataGridViewTextBoxColumn();
            StateCode.HeaderText = "状态";
            StateCode.DataPropertyName = "StateCode";
            StateCode.Name = "StateCode";
            dgvPatientInfo.Columns.Add(StateCode);
            // Runs after all columns exist, because the sort method looks them up by name.
            ColumnGridDataPatientInfoSort();
        }
        /// <summary>
        /// 增加西药(处方)时,列排序
        /// </summary>
        private void ColumnGridDataPatientInfoSort()
        {
            // Display order puts Name, Sex, Age and State first. ID, PatientID and StateCode are
            // then hidden, so their positions do not matter on screen.
            dgvPatientInfo.RowHeadersWidth = 25;
            //显示顺序
            dgvPatientInfo.Columns["Name"].DisplayIndex = 0;
            dgvPatientInfo.Columns["Sex"].DisplayIndex = 1;
            dgvPatientInfo.Columns["Age"].DisplayIndex = 2;
            dgvPatientInfo.Columns["State"].DisplayIndex = 3;
            dgvPatientInfo.Columns["ID"].DisplayIndex = 4;
            //宽度
            dgvPatientInfo.Columns["ID"].Width = 80;
            dgvPatientInfo.Columns["Name"].Width = 60;
            dgvPatientInfo.Columns["Sex"].Width = 35;
            dgvPatientInfo.Columns["Age"].Width = 35;
            dgvPatientInfo.Columns["Name"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            //隐藏
            dgvPatientInfo.Columns["StateCode"].Visible = false;
            // PatientID stays in the grid though hidden, because dgvPatientInfo_CellDoubleClick
            // reads it from the selected row.
            dgvPatientInfo.Columns["PatientID"].Visible = false;
            // ID gets a display index and width above but ends up hidden.
            dgvPatientInfo.Columns["ID"].Visible = false;
        }
        /// <summary>
        /// 初始化处方列表
        /// </summary>
        public void InitGridRHPSMdc()
        {
            // Columns are cleared first, so calling this public method again rebuilds the grid
            // instead of adding duplicate columns. The Name of each column is the key used by
            // AddMdcRow, AddMdcRowNo and ColumnRHPSMdcSort.
            dgvSellList.Columns.Clear();

            DataGridViewTextBoxColumn Col_ID = new DataGridViewTextBoxColumn();
            Col_ID.HeaderText = "序号";
            Col_ID.DataPropertyName = "ID";
            Col_ID.Name = "ID";
            Col_ID.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_ID);

            DataGridViewTextBoxColumn Col_BarCode = new DataGridViewTextBoxColumn();
            Col_BarCode.HeaderText = "条形码";
            Col_BarCode.DataPropertyName = "BarCode";
            Col_BarCode.Name = "BarCode";
            Col_BarCode.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_BarCode);

            DataGridViewTextBoxColumn Col_Name = new DataGridViewTextBoxColumn();
            Col_Name.HeaderText = "药品名称";
            Col_Name.DataPropertyName = "Name";
            Col_Name.Name = "Name";
            Col_Name.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_Name);

            DataGridViewTextBoxColumn Col_licensetitle = new DataGridViewTextBoxColumn();
            Col_licensetitle.HeaderText = "批准文号";
            Col_licensetitle.DataPropertyName = "LicenseTitle";
            Col_licensetitle.Name = "LicenseTitle";
            Col_licensetitle.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_licensetitle);

            DataGridViewTextBoxColumn Col_ProductionFactory = new DataGridViewTextBoxColumn();
            Col_ProductionFactory.HeaderText = "生产厂商";
            Col_ProductionFactory.DataPropertyName = "ProductionFactory";
            Col_ProductionFactory.Name = "ProductionFactory";
            Col_ProductionFactory.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_ProductionFactory);

            DataGridViewTextBoxColumn Col_Standards = new DataGridViewTextBoxColumn();
            Col_Standards.HeaderText = "规格";
            Col_Standards.DataPropertyName = "Standards";
            Col_Standards.Name = "Standards";
            Col_Standards.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_Standards);

            DataGridViewTextBoxColumn Col_Unit = new DataGridViewTextBoxColumn();
            Col_Unit.HeaderText = "单位";
            Col_Unit.DataPropertyName = "Unit";
            Col_Unit.Name = "Unit";
            Col_Unit.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_Unit);

            DataGridViewTextBoxColumn UnitCode = new DataGridViewTextBoxColumn();
            UnitCode.HeaderText = "单位代码";
            UnitCode.DataPropertyName = "UnitCode";
            UnitCode.Name = "UnitCode";
            UnitCode.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(UnitCode);

            DataGridViewTextBoxColumn EffectiveDate = new DataGridViewTextBoxColumn();
            EffectiveDate.HeaderText = "有效日期";
            EffectiveDate.DataPropertyName = "EffectiveDate";
            EffectiveDate.Name = "EffectiveDate";
            EffectiveDate.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(EffectiveDate);

            DataGridViewTextBoxColumn PriceCode = new DataGridViewTextBoxColumn();
            PriceCode.HeaderText = "价格代码";
            PriceCode.DataPropertyName = "PriceCode";
            PriceCode.Name = "PriceCode";
            PriceCode.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(PriceCode);

            DataGridViewTextBoxColumn BatchNumber = new DataGridViewTextBoxColumn();
            BatchNumber.HeaderText = "批号";
            BatchNumber.DataPropertyName = "BatchNumber";
            BatchNumber.Name = "BatchNumber";
            BatchNumber.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(BatchNumber);

            // Price columns use NumEditDataGridViewColumn with DecimalLength 2. The stock,
            // quantity and fraction columns further down use 0.
            NumEditDataGridViewColumn Col_InPrice = new NumEditDataGridViewColumn();
            Col_InPrice.HeaderText = "进价";
            Col_InPrice.DataPropertyName = "InPrice";
            Col_InPrice.Name = "InPrice";
            Col_InPrice.DecimalLength = 2;
            Col_InPrice.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_InPrice);

            NumEditDataGridViewColumn Col_OutPrice = new NumEditDataGridViewColumn();
            Col_OutPrice.HeaderText = "单价";
            Col_OutPrice.DataPropertyName = "OutPrice";
            Col_OutPrice.Name = "OutPrice";
            Col_OutPrice.SortMode = DataGridViewColumnSortMode.NotSortable;
            Col_OutPrice.DecimalLength = 2;
            dgvSellList.Columns.Add(Col_OutPrice);

            NumEditDataGridViewColumn Col_Count = new NumEditDataGridViewColumn();
            Col_Count.HeaderText = "当前库存";
            Col_Count.DataPropertyName = "Count";
            Col_Count.Name = "Count";
            Col_Count.DecimalLength = 0;
            Col_Count.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_Count);

            NumEditDataGridViewColumn Col_SellCount = new NumEditDataGridViewColumn();
            Col_SellCount.HeaderText = "数量";
            Col_SellCount.DataPropertyName = "SellCount";
            Col_SellCount.Name = "SellCount";
            Col_SellCount.DecimalLength = 0;
            Col_SellCount.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_SellCount);

            // Discount, Fraction, SUM and Cost are created but not written by AddMdcRow or
            // AddMdcRowNo, and ColumnRHPSMdcSort hides all four.
            NumEditDataGridViewColumn Col_Discount = new NumEditDataGridViewColumn();
            Col_Discount.HeaderText = "折扣";
            Col_Discount.DataPropertyName = "Discount";
            Col_Discount.Name = "Discount";
            Col_Discount.DecimalLength = 2;
            Col_Discount.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_Discount);

            NumEditDataGridViewColumn peopleDiscount = new NumEditDataGridViewColumn();
            peopleDiscount.HeaderText = "大众折扣";
            peopleDiscount.DataPropertyName = "PeopleDiscount";
            peopleDiscount.Name = "PeopleDiscount";
            peopleDiscount.DecimalLength = 2;
            peopleDiscount.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(peopleDiscount);

            NumEditDataGridViewColumn Col_FractionBase = new NumEditDataGridViewColumn();
            Col_FractionBase.HeaderText = "积分基数";
            Col_FractionBase.DataPropertyName = "FractionBase";
            Col_FractionBase.Name = "FractionBase";
            Col_FractionBase.DecimalLength = 0;
            Col_FractionBase.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_FractionBase);

            NumEditDataGridViewColumn Col_Fraction = new NumEditDataGridViewColumn();
            Col_Fraction.HeaderText = "积分";
            Col_Fraction.DataPropertyName = "Fraction";
            Col_Fraction.Name = "Fraction";
            Col_Fraction.DecimalLength = 0;
            Col_Fraction.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_Fraction);

            NumEditDataGridViewColumn Col_SUM = new NumEditDataGridViewColumn();
            Col_SUM.HeaderText = "金额";
            Col_SUM.DataPropertyName = "SUM";
            Col_SUM.Name = "SUM";
            Col_SUM.DecimalLength = 2;
            Col_SUM.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_SUM);

            NumEditDataGridViewColumn Col_Cost = new NumEditDataGridViewColumn();
            Col_Cost.HeaderText = "成本";
            Col_Cost.DataPropertyName = "Cost";
            Col_Cost.Name = "Cost";
            Col_Cost.DecimalLength = 2;
            Col_Cost.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_Cost);

            DataGridViewTextBoxColumn Col_IsFraction = new DataGridViewTextBoxColumn();
            Col_IsFraction.HeaderText = "是否积分";
            Col_IsFraction.DataPropertyName = "IsFraction";
            Col_IsFraction.Name = "IsFraction";
            Col_IsFraction.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_IsFraction);

            DataGridViewTextBoxColumn Col_IsDiscount = new DataGridViewTextBoxColumn();
            Col_IsDiscount.HeaderText = "诊疗折扣";
            Col_IsDiscount.DataPropertyName = "IsDiscount";
            Col_IsDiscount.Name = "IsDiscount";
            Col_IsDiscount.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_IsDiscount);

            DataGridViewTextBoxColumn Col_InStorageDate = new DataGridViewTextBoxColumn();
            Col_InStorageDate.HeaderText = "入库时间";
            Col_InStorageDate.DataPropertyName = "InStorageDate";
            Col_InStorageDate.Name = "InStorageDate";
            Col_InStorageDate.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Col_InStorageDate);

            DataGridViewTextBoxColumn Lacation = new DataGridViewTextBoxColumn();
            Lacation.HeaderText = "货位";
            Lacation.DataPropertyName = "Location";
            Lacation.Name = "Location";
            Lacation.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellList.Columns.Add(Lacation);
            // Ordering, widths and visibility are applied only after every named column exists.
            ColumnRHPSMdcSort();
        }
        /// <summary>
        /// 列排序
        /// </summary> 
        private void ColumnRHPSMdcSort()
        {
            //显示顺序
            dgvSellList.Columns["ID"].DisplayIndex = 0;
            // DisplayIndex values run from 0 to 20 over the named columns. EffectiveDate, BarCode
            // and PriceCode get no display index and are hidden below.
            dgvSellList.Columns["Name"].DisplayIndex = 1;
            dgvSellList.Columns["Standards"].DisplayIndex = 2;
            dgvSellList.Columns["BatchNumber"].DisplayIndex = 3;
            dgvSellList.Columns["Discount"].DisplayIndex = 4;
            dgvSellList.Columns["SUM"].DisplayIndex = 5;
            dgvSellList.Columns["LicenseTitle"].DisplayIndex = 6;
            dgvSellList.Columns["ProductionFactory"].DisplayIndex = 7;
            dgvSellList.Columns["Unit"].DisplayIndex = 8;
            dgvSellList.Columns["OutPrice"].DisplayIndex = 9;
            dgvSellList.Columns["Count"].DisplayIndex = 10;
            dgvSellList.Columns["SellCount"].DisplayIndex = 11;
            dgvSellList.Columns["Cost"].DisplayIndex = 12;
            dgvSellList.Columns["UnitCode"].DisplayIndex = 13;
            dgvSellList.Columns["Fraction"].DisplayIndex = 14;
            dgvSellList.Columns["PeopleDiscount"].DisplayIndex = 15;
            dgvSellList.Columns["FractionBase"].DisplayIndex = 16;
            dgvSellList.Columns["IsFraction"].DisplayIndex = 17;
            dgvSellList.Columns["IsDiscount"].DisplayIndex = 18;
            dgvSellList.Columns["InPrice"].DisplayIndex = 19;
            dgvSellList.Columns["Location"].DisplayIndex = 20;

            //宽度
            dgvSellList.Columns["ID"].Width = 40;
            dgvSellList.Columns["Name"].Width = 120;
            dgvSellList.Columns["Standards"].Width = 80;
            dgvSellList.Columns["Unit"].Width = 40;

            dgvSellList.Columns["Discount"].Width = 40;
            dgvSellList.Columns["OutPrice"].Width = 60;
            dgvSellList.Columns["Location"].Width = 60;
            dgvSellList.Columns["InPrice"].Width = 60;
            dgvSellList.Columns["SellCount"].Width = 40;

            dgvSellList.Columns["Cost"].Width = 70;
            dgvSellList.Columns["SUM"].Width = 70;
            dgvSellList.Columns["PeopleDiscount"].Width = 50;
            dgvSellList.Columns["FractionBase"].Width = 60;
            dgvSellList.Columns["Fraction"].Width = 50;
            dgvSellList.Columns["IsFraction"].Width = 50;
            dgvSellList.Columns["IsDiscount"].Width = 50;
            dgvSellList.Columns["BatchNumber"].Width = 70;

            dgvSellList.RowHeadersWidth = 25;
            //隐藏
            dgvSellList.Columns["Discount"].Visible = false;
            // Of all the columns, only ID, Name, Standards, Unit, OutPrice, SellCount,
            // ProductionFactory and Location stay visible.
            dgvSellList.Columns["SUM"].Visible = false;
            dgvSellList.Columns["BatchNumber"].Visible = false;
            dgvSellList.Columns["EffectiveDate"].Visible = false;
            dgvSellList.Columns["BarCode"].Visible = false;
            dgvSellList.Columns["UnitCode"].Visible = false;
            dgvSellList.Columns["PriceCode"].Visible = false;
            dgvSellList.Columns["Count"].Visible = false;
            dgvSellList.Columns["LicenseTitle"].Visible = false;
            // ProductionFactory and Location are set visible explicitly. Every other column not
            // listed as hidden keeps the default visible state.
            dgvSellList.Columns["ProductionFactory"].Visible = true;
            dgvSellList.Columns["InStorageDate"].Visible = false;
            dgvSellList.Columns["InPrice"].Visible = false;
            dgvSellList.Columns["Cost"].Visible = false;
            dgvSellList.Columns["PeopleDiscount"].Visible = false;
            dgvSellList.Columns["FractionBase"].Visible = false;
            dgvSellList.Columns["Fraction"].Visible = false;
            dgvSellList.Columns["IsFraction"].Visible = false;
            dgvSellList.Columns["IsDiscount"].Visible = false;

            dgvSellList.Columns["Location"].Visible = true;

            dgvSellList.Columns["Location"].Width = 60;
        }
        /// <summary>
        /// 初始化处方中药列表
        /// </summary>
        public void InitRHPSMdcChsGrid()
        {
            // Same rebuild-on-call pattern as InitGridRHPSMdc. These column names are the keys
            // used by both AddMdcChsRow overloads.
            dgvSellChsList.Columns.Clear();

            DataGridViewTextBoxColumn Col_ID = new DataGridViewTextBoxColumn();
            Col_ID.HeaderText = "序号";
            Col_ID.DataPropertyName = "ID";
            Col_ID.Name = "ID";
            Col_ID.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_ID);

            DataGridViewTextBoxColumn Col_MdcID = new DataGridViewTextBoxColumn();
            Col_MdcID.HeaderText = "中药ID";
            Col_MdcID.DataPropertyName = "ChsMdcID";
            Col_MdcID.Name = "ChsMdcID";
            Col_MdcID.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_MdcID);

            DataGridViewTextBoxColumn Col_Name = new DataGridViewTextBoxColumn();
            Col_Name.HeaderText = "中药名称";
            Col_Name.DataPropertyName = "Name";
            Col_Name.Name = "Name";
            Col_Name.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_Name);

            DataGridViewTextBoxColumn ProductionArea = new DataGridViewTextBoxColumn();
            ProductionArea.HeaderText = "产地";
            ProductionArea.DataPropertyName = "ProductionArea";
            ProductionArea.Name = "ProductionArea";
            ProductionArea.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(ProductionArea);

            DataGridViewTextBoxColumn Col_Standards = new DataGridViewTextBoxColumn();
            Col_Standards.HeaderText = "规格";
            Col_Standards.DataPropertyName = "Standards";
            Col_Standards.Name = "Standards";
            Col_Standards.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_Standards);

            DataGridViewTextBoxColumn Col_Unit = new DataGridViewTextBoxColumn();
            Col_Unit.HeaderText = "单位";
            Col_Unit.DataPropertyName = "Unit";
            Col_Unit.Name = "Unit";
            Col_Unit.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_Unit);

            DataGridViewTextBoxColumn UnitCode = new DataGridViewTextBoxColumn();
            UnitCode.HeaderText = "单位代码";
            UnitCode.DataPropertyName = "UnitCode";
            UnitCode.Name = "UnitCode";
            UnitCode.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(UnitCode);

            NumEditDataGridViewColumn Col_InPrice = new NumEditDataGridViewColumn();
            Col_InPrice.HeaderText = "进价";
            Col_InPrice.DataPropertyName = "InPrice";
            Col_InPrice.Name = "InPrice";
            Col_InPrice.DecimalLength = 4;
            Col_InPrice.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_InPrice);

            NumEditDataGridViewColumn Col_OutPrice = new NumEditDataGridViewColumn();
            Col_OutPrice.HeaderText = "单价";
            Col_OutPrice.DataPropertyName = "OutPrice";
            Col_OutPrice.Name = "OutPrice";
            Col_OutPrice.SortMode = DataGridViewColumnSortMode.NotSortable;
            Col_OutPrice.DecimalLength = 4;
            dgvSellChsList.Columns.Add(Col_OutPrice);

            DataGridViewTextBoxColumn Col_PriceCode = new DataGridViewTextBoxColumn();
            Col_PriceCode.HeaderText = "价格代码";
            Col_PriceCode.DataPropertyName = "PriceCode";
            Col_PriceCode.Name = "PriceCode";
            Col_PriceCode.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_PriceCode);

            // Price is filled with a copy of OutPrice by AddMdcChsRow and is hidden in
            // ColumnRHPSChsSort.
            NumEditDataGridViewColumn Col_Price = new NumEditDataGridViewColumn();
            Col_Price.HeaderText = "原单价";
            Col_Price.DataPropertyName = "Price";
            Col_Price.Name = "Price";
            Col_Price.SortMode = DataGridViewColumnSortMode.NotSortable;
            Col_Price.DecimalLength = 4;
            dgvSellChsList.Columns.Add(Col_Price);

            NumEditDataGridViewColumn Col_Count = new NumEditDataGridViewColumn();
            Col_Count.HeaderText = "当前库存";
            Col_Count.DataPropertyName = "Count";
            Col_Count.Name = "Count";
            Col_Count.DecimalLength = 0;
            Col_Count.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_Count);

            NumEditDataGridViewColumn Col_SellCount = new NumEditDataGridViewColumn();
            Col_SellCount.HeaderText = "数量";
            Col_SellCount.DataPropertyName = "SellCount";
            Col_SellCount.Name = "SellCount";
            Col_SellCount.DecimalLength = 0;
            Col_SellCount.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_SellCount);

            // Amount receives the dose count from the Chinese load methods. It is hidden on
            // screen, while lblRHPSAmount shows the count.
            NumEditDataGridViewColumn Col_Amount = new NumEditDataGridViewColumn();
            Col_Amount.HeaderText = "剂量";
            Col_Amount.DataPropertyName = "Amount";
            Col_Amount.Name = "Amount";
            Col_Amount.DecimalLength = 0;
            Col_Amount.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_Amount);

            NumEditDataGridViewColumn Col_Discount = new NumEditDataGridViewColumn();
            Col_Discount.HeaderText = "折扣";
            Col_Discount.DataPropertyName = "Discount";
            Col_Discount.Name = "Discount";
            Col_Discount.DecimalLength = 2;
            Col_Discount.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_Discount);

            NumEditDataGridViewColumn Col_PeopleDiscount = new NumEditDataGridViewColumn();
            Col_PeopleDiscount.HeaderText = "大众折扣";
            Col_PeopleDiscount.DataPropertyName = "PeopleDiscount";
            Col_PeopleDiscount.Name = "PeopleDiscount";
            Col_PeopleDiscount.DecimalLength = 2;
            Col_PeopleDiscount.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_PeopleDiscount);

            NumEditDataGridViewColumn Col_FractionBase = new NumEditDataGridViewColumn();
            Col_FractionBase.HeaderText = "积分基数";
            Col_FractionBase.DataPropertyName = "FractionBase";
            Col_FractionBase.Name = "FractionBase";
            Col_FractionBase.DecimalLength = 0;
            Col_FractionBase.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_FractionBase);

            NumEditDataGridViewColumn Col_Fraction = new NumEditDataGridViewColumn();
            Col_Fraction.HeaderText = "积分";
            Col_Fraction.DataPropertyName = "Fraction";
            Col_Fraction.Name = "Fraction";
            Col_Fraction.DecimalLength = 0;
            Col_Fraction.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_Fraction);

            NumEditDataGridViewColumn Col_SUM = new NumEditDataGridViewColumn();
            Col_SUM.HeaderText = "金额";
            Col_SUM.DataPropertyName = "SUM";
            Col_SUM.Name = "SUM";
            Col_SUM.DecimalLength = 4;
            Col_SUM.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_SUM);

            NumEditDataGridViewColumn Col_Cost = new NumEditDataGridViewColumn();
            Col_Cost.HeaderText = "成本";
            Col_Cost.DataPropertyName = "Cost";
            Col_Cost.Name = "Cost";
            Col_Cost.DecimalLength = 4;
            Col_Cost.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Col_Cost);

            DataGridViewTextBoxColumn IsFraction = new DataGridViewTextBoxColumn();
            IsFraction.HeaderText = "是否积分";
            IsFraction.DataPropertyName = "IsFraction";
            IsFraction.Name = "IsFraction";
            IsFraction.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(IsFraction);

            DataGridViewTextBoxColumn IsDiscount = new DataGridViewTextBoxColumn();
            IsDiscount.HeaderText = "诊疗折扣";
            IsDiscount.DataPropertyName = "IsDiscount";
            IsDiscount.Name = "IsDiscount";
            IsDiscount.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(IsDiscount);

            DataGridViewTextBoxColumn InStorageDate = new DataGridViewTextBoxColumn();
            InStorageDate.HeaderText = "入库时间";
            InStorageDate.DataPropertyName = "InStorageDate";
            InStorageDate.Name = "InStorageDate";
            InStorageDate.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(InStorageDate);

            DataGridViewTextBoxColumn Lacation = new DataGridViewTextBoxColumn();
            Lacation.HeaderText = "货位";
            Lacation.DataPropertyName = "Location";
            Lacation.Name = "Location";
            Lacation.SortMode = DataGridViewColumnSortMode.NotSortable;
            dgvSellChsList.Columns.Add(Lacation);
            // As on the Western grid, ordering runs only after every named column is added.
            ColumnRHPSChsSort();
        }
        /// <summary>
        /// 列排序
        /// </summary> 
        private void ColumnRHPSChsSort()
        {
            //显示顺序
            dgvSellChsList.Columns["ID"].DisplayIndex = 0;
            dgvSellChsList.Columns["Name"].DisplayIndex = 1;
            dgvSellChsList.Columns["ChsMdcID"].DisplayIndex = 2;
            dgvSellChsList.Columns["Standards"].DisplayIndex = 3;
            dgvSellChsList.Columns["ProductionArea"].DisplayIndex = 4;
            dgvSellChsList.Columns["InPrice"].DisplayIndex = 5;
            dgvSellChsList.Columns["OutPrice"].DisplayIndex = 6;
            dgvSellChsList.Columns["Unit"].DisplayIndex = 7;
            dgvSellChsList.Columns["Count"].DisplayIndex = 8;
            dgvSellChsList.Columns["SellCount"].DisplayIndex = 9;
            dgvSellChsList.Columns["Discount"].DisplayIndex = 10;
            dgvSellChsList.Columns["Amount"].DisplayIndex = 11;
            dgvSellChsList.Columns["SUM"].DisplayIndex = 12;
            dgvSellChsList.Columns["Cost"].DisplayIndex = 13;
            dgvSellChsList.Columns["UnitCode"].DisplayIndex = 14;
            dgvSellChsList.Columns["Fraction"].DisplayIndex = 15;
            dgvSellChsList.Columns["PeopleDiscount"].DisplayIndex = 16;
            dgvSellChsList.Columns["FractionBase"].DisplayIndex = 17;
            dgvSellChsList.Columns["IsFraction"].DisplayIndex = 18;
            dgvSellChsList.Columns["IsDiscount"].DisplayIndex = 19;
            dgvSellChsList.Columns["Location"].DisplayIndex = 20;
            //宽度
            dgvSellChsList.Columns["ID"].Width = 40;
            dgvSellChsList.Columns["Name"].Width = 120;
            dgvSellChsList.Columns["Standards"].Width = 80;
            dgvSellChsList.Columns["Unit"].Width = 40;

            dgvSellChsList.Columns["Discount"].Width = 40;
            dgvSellChsList.Columns["OutPrice"].Width = 60;
            dgvSellChsList.Columns["InPrice"].Width = 60;
            dgvSellChsList.Columns["Location"].Width = 60;
            dgvSellChsList.Columns["SellCount"].Width = 40;

            dgvSellChsList.Columns["Cost"].Width = 70;
            dgvSellChsList.Columns["SUM"].Width = 70;
            dgvSellChsList.Columns["Amount"].Width = 40;
            dgvSellChsList.Columns["PeopleDiscount"].Width = 50;
            dgvSellChsList.Columns["FractionBase"].Width = 60;
            dgvSellChsList.Columns["Fraction"].Width = 50;
            dgvSellChsList.Columns["IsFraction"].Width = 50;
            dgvSellChsList.Columns["IsDiscount"].Width = 50;
            dgvSellChsList.Columns["ChsMdcID"].Width = 60;

            dgvSellChsList.RowHeadersWidth = 25;
            //隐藏
            dgvSellChsList.Columns["SUM"].Visible = false;
            dgvSellChsList.Columns["Amount"].Visible = false;
            dgvSellChsList.Columns["Price"].Visible = false;
            // ChsMdcID is set visible here but hidden again further down. The later assignment
            // wins, so the column ends hidden.
            dgvSellChsList.Columns["ChsMdcID"].Visible = true;
            dgvSellChsList.Columns["UnitCode"].Visible = false;
            dgvSellChsList.Columns["PriceCode"].Visible = false;
            dgvSellChsList.Columns["Count"].Visible = false;
            dgvSellChsList.Columns["ProductionArea"].Visible = true;
            dgvSellChsList.Columns["InStorageDate"].Visible = false;

            dgvSellChsList.Columns["Discount"].Visible = false;
            dgvSellChsList.Columns["InPrice"].Visible = false;
            dgvSellChsList.Columns["Cost"].Visible = false;
            // This later assignment is the one that takes effect for ChsMdcID.
            dgvSellChsList.Columns["ChsMdcID"].Visible = false;
            dgvSellChsList.Columns["PeopleDiscount"].Visible = false;
            dgvSellChsList.Columns["FractionBase"].Visible = false;
            dgvSellChsList.Columns["Fraction"].Visible = false;
            dgvSellChsList.Columns["IsFraction"].Visible = false;
            dgvSellChsList.Columns["IsDiscount"].Visible = false;

            dgvSellChsList.Columns["Location"].Visible = true;
        }
        /// <summary>
        /// 患者控件事件
        /// </summary>
        private void txtPatientInfoChsCode_KeyDown(object sender, KeyEventArgs e)
        {
            // Any exception from the lookup is shown in a message box instead of escaping the key
            // handler.
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // Enter on an empty box does nothing, so no lookup runs for an empty code.
                    if (string.IsNullOrEmpty(txtPatientInfoChsCode.Text))
                    {
                        return;
                    }
                    // The combo's earlier contents, including the prompt string, are replaced by
                    // the matches for the typed code. Both selection handlers expect those matches
                    // to be Bind objects.
                    cboPatientInfoChsCode.Items.Clear();
                    cboPatientInfoChsCode.Items.AddRange(sellMedicineFCD.GetPatientInfoByChsCode(txtPatientInfoChsCode.Text));
                    cboPatientInfoChsCode.ValueMember = "No";
                    cboPatientInfoChsCode.DisplayMember = "Name";
                    // Clearing the selection leaves nothing chosen, so no patient loads until the
                    // user picks an entry.
                    cboPatientInfoChsCode.SelectedItem = null;
                    // With no matches, the prompt string is restored so the combo is never left
                    // empty.
                    if (cboPatientInfoChsCode.Items.Count == 0)
                    {
                        cboPatientInfoChsCode.Items.Clear();
                        cboPatientInfoChsCode.Items.Add(ITEM_DEFAULT);
                    }
                    else
                    {
                        // With matches, the list opens at a height of 120 so the user can choose
                        // at once.
                        cboPatientInfoChsCode.DropDownHeight = 120;
                        cboPatientInfoChsCode.DroppedDown = true;
                        this.Cursor = Cursors.Default;
                    }
                }
               // Down moves from the text box into the combo. The list is opened before index 0 is
               // selected, so the selection handler sees DroppedDown as true and does not load
               // that first patient yet.
               if (e.KeyCode == Keys.Down)
                {
                    if (!string.IsNullOrEmpty(txtPatientInfoChsCode.Text))
                    {
                        if (!cboPatientInfoChsCode.DroppedDown)
                            cboPatientInfoChsCode.DroppedDown = true;
                        if (cboPatientInfoChsCode.Items.Count > 0)
                            cboPatientInfoChsCode.SelectedIndex = 0;
                        // Focus moves to the combo so the following keys reach
                        // cboPatientInfoChsCode_KeyDown.
                        cboPatientInfoChsCode.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 患者控件事件
        /// </summary>
        private void cboPatientInfoChsCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The prompt string is not a Bind, so "as" yields null and nothing happens when it
                // is selected.
                Bind curBind = cboPatientInfoChsCode.SelectedItem as Bind;
                if (curBind != null)
                {
                    // Loading happens only while the list is closed. Moving through an open list
                    // changes the selection without opening each patient; Enter in
                    // cboPatientInfoChsCode_KeyDown then opens the chosen one.
                    if (!cboPatientInfoChsCode.DroppedDown)
                    {
                        ClearRHPS();
                        OpenCurPatientPrescribe(curBind.Code);
                        // After loading, the combo goes back to its prompt and both inputs are
                        // emptied, ready for the next code.
                        cboPatientInfoChsCode.Items.Clear();
                        cboPatientInfoChsCode.Items.Add(ITEM_DEFAULT);
                        cboPatientInfoChsCode.Text = "";
                        txtPatientInfoChsCode.Text = "";
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 患者控件事件
        /// </summary>
        private void cboPatientInfoChsCode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    // Enter opens the selected patient with the same steps as the selection
                    // handler, but whether or not the list is dropped down.
                    Bind curBind = cboPatientInfoChsCode.SelectedItem as Bind;
                    if (curBind != null)
                    {
                        ClearRHPS();
                        OpenCurPatientPrescribe(curBind.Code);
                        cboPatientInfoChsCode.Items.Clear();
                        cboPatientInfoChsCode.Items.Add(ITEM_DEFAULT);
                        cboPatientInfoChsCode.Text = "";
                        txtPatientInfoChsCode.Text = "";
                    }
                    else
                    {
                        // Without a Bind selected, Enter sends the user back to an emptied text
                        // box to type a new code.
                        txtPatientInfoChsCode.Text = "";
                        txtPatientInfoChsCode.Focus();
                    }
                }
                if (e.KeyCode == Keys.Up)
                {
                    // Up on a closed list returns to the text box, with the caret placed after the
                    // existing text before focus moves.
                    if (!cboPatientInfoChsCode.DroppedDown)
                    {
                        //光标显示在文尾
                        txtPatientInfoChsCode.SelectionStart = txtPatientInfoChsCode.Text.Length;

                        txtPatientInfoChsCode.Focus();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 待销售列表事件
        /// </summary>
        private void dgvPatientInfo_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // FullRowSelect and MultiSelect off mean at most one row is selected. Nothing
                // happens if no row is selected.
                if (dgvPatientInfo.SelectedRows.Count > 0)
                {
                    ClearRHPS();
                    // The hidden PatientID cell is read. A null cell value makes ToString throw,
                    // which the catch below reports.
                    string patientID = dgvPatientInfo.SelectedRows[0].Cells["PatientID"].Value.ToString();
                    //打开患者单号
                    OpenCurPatientPrescribe(patientID);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 取药页切换事件
        /// </summary>
        private void tabSellMdc_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The banner is hidden first and shown again only if the chosen side has drug
                // rows, so an empty tab shows no state.
                lblTakeState.Visible = false;
                if (tabSellMdc.SelectedTab == tabMdcPage)
                {
                    // Switching tabs reloads the stored item from the data layer, so the grid
                    // reflects current data rather than what was first loaded.
                    lblRHPS_NO.Text = lblMdcNo.Text;
                    // The Western side's Text is empty if it has not been opened since ClearRHPS,
                    // and an empty id goes to the consumption branch.
                    if (lblMdcNo.Text.IndexOf("XR") > -1)
                        this.OpenPrescription(lblMdcNo.Text);
                    else
                        this.OpenConsumption(lblMdcNo.Text);
                    // The stored state string decides the banner text. "0" or empty means
                    // uncollected; any other value, including the "6" set by ClearRHPS, means
                    // collected.
                    if (lblMdcNo.Name.Equals("0") | string.IsNullOrEmpty(lblMdcNo.Name))
                    {
                        //未取 药品取药可用
                        btnTackMdc.Enabled = selectTakeMdcPermission.Take;
                        // The banner appears only when the reload produced at least one drug row.
                        if (dgvSellList.Rows.Count > 0)
                        {
                            lblTakeState.Visible = true;
                            lblTakeState.Text = "未取";
                        }
                    }
                    else
                    {
                        //已取 药品取药不可用
                        btnTackMdc.Enabled = false;
                        if (dgvSellList.Rows.Count > 0)
                        {
                            lblTakeState.Visible = true;
                            lblTakeState.Text = "已取";
                        }
                    }
                    // The Western permission becomes the selected one before CheckRolePermission
                    // reads it. This also updates the permission that Open uses for later items.
                    selectTakeMdcPermission = takeMdcPermission;
                    // CheckRolePermission sets btnTackMdc.Enabled from the newly assigned
                    // permission, and a collected or empty side then keeps it disabled.
                    CheckRolePermission();
                    btnTackMdc.Enabled &= lblMdcNo.Name.Equals("0") | string.IsNullOrEmpty(lblMdcNo.Name);
                }
                else
                {
                    // Chinese branch: the same steps as above, using lblMdcChsNo and
                    // dgvSellChsList.
                    lblRHPS_NO.Text = lblMdcChsNo.Text;
                    // Ids containing "ZR" reload as prescriptions; any other value, including an
                    // empty one, reloads as a consumption record.
                    if (lblMdcChsNo.Text.IndexOf("ZR") > -1)
                        this.OpenPrescriptionChs(lblMdcChsNo.Text);
                    else
                        this.OpenConsumptionChs(lblMdcChsNo.Text);
                    if (lblMdcChsNo.Name.Equals("0") | string.IsNullOrEmpty(lblMdcChsNo.Name))
                    {
                        //未取 中药取药可用
                        btnTackMdc.Enabled = selectTakeMdcPermission.Take;
                        if (dgvSellChsList.Rows.Count > 0)
                        {
                            lblTakeState.Visible = true;
                            lblTakeState.Text = "未取";
                        }
                    }
                    else
                    {
                        //已取 中药取药不可用
                        btnTackMdc.Enabled = false;
                        if (dgvSellChsList.Rows.Count > 0)
                        {
                            lblTakeState.Visible = true;
                            lblTakeState.Text = "已取";
                        }
                    }
                    // The Chinese permission now drives the button and any later Open calls, until
                    // the Western tab is chosen again.
                    selectTakeMdcPermission = takeMdcChsPermission;
                    CheckRolePermission();
                    // The button stays enabled only if the Chinese permission allows it and the
                    // stored Chinese state is "0" or empty.
                    btnTackMdc.Enabled &= lblMdcChsNo.Name.Equals("0") | string.IsNullOrEmpty(lblMdcChsNo.Name);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 药品编号控件事件
        /// </summary>
        private void txtID_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    //输入的编号
                    string ID = txtID.Text;
                    // The typed number is copied into ID before this call, because ClearRHPS
                    // empties txtID.
                    ClearRHPS();
                    //病人门诊编号(缺省子类PatientFeesID)
                    if (ID.IndexOf("M") > -1)
                    {
                        // Numbers containing "M" are checked first, so a number containing both M
                        // and X goes to OpenCurItemFees. CharacterCasing.Upper on txtID means a
                        // lowercase "m" typed by the user still matches.
                        OpenCurItemFees(ID);
                    }
                    //处方单号(缺省子类X或Z)
                    else if (ID.IndexOf("X") > -1 | ID.IndexOf("Z") > -1)
                    {
                        // State defaults to "0" (uncollected) when GetRetailFeesByMdc returns no
                        // row. Only the first row's State is used.
                        string state = "0";
                        DataTable ret = sellMedicineFCD.GetRetailFeesByMdc(ID);
                        if (ret.Rows.Count > 0)
                        {
                            state = ret.Rows[0]["State"].ToString();
                        }
                        // For example, a number containing "XR" with State "6" on file opens as a
                        // Western prescription, shows 已取, and leaves the button disabled.
                        Open(ID, state);
                    }
                    else
                    {
                        // Anything without M, X or Z is treated as a patient ID and loads all of
                        // that patient's items for today.
                        OpenCurPatientPrescribe(ID);

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 已取药按钮事件
        /// </summary>
        private void btnTackMdc_Click(object sender, EventArgs e)
        {
            try
            {
                // The shown item, taken from lblRHPS_NO, is set to state 6. This is the state Open
                // and the tab handler show as 已取.
                sellMedicineFCD.UpdateRetailFeesState(lblRHPS_NO.Text, 6);
                // Ids containing "R" (the XR and ZR forms) also set the linked prescription record
                // to state 4. Other ids skip this update.
                if (lblRHPS_NO.Text.IndexOf("R") > -1)
                {
                    sellMedicineFCD.UpdatePrescriptionInfoState(lblRHPS_NO.Text, 4);
                }
                // If both sides were uncollected before this click, the patient gets state 15.
                // Otherwise state 15 is still chosen when either side displaced an uncollected
                // item (a non-null Tag), and 16 when neither did.
                if (lblMdcChsNo.Name.Equals("0") & lblMdcNo.Name.Equals("0"))
                {
                    //处方单号 都可取 则 更状态：含有西药且未取
                    sellMedicineFCD.UpdatePatientInfoState(lblPatientID.Text, 15);
                }
                else
                {
                    if ((lblMdcChsNo.Tag != null) | (lblMdcNo.Tag != null))
                    {
                        //含有西药且未取
                        sellMedicineFCD.UpdatePatientInfoState(lblPatientID.Text, 15);
                    }
                    else
                    {
                        // For example, when only a Western item was loaded, lblMdcChsNo.Name is
                        // "6" from ClearRHPS and both Tags are null, so the patient is set to 16.
                        sellMedicineFCD.UpdatePatientInfoState(lblPatientID.Text, 16);
                    }
                }
                // The side is picked by the same "X" test Open uses, and its stored state becomes
                // "6" to match the update just written.
                if (lblRHPS_NO.Text.IndexOf("X") > -1)
                {
                    //设置已取状态
                    lblMdcNo.Name = "6";
                    lblTakeState.Text = "已取";
                }
                else
                {
                    //设置已取状态
                    lblMdcChsNo.Name = "6";
                    lblTakeState.Text = "已取";
                }
                //已取时 药品取药不可用
                btnTackMdc.Enabled = false;
                //清除数据
                if (lblMdcChsNo.Name.Equals("6") & lblMdcNo.Name.Equals("6"))
                {
                    // The pane is cleared only when both sides hold "6". A single loaded item
                    // counts here because ClearRHPS already set the other side to "6".
                    ClearRHPS();
                }
                // The patient list is reloaded after every successful click so the new states
                // appear on the left.
                ShowPrescriptionInfoToday();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 自动刷新
        /// </summary> 
        private void chkAutoRefresh_CheckedChanged(object sender, EventArgs e)
        {
            // The timer, set by the designer to 30000 ms, reloads the list every 30 seconds while
            // the box is ticked. Unticking stops it but does not reload the list at once.
            trmAuto.Enabled = chkAutoRefresh.Checked;
            // The filter radios are usable only while auto refresh is on, which matches
            // ShowPrescriptionInfoToday ignoring them otherwise.
            gpbAutoRefresh.Enabled = chkAutoRefresh.Checked;
        }
        /// <summary>
        /// 定时刷新
        /// </summary>  
        private void trmAuto_Tick(object sender, EventArgs e)
        {
            try
            {
                // Each tick repeats the same query logic as a manual reload, reading the radios at
                // that moment.
                ShowPrescriptionInfoToday();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 取消按钮事件
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel only resets the right pane. The patient list, permissions and btnTackMdc's
            // enabled state are left as they are.
            ClearRHPS();
        }
    }
}
