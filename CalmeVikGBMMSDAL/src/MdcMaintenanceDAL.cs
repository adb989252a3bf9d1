/*
 * Reads and writes Western-medicine maintenance records through SQLHelper, and lists stocked drugs
 * that still need maintenance in a period. Each query is built by placing a condition fragment
 * into SQL_SELECT or SQL_UN_SELECT with string.Format. GetParamArr builds the parameters in the
 * same order as the placeholders appear, because the OLE DB provider binds them by position rather
 * than by name. Insert and Update share one parameter array whose last element is ID. Insert does
 * not create an ID itself; GetNewMaintenanceID supplies one by reading the day's highest ID
 * through GetNewID, which is internal static so other classes in the assembly can reuse it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using CalmeVik.GBMMS.DBUtility;
using CalmeVik.GBMMS.Model;
namespace CalmeVik.GBMMS.DAL
{
    /// <summary>
    /// 西药养护的数据访问。养护记录在 MdcMaintenance(按条码),待养护的是库存中(IsUnSell=0,
    /// 各批次数量合计大于0)且在期间内没有养护记录的西药。
    /// </summary>
    public class MdcMaintenanceDAL
    {
        #region SQL语句
        //插入
        private const string SQL_INSERT = @"INSERT INTO MdcMaintenance(BarCode,InStorageDate,BatchNumber,MaintenancePerson,MaintenanceCount,MaintenanceDate,MaintenanceInfo,[Memo],ID)
                                                                VALUES(@BarCode,@InStorageDate,@BatchNumber,@MaintenancePerson,@MaintenanceCount,@MaintenanceDate,@MaintenanceInfo,@Memo,@ID)";
        //修改
        private const string SQL_EDIT = @"UPDATE MdcMaintenance SET BarCode=@BarCode,InStorageDate=@InStorageDate,BatchNumber=@BatchNumber,MaintenancePerson=@MaintenancePerson,MaintenanceCount=@MaintenanceCount,
                                                 MaintenanceDate=@MaintenanceDate,MaintenanceInfo=@MaintenanceInfo,[Memo]=@Memo WHERE ID=@ID";
        //最大的当日编号
        private const string SQL_MAX_ID = @"select max(ID) from MdcMaintenance where ID like @ID";
        /// <summary>
        /// 养护记录,{0} 为条件
        /// </summary>
        private const string SQL_SELECT = @"SELECT MdcMaintenance.ID,MdcMaintenance.BarCode,Name,Standards,
                                       (select Name from BaseInfo Where (MdsType='X' and NodeType='FL' and Code=MdcRoom.TypeCode)) as Type,
                                       (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code=MdcRoom.UnitCode)) as Unit,
                                       (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code=MdcRoom.ProductionFactoryCode)) as ProductionFactory,
                                       TypeCode,ChsCode,MdcMaintenance.InStorageDate,MdcMaintenance.BatchNumber,MaintenancePerson,MaintenanceCount,MaintenanceDate,MaintenanceInfo,[Memo]
                                    FROM MdcMaintenance LEFT OUTER JOIN MdcRoom ON MdcMaintenance.BarCode = MdcRoom.BarCode where {0} order by MaintenanceDate";
        //期间
        private const string SQL_PERIOD = @"MaintenanceDate>=@StartDate and MaintenanceDate<=@EndDate";
        /// <summary>
        /// 待养护(计划表的列,批次信息取最近入库的批次),{0} 为条件
        /// </summary>
        private const string SQL_UN_SELECT = @"SELECT (select Name from BaseInfo Where (MdsType='X' and NodeType='FL' and Code=MdcRoom.TypeCode)) as Type,
                                       (select Name from BaseInfo Where (MdsType='X' and NodeType='DW' and Code=MdcRoom.UnitCode)) as Unit,
                                       (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code=MdcRoom.ProductionFactoryCode)) as ProductionFactory
                                      ,(select top 1 SupplyFactoryCode from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode order by InStorageDate desc)  as SupplyFactoryCode
                                      ,(select top 1 InStorageDate from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode order by InStorageDate desc)  as InStorageDate
                                      ,(select top 1 iif(format(EffectiveDate,'YYYY-MM-DD')='1753-01-01','' ,cstr(EffectiveDate)) as EffectiveDate from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode order by InStorageDate desc)  as EffectiveDate
                                      ,(select Name from BaseInfo Where (MdsType='X' and NodeType='GY' and Code=(select top 1 SupplyFactoryCode from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode order by InStorageDate desc))) as SupplyFactory
                                      ,(select sum(Count) from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode)  as [Count],MdcRoom.BarCode,Name,TypeCode,ChsCode,MdcRoom.UnitCode,LicenseTitle,Standards,ProductionFactoryCode
                                      ,(SELECT Name FROM BaseInfo WHERE (MdsType = 'X' AND NodeType = 'JX' AND Code = MdcRoom.DrugFormCode)) AS DrugForm
                                      ,(select top 1 BatchNumber from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode order by InStorageDate desc) as BatchNumber
                                    FROM MdcRoom where IsUnSell=0 and MdcRoom.BarCode not like '%*' and (select sum(Count) from MdcBatch where MdcBatch.BarCode=MdcRoom.BarCode)>0 {0} order by TypeCode";
        //期间内没有养护记录
        private const string SQL_UN_PERIOD = @" and not exists (select ID from MdcMaintenance where MdcMaintenance.BarCode=MdcRoom.BarCode and MaintenanceDate>=@StartDate and MaintenanceDate<=@EndDate)";
        #endregion

        #region 养护记录
        /// <summary>
        /// 通过ID得到养护记录
        /// </summary>
        public DataTable GetMdcMaintenance(string id)
        {
            // ID is matched exactly. The LEFT OUTER JOIN keeps a record even when its bar code has
            // no MdcRoom row; Name, Standards and the looked-up names then come back null.
            return SQLHelper.ExecuteDataTable(string.Format(SQL_SELECT, "MdcMaintenance.ID=@ID"), new OleDbParameter("@ID", id));
        }
        /// <summary>
        /// 通过日期得到养护记录
        /// </summary>
        public DataTable GetMdcMaintenance(DateTime startDate, DateTime endDate)
        {
            // SQL_PERIOD is the whole condition, so its two placeholders take the start and end
            // dates in that order. Both ends are inclusive, so a record dated exactly at endDate
            // is returned.
            return SQLHelper.ExecuteDataTable(string.Format(SQL_SELECT, SQL_PERIOD), GetParamArr(startDate, endDate));
        }
        /// <summary>
        /// 通过分类代码和日期得到养护记录
        /// </summary>
        public DataTable GetMdcMaintenance(string typeCode, DateTime startDate, DateTime endDate)
        {
            // TypeCode is MdcRoom's column, so with this filter records whose bar code has no
            // MdcRoom row drop out even though the join is outer. typeCode binds third because its
            // condition follows the two dates.
            return SQLHelper.ExecuteDataTable(string.Format(SQL_SELECT, SQL_PERIOD + " and TypeCode=@TypeCode"), GetParamArr(startDate, endDate, typeCode));
        }
        /// <summary>
        /// 通过条码和日期得到养护记录
        /// </summary>
        public DataTable GetMdcMaintenanceByBarCode(string barCode, DateTime startDate, DateTime endDate)
        {
            // The bar code is qualified with MdcMaintenance because both joined tables have a
            // BarCode column. It binds third, after the dates.
            return SQLHelper.ExecuteDataTable(string.Format(SQL_SELECT, SQL_PERIOD + " and MdcMaintenance.BarCode=@BarCode"), GetParamArr(startDate, endDate, barCode));
        }
        /// <summary>
        /// 通过代码(LIKE)和日期得到养护记录
        /// </summary>
        public DataTable GetMdcMaintenanceByChsCode(string chsCode, DateTime startDate, DateTime endDate)
        {
            // chsCode goes to LIKE unchanged, so a prefix search needs the caller to include the
            // wildcard, for example "ab%". Without one, the comparison acts as an exact match.
            return SQLHelper.ExecuteDataTable(string.Format(SQL_SELECT, SQL_PERIOD + " and ChsCode like @ChsCode"), GetParamArr(startDate, endDate, chsCode));
        }
        #endregion

        #region 待养护
        /// <summary>
        /// 通过条码得到库存中的西药(不看养护记录)
        /// </summary>
        public DataTable GetUnMdcMaintenanceByBarCode(string barCode)
        {
            // Only the bar code condition is appended, so the drug is returned whenever it is
            // sellable, its bar code does not end in '*' and its batch counts sum above zero,
            // whether or not it was maintained. The single parameter is the only placeholder.
            return SQLHelper.ExecuteDataTable(string.Format(SQL_UN_SELECT, " and MdcRoom.BarCode=@BarCode"), new OleDbParameter("@BarCode", barCode));
        }
        /// <summary>
        /// 通过日期得到待养护的西药
        /// </summary>
        public DataTable GetUnMdcMaintenance(DateTime startDate, DateTime endDate)
        {
            // SQL_UN_PERIOD adds a NOT EXISTS over MdcMaintenance, so a drug drops out as soon as
            // any record falls between the two dates inclusive. SQL_UN_SELECT has no placeholders
            // before {0}, so the dates bind first.
            return SQLHelper.ExecuteDataTable(string.Format(SQL_UN_SELECT, SQL_UN_PERIOD), GetParamArr(startDate, endDate));
        }
        /// <summary>
        /// 通过分类代码和日期得到待养护的西药
        /// </summary>
        public DataTable GetUnMdcMaintenance(string typeCode, DateTime startDate, DateTime endDate)
        {
            // Works like the period-only query, with TypeCode appended after the period clause to
            // match typeCode's third position in the array.
            return SQLHelper.ExecuteDataTable(string.Format(SQL_UN_SELECT, SQL_UN_PERIOD + " and TypeCode=@TypeCode"), GetParamArr(startDate, endDate, typeCode));
        }
        /// <summary>
        /// 通过条码和日期得到待养护的西药
        /// </summary>
        public DataTable GetUnMdcMaintenanceByBarCode(string barCode, DateTime startDate, DateTime endDate)
        {
            // Combines the period check with a bar code match. The table is empty if that drug
            // already has a record in the period, is not sellable or has no stock.
            return SQLHelper.ExecuteDataTable(string.Format(SQL_UN_SELECT, SQL_UN_PERIOD + " and MdcRoom.BarCode=@BarCode"), GetParamArr(startDate, endDate, barCode));
        }
        /// <summary>
        /// 通过代码(LIKE)和日期得到待养护的西药
        /// </summary>
        public DataTable GetUnMdcMaintenanceByChsCode(string chsCode, DateTime startDate, DateTime endDate)
        {
            // LIKE works as in GetMdcMaintenanceByChsCode, so any wildcard must already be in
            // chsCode.
            return SQLHelper.ExecuteDataTable(string.Format(SQL_UN_SELECT, SQL_UN_PERIOD + " and ChsCode like @ChsCode"), GetParamArr(startDate, endDate, chsCode));
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 构造期间参数,value 为其后的一个条件值(按位置绑定,顺序同SQL);中药养护也用
        /// </summary>
        internal static OleDbParameter[] GetParamArr(DateTime startDate, DateTime endDate, params string[] value)
        {
            // The array holds the two dates plus one slot per extra value. With no extra values it
            // holds only the dates, which matches a condition that is just the period.
            OleDbParameter[] paras = new OleDbParameter[2 + value.Length];
            paras[0] = new OleDbParameter("@StartDate", OleDbType.Date);
            paras[0].Value = startDate;
            paras[1] = new OleDbParameter("@EndDate", OleDbType.Date);
            paras[1].Value = endDate;
            // Every extra value gets the same name @Value and its type is inferred from a string.
            // The names do not matter because binding is positional, so the values must come in
            // the order their placeholders follow the dates.
            for (int i = 0; i < value.Length; i++)
                paras[2 + i] = new OleDbParameter("@Value", value[i]);
            return paras;
        }
        /// <summary>
        /// 构造参数,顺序同 SQL_INSERT 与 SQL_EDIT(ID 在最后)
        /// </summary>
        private OleDbParameter[] GetParamArr(MdcMaintenance mdcMaintenance)
        {
            // Adding, removing or reordering a column in SQL_INSERT or SQL_EDIT needs the same
            // change here. The provider ignores names, so a mismatch puts values into the wrong
            // columns without any error.
            OleDbParameter paraBarCode = new OleDbParameter("@BarCode", OleDbType.VarChar, 30);
            paraBarCode.Value = mdcMaintenance.BarCode;
            OleDbParameter paraInStorageDate = new OleDbParameter("@InStorageDate", OleDbType.Date);
            paraInStorageDate.Value = mdcMaintenance.InStorageDate;
            OleDbParameter paraBatchNumber = new OleDbParameter("@BatchNumber", OleDbType.VarChar, 30);
            paraBatchNumber.Value = mdcMaintenance.BatchNumber;
            OleDbParameter paraPerson = new OleDbParameter("@MaintenancePerson", OleDbType.VarChar, 20);
            paraPerson.Value = mdcMaintenance.MaintenancePerson;
            OleDbParameter paraCount = new OleDbParameter("@MaintenanceCount", OleDbType.Integer);
            paraCount.Value = mdcMaintenance.MaintenanceCount;
            OleDbParameter paraDate = new OleDbParameter("@MaintenanceDate", OleDbType.Date);
            paraDate.Value = mdcMaintenance.MaintenanceDate;
            OleDbParameter paraInfo = new OleDbParameter("@MaintenanceInfo", OleDbType.VarChar, 255);
            paraInfo.Value = mdcMaintenance.MaintenanceInfo;
            OleDbParameter paraMemo = new OleDbParameter("@Memo", OleDbType.VarChar, 255);
            paraMemo.Value = mdcMaintenance.Memo;
            // The ID is not generated here. For Update it selects the row to change, and for
            // Insert a new one can come from GetNewMaintenanceID.
            OleDbParameter paraID = new OleDbParameter("@ID", OleDbType.VarChar, 30);
            paraID.Value = mdcMaintenance.ID;
            return new OleDbParameter[] { paraBarCode, paraInStorageDate, paraBatchNumber, paraPerson, paraCount, paraDate, paraInfo, paraMemo, paraID };
        }
        /// <summary>
        /// 插入
        /// </summary>
        public int Insert(MdcMaintenance mdcMaintenance)
        {
            // Returns the number of rows inserted, and any database error propagates as an
            // OleDbException.
            return SQLHelper.ExecuteNonQuery(CommandType.Text, SQL_INSERT, GetParamArr(mdcMaintenance));
        }
        /// <summary>
        /// 编辑
        /// </summary>
        public int Update(MdcMaintenance mdcMaintenance)
        {
            // Returns 0 when no row has the given ID, so a caller can detect an update that
            // matched nothing.
            return SQLHelper.ExecuteNonQuery(CommandType.Text, SQL_EDIT, GetParamArr(mdcMaintenance));
        }
        /// <summary>
        /// 得到新的养护ID:当日日期加4位序号(yyyyMMdd0001)
        /// </summary>
        public string GetNewMaintenanceID()
        {
            return GetNewID(SQL_MAX_ID);
        }
        /// <summary>
        /// 由取当日最大ID的SQL得到新ID;中药养护也用
        /// </summary>
        internal static string GetNewID(string sqlMaxID)
        {
            // The prefix comes from the local clock, so numbering starts again at 0001 on each new
            // day.
            string day = DateTime.Now.ToString("yyyyMMdd");
            // LIKE with the day plus '%' selects that day's IDs, and MAX over text compares
            // strings. That matches numeric order for IDs built here because they share one
            // length. An aggregate always yields one row, so Rows[0] exists, and its value is
            // DBNull when the day has no IDs yet.
            object max = SQLHelper.ExecuteDataTable(sqlMaxID, new OleDbParameter("@ID", day + "%")).Rows[0][0];
            // Substring(8) drops the eight-character day prefix and parses the sequence. If the
            // day's highest ID ends in 0041, no becomes 42; if there is none, no is 1.
            int no = max == DBNull.Value ? 1 : int.Parse(max.ToString().Substring(8)) + 1;
            // The "0000" format pads the sequence to four digits, so 42 becomes 0042.
            return day + no.ToString("0000");
        }
        #endregion
    }
}
