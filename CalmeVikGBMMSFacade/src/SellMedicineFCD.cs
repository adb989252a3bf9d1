/*
 * Serves medicine pick-up: finding patients whose fees were settled on a day, listing their
 * prescriptions or consumption slips and the drug lines on them, reading stocked batches to issue
 * from, and recording pick-up states. Day-based queries restrict FeesDate to the half-open range
 * from DateParams. Every statement uses ? placeholders that OLE DB binds by position, so each
 * parameter list follows the order of its placeholders. The three state updates are separate
 * statements, so the caller decides their order and keeps the RetailFees, PrescriptionInfo and
 * PatientInfo states in step.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using CalmeVik.GBMMS.DBUtility;
namespace CalmeVik.GBMMS.Facade
{
    /// <summary>
    /// 销售单(西药,中药)外观类:取药用的收费单、处方、患者及库存查询
    /// </summary>
    public class SellMedicineFCD
    {
        /// <summary>
        /// 得到当天已结算的患者(每张收费单一行)
        /// </summary>
        /// <param name="mode">0 全部,1 含西药单,2 含中药单</param>
        /// <param name="day">日期</param>
        /// <returns>列 ID(收费单号),PatientID,Name,Sex,Age,State,StateCode</returns>
        public DataTable GetPatientInfoTake(int mode, DateTime day)
        {
            // Any mode other than 1 or 2 leaves the filter empty and returns every slip settled
            // that day.
            string filter = "";
            if (mode == 1)
                filter = " and exists (select * from RetailFees where PatientFeesID=PatientFees.ID and ItemID like '%X%')";
            if (mode == 2)
                filter = " and exists (select * from RetailFees where PatientFeesID=PatientFees.ID and ItemID not like '%X%')";
            // Rows come one per fee slip, so a patient with two slips that day appears twice. Sex
            // is a boolean shown as 男 when true. State 16 shows as 已取药 and any other value as 未取药,
            // while StateCode keeps the raw number.
            return SQLHelper.ExecuteDataTable(@"select PatientFees.ID, PatientFees.PatientID, PatientInfo.Name, iif(Sex,'男','女') as Sex,
                                                       Age, iif(PatientInfo.State=16,'已取药','未取药') as State, PatientInfo.State as StateCode
                                                from PatientFees inner join PatientInfo on PatientFees.PatientID=PatientInfo.ID
                                                where FeesDate>=? and FeesDate<?" + filter + " order by PatientFees.ID",
                DateParams(day));
        }
        /// <summary>
        /// 按拼音码得到当天已结算的患者
        /// </summary>
        /// <param name="pinyin">拼音码</param>
        /// <returns>Code 患者编号,Name 姓名</returns>
        public Bind[] GetPatientInfoByChsCode(string pinyin)
        {
            List<OleDbParameter> parameters = new List<OleDbParameter>();
            // The pattern comes first because its placeholder precedes the two date placeholders.
            // A null pinyin becomes just "%" and matches every code.
            parameters.Add(new OleDbParameter("?", pinyin + "%"));
            // This lookup uses today's date, unlike the others, which take a day argument.
            parameters.AddRange(DateParams(DateTime.Now.Date));
            List<Bind> list = new List<Bind>();
            // The IN subquery returns each matching patient once, even if they have several slips
            // today.
            foreach (DataRow row in SQLHelper.ExecuteDataTable(@"select ID, Name from PatientInfo where ChsCode like ?
                                                                 and ID in (select PatientID from PatientFees where FeesDate>=? and FeesDate<?) order by ID",
                parameters.ToArray()).Rows)
            {
                list.Add(new Bind(row["ID"].ToString(), row["Name"].ToString()));
            }
            return list.ToArray();
        }
        /// <summary>
        /// 得到患者当天收费的处方/消费单
        /// </summary>
        /// <param name="patientID">患者编号</param>
        /// <param name="day">日期</param>
        /// <returns>列 ItemID,State(已取的排在前面)</returns>
        public DataTable GetRetailFeesTake(string patientID, DateTime day)
        {
            List<OleDbParameter> parameters = new List<OleDbParameter>();
            // patientID binds first, then the two bounds of the day.
            parameters.Add(new OleDbParameter("?", patientID));
            parameters.AddRange(DateParams(day));
            // Sorting by State descending puts higher states first, with ItemID breaking ties. If
            // the patient has no fees that day, the table is empty.
            return SQLHelper.ExecuteDataTable(@"select ItemID, RetailFees.State from RetailFees inner join PatientFees on RetailFees.PatientFeesID=PatientFees.ID
                                                where PatientID=? and FeesDate>=? and FeesDate<? order by RetailFees.State desc, ItemID",
                parameters.ToArray());
        }
        /// <summary>
        /// 得到当天某收费单的处方/消费单
        /// </summary>
        /// <param name="feesID">收费单号</param>
        /// <param name="day">日期</param>
        /// <returns>列 PatientID,PatientName,ItemID,State(已取的排在前面)</returns>
        public DataTable GetRetailFeesTakeByFeesID(string feesID, DateTime day)
        {
            List<OleDbParameter> parameters = new List<OleDbParameter>();
            parameters.Add(new OleDbParameter("?", feesID));
            parameters.AddRange(DateParams(day));
            // Jet needs the parentheses around the first join when three tables are joined. The
            // LEFT JOIN keeps slips whose patient row is missing, with PatientName null. The fee
            // ID must also fall on the given day, or nothing is returned.
            return SQLHelper.ExecuteDataTable(@"select PatientFees.PatientID, PatientInfo.Name as PatientName, ItemID, RetailFees.State
                                                from (RetailFees inner join PatientFees on RetailFees.PatientFeesID=PatientFees.ID) left join PatientInfo on PatientFees.PatientID=PatientInfo.ID
                                                where PatientFees.ID=? and FeesDate>=? and FeesDate<? order by RetailFees.State desc, ItemID",
                parameters.ToArray());
        }
        /// <summary>
        /// 得到处方/消费单的收费状态
        /// </summary>
        /// <param name="id">处方编号或消费单号</param>
        /// <returns>列 State</returns>
        public DataTable GetRetailFeesByMdc(string id)
        {
            // Every RetailFees row with this ItemID is returned, so the result may be empty or
            // hold more than one State.
            return SQLHelper.ExecuteDataTable("select State from RetailFees where ItemID=?", new OleDbParameter("?", id));
        }
        /// <summary>
        /// 得到处方信息
        /// </summary>
        /// <param name="id">处方编号</param>
        public DataTable GetPrescriptionInfoByID(string id)
        {
            return SQLHelper.ExecuteDataTable(@"select ClinicalDiagnosis, SubjectType, PrescribingDoctor, AllocateDruggist, ReviewDruggist, PatientID, Recipes
                                                from PrescriptionInfo where ID=?", new OleDbParameter("?", id));
        }
        /// <summary>
        /// 得到患者信息
        /// </summary>
        /// <param name="id">患者编号</param>
        /// <returns>列 Name,Sex(true 为男),Age,AgeUnit</returns>
        public DataTable GetPatientInfoByID(string id)
        {
            return SQLHelper.ExecuteDataTable("select Name, Sex, Age, AgeUnit from PatientInfo where ID=?", new OleDbParameter("?", id));
        }
        /// <summary>
        /// 得到西药单的药品列表
        /// </summary>
        /// <param name="id">处方编号或消费单号</param>
        /// <returns>列 BarCode,Count,ID(条形码),Name,Standards,Unit</returns>
        public DataTable GetRetailList(string id)
        {
            // The bar code is returned twice, once as ID. The LEFT JOIN keeps lines whose bar code
            // is not in MdcRoom, with Name and Standards null. The unit comes from the line's own
            // UnitCode.
            return SQLHelper.ExecuteDataTable(@"select Retail.BarCode, Retail.[Count], Retail.BarCode as ID, MdcRoom.Name, MdcRoom.Standards,
                                                       (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code=Retail.UnitCode)) as Unit
                                                from Retail left join MdcRoom on Retail.BarCode=MdcRoom.BarCode where Retail.ConsumptionID=?",
                new OleDbParameter("?", id));
        }
        /// <summary>
        /// 得到中药单的中药列表
        /// </summary>
        /// <param name="id">处方编号或消费单号</param>
        /// <returns>列 ChsMdcID,Count,Amount(剂数),ID(中药ID),Name,Unit</returns>
        public DataTable GetRetailChsList(string id)
        {
            // Has the same shape for Chinese medicine. ID repeats ChsMdcID, Amount comes next to
            // Count, and lines missing from MdcChsRoom keep a null Name.
            return SQLHelper.ExecuteDataTable(@"select RetailChs.ChsMdcID, RetailChs.[Count], RetailChs.Amount, RetailChs.ChsMdcID as ID, MdcChsRoom.Name,
                                                       (select Name from BaseInfo Where (MdsType='Z' and NodeType='DW' and Code=RetailChs.UnitCode)) as Unit
                                                from RetailChs left join MdcChsRoom on RetailChs.ChsMdcID=MdcChsRoom.ID where RetailChs.ConsumptionID=?",
                new OleDbParameter("?", id));
        }
        /// <summary>
        /// 得到西药的有库存批次(先入库的在前)
        /// </summary>
        /// <param name="barCode">条形码</param>
        public DataTable GetSellMdcRoom(string barCode)
        {
            // Only batches with Count above zero are returned, earliest InStorageDate first, so a
            // caller issuing stock in row order uses older batches before newer ones. An unknown
            // or out-of-stock bar code gives an empty table.
            return SQLHelper.ExecuteDataTable(@"select MdcRoom.BarCode, Name, Standards,
                                                       (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code=MdcRoom.UnitCode)) as Unit,
                                                       MdcBatch.InPrice, MdcBatch.OutPrice, MdcBatch.[Count], LicenseTitle,
                                                       (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code=MdcRoom.ProductionFactoryCode)) as ProductionFactory,
                                                       MdcRoom.UnitCode, IsDiscount, IsFraction, FractionBase, MdcBatch.InStorageDate, BatchNumber, PriceCode,
                                                       EffectiveDate, Location, Discount
                                                from MdcRoom, MdcBatch where MdcRoom.BarCode=MdcBatch.BarCode and MdcRoom.BarCode=? and MdcBatch.[Count]>0
                                                order by MdcBatch.InStorageDate", new OleDbParameter("?", barCode));
        }
        /// <summary>
        /// 得到中药的有库存批次(先入库的在前)
        /// </summary>
        /// <param name="chsMdcID">中药ID</param>
        public DataTable GetSellMdcChsRoom(string chsMdcID)
        {
            // Batches join to the herb through the shared ID column. Filtering and ordering work
            // as in GetSellMdcRoom.
            return SQLHelper.ExecuteDataTable(@"select MdcChsRoom.ID, Name, Standards,
                                                       (select Name from BaseInfo Where (MdsType='Z' and NodeType='DW' and Code=MdcChsRoom.UnitCode)) as Unit,
                                                       MdcChsBatch.InPrice, MdcChsBatch.OutPrice, MdcChsBatch.[Count],
                                                       (select Name from BaseInfo Where (MdsType='Z' and NodeType='CD' and Code=MdcChsRoom.ProductionAreaCode)) as ProductionArea,
                                                       MdcChsRoom.UnitCode, IsDiscount, IsFraction, FractionBase, MdcChsBatch.InStorageDate, PriceCode, Location, Discount
                                                from MdcChsRoom, MdcChsBatch where MdcChsRoom.ID=MdcChsBatch.ID and MdcChsRoom.ID=? and MdcChsBatch.[Count]>0
                                                order by MdcChsBatch.InStorageDate", new OleDbParameter("?", chsMdcID));
        }
        /// <summary>
        /// 更新处方/消费单的取药状态
        /// </summary>
        /// <param name="id">处方编号或消费单号</param>
        /// <param name="state">状态(6 已取)</param>
        public int UpdateRetailFeesState(string id, int state)
        {
            // state binds before id, matching SET before WHERE. Every row with that ItemID is
            // updated and the number of affected rows is returned.
            return SQLHelper.ExecuteNonQuery(CommandType.Text, "update RetailFees set State=? where ItemID=?",
                new OleDbParameter("?", state), new OleDbParameter("?", id));
        }
        /// <summary>
        /// 更新处方状态
        /// </summary>
        /// <param name="id">处方编号</param>
        /// <param name="state">状态(4 已完成)</param>
        public int UpdatePrescriptionInfoState(string id, int state)
        {
            // state binds first, then id. The method returns 0 when no prescription has that ID.
            return SQLHelper.ExecuteNonQuery(CommandType.Text, "update PrescriptionInfo set State=? where ID=?",
                new OleDbParameter("?", state), new OleDbParameter("?", id));
        }
        /// <summary>
        /// 更新患者状态
        /// </summary>
        /// <param name="patientID">患者编号</param>
        /// <param name="state">状态(15 尚有药未取,16 已取药)</param>
        public int UpdatePatientInfoState(string patientID, int state)
        {
            // state binds first, then patientID. The method returns the number of patient rows
            // changed.
            return SQLHelper.ExecuteNonQuery(CommandType.Text, "update PatientInfo set State=? where ID=?",
                new OleDbParameter("?", state), new OleDbParameter("?", patientID));
        }
        /// <summary>
        /// 当天的起止参数(含起,不含止)
        /// </summary>
        private OleDbParameter[] DateParams(DateTime day)
        {
            // Both bounds come from day.Date, so the time of day is dropped. An afternoon value
            // still covers midnight up to, but not including, the next midnight, which keeps a fee
            // dated exactly at the following midnight out.
            return new OleDbParameter[] { new OleDbParameter("?", day.Date), new OleDbParameter("?", day.Date.AddDays(1)) };
        }
    }
}
