/*
 * Reads and writes rows of the MdcChsPriceTag table through SQLHelper, using fixed SQL texts held
 * as constants. Insert and Update share one parameter builder, whose order has to match both
 * statements. Single-ID lookups and deletes share a one-parameter builder. The price report joins
 * price tags to batch and room data, resolving display names from BaseInfo, and can be narrowed to
 * one ID by filling a format slot in the SQL.
 */
using System;
using System.Data;
using System.Data.OleDb;
using CalmeVik.GBMMS.DBUtility;
using CalmeVik.GBMMS.Model;
namespace CalmeVik.GBMMS.DAL
{
    /// <summary>
    /// Holds no state between calls, so each method stands alone and one instance can be reused.
    /// </summary>
    public class MdcChsPriceTagDAL
    {

        #region SQL语句
        //插入
        private const string SQL_INSERT = @"INSERT INTO MdcChsPriceTag(Type,Name,Standards  ,ProductionArea,Unit  ,OutPrice ,InStorageDate,ID )
                                                                VALUES(@Type,@Name,@Standards  ,@ProductionArea  ,@Unit  ,@OutPrice,@InStorageDate,@ID)";
        //修改
        private const string SQL_EDIT = @"UPDATE  MdcChsPriceTag SET Type=@Type,Name=@Name,Standards =@Standards ,ProductionArea=@ProductionArea    ,Unit=@Unit  ,OutPrice=@OutPrice ,InStorageDate=@InStorageDate WHERE  ID=@ID";
        //删除
        private const string SQL_DELETE = @"delete  from MdcChsPriceTag where ID=@ID";
        //删除
        private const string SQL_DELETE_ALL = @"delete  from MdcChsPriceTag";
        /// <summary>
        /// Returns every column of every price tag, with no filter or ordering.
        /// </summary>
        private const string SQL_SELECT = "select *  from MdcChsPriceTag";
       #region BaseBatch
        private const string SQL_SELECT_ID = @"select *  from MdcChsPriceTag where ID=@ID";
       #endregion
        /// <summary>
        /// Temp is every batch left-joined to its room row by ID, so room columns are null when a
        /// batch has no room row. Each inner select fetches a display name from BaseInfo using a
        /// fixed MdsType/NodeType pair and a code from that row. A tag matches a Temp row only when
        /// both ID and InStorageDate are equal. {0} receives extra WHERE text: empty for every tag,
        /// or an ID filter.
        /// </summary>
        private const string SQL_PRICE_REPORT = @"select Temp.* from MdcChsPriceTag, 
                                                         ( select 
                                                              (select Name from BaseInfo Where (MdsType='Z' and NodeType='FL' and Code=MdcChsRoom.TypeCode)) as 分类,
                                                              (select Name from BaseInfo Where (MdsType='Z' and NodeType='DW' and Code=MdcChsRoom.UnitCode)) as 单位,
                                                              (select Name from BaseInfo Where (MdsType='X' and NodeType='SC' and Code=MdcChsRoom.ProductionFactoryCode)) as 生产厂商,
                                                             (select Name from BaseInfo Where (MdsType='Z' and NodeType='CD' and Code=MdcChsRoom.ProductionAreaCode)) as 产地,
                                                            
                                                              MdcChsRoom.Name as 名称 ,MdcChsRoom.Standards as 规格,MdcChsRoom.IsFraction as 是否参与积分,MdcChsRoom.IsDiscount as 是否折扣,MdcChsRoom.Discount  as 折扣,
                                                             (select Name from BaseInfo Where (MdsType='Z' and NodeType='GY' and Code=MdcChsBatch.SupplyFactoryCode)) as 供应厂商,
                                                              ProductionDate as 生产日期  , 
                                                              EffectiveDate as 有效日期 , 
                                                               OutPrice as 售价,BatchNumber as 批号,MdcChsBatch.ID as ID ,MdcChsBatch.InStorageDate as 入库时间
                                                        from MdcChsBatch left join  MdcChsRoom  on MdcChsBatch.ID = MdcChsRoom.ID) as Temp  
                                                        where  MdcChsPriceTag.ID=Temp.ID and  MdcChsPriceTag.InStorageDate=Temp.入库时间 {0}";
        #endregion

        #region GetMdcPriceReport
        /// <summary>
        /// 获得价格报表
        /// </summary>
        public DataTable GetMdcChsPriceTagReport(string id)
        {
            // The filter text begins with " and" so it joins onto the existing WHERE clause.
            return SQLHelper.ExecuteDataTable(string.Format(SQL_PRICE_REPORT, " and MdcChsPriceTag.ID=@ID"), GetIdParamArr(id));
        }
        /// <summary>
        /// 获得价格报表
        /// </summary>
        public DataTable GetMdcChsPriceTagReport()
        {
            // An empty filter leaves the WHERE clause as the ID and date join alone, so the report
            // covers every matched tag.
            return SQLHelper.ExecuteDataTable(string.Format(SQL_PRICE_REPORT, ""), null);
        }

        #endregion

        #region 公共方法
        /// <summary>
        /// 构造ID参数
        /// </summary>
        /// <param name="id"></param>
        private OleDbParameter[] GetIdParamArr(string id)
        {
            OleDbParameter paraID = new OleDbParameter("@ID", OleDbType.VarChar, 30);
            // A null id is sent as an empty string, not as a database null, so it matches only
            // rows whose ID is empty.
            paraID.Value = id ?? string.Empty;
            return new OleDbParameter[] { paraID };
        }
        /// <summary>
        /// 构造参数
        /// </summary>
        /// <param name="mdcPrice"></param>
        private OleDbParameter[] GetParamArr(MdcChsPriceTag mdcPrice)
        {
            // The OLE DB provider binds parameters by position, not by name. This array's order
            // must therefore follow the column order in both SQL_INSERT and SQL_EDIT.
            OleDbParameter paraType = new OleDbParameter("@Type", OleDbType.VarChar, 30);
            paraType.Value = mdcPrice.Type;
            OleDbParameter paraName = new OleDbParameter("@Name", OleDbType.VarChar, 40);
            paraName.Value = mdcPrice.Name;
            OleDbParameter paraStandards = new OleDbParameter("@Standards", OleDbType.VarChar, 40);
            paraStandards.Value = mdcPrice.Standards;
            OleDbParameter paraPA = new OleDbParameter("@ProductionArea", OleDbType.VarChar, 60);
            paraPA.Value = mdcPrice.ProductionArea;
            OleDbParameter paraUnit = new OleDbParameter("@Unit", OleDbType.VarChar, 10);
            paraUnit.Value = mdcPrice.Unit;
            // OutPrice is sent as a single-precision float.
            OleDbParameter paraOutPrice = new OleDbParameter("@OutPrice", OleDbType.Single);
            paraOutPrice.Value = mdcPrice.OutPrice;
            // The report matches on this stored date with an equality test, so a tag's date must
            // equal its batch's InStorageDate to appear there.
            OleDbParameter paraInStorageDate = new OleDbParameter("@InStorageDate", OleDbType.Date);
            paraInStorageDate.Value = mdcPrice.InStorageDate;
            OleDbParameter paraID = new OleDbParameter("@ID", OleDbType.VarChar, 30);
            paraID.Value = mdcPrice.ID;
            // ID comes last because it is last in the INSERT column list and is the WHERE
            // parameter after the SET list in UPDATE.
            return new OleDbParameter[] { paraType, paraName, paraStandards, paraPA, paraUnit, paraOutPrice, paraInStorageDate,paraID };
        }
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="mdcPrice"></param>
        public int Insert(MdcChsPriceTag mdcPrice)
        {
            return SQLHelper.ExecuteNonQuery(CommandType.Text, SQL_INSERT, GetParamArr(mdcPrice));
        }
        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="mdcPrice"></param>
        public int Update(MdcChsPriceTag mdcPrice)
        {
            // Only the row whose ID matches is changed; the ID itself cannot be altered this way.
            return SQLHelper.ExecuteNonQuery(CommandType.Text, SQL_EDIT, GetParamArr(mdcPrice));
        }
        /// <summary>
        /// 删除所有
        /// </summary>
        public int Delete()
        {
            // Clears the whole table, with no condition.
            return SQLHelper.ExecuteNonQuery(CommandType.Text, SQL_DELETE_ALL, null);
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        public int Delete(string id)
        {
            // Removes only the rows whose ID equals the given id, with null treated as an empty
            // string.
            return SQLHelper.ExecuteNonQuery(CommandType.Text, SQL_DELETE, GetIdParamArr(id));
        }
        /// <summary>
        /// 获取
        /// </summary>
        /// <param name="id"></param>
        public DataTable GetMdcPriceTag(string id)
        {
            // Returns a table, not a single model object, with zero rows when the ID is not
            // present.
            return SQLHelper.ExecuteDataTable(SQL_SELECT_ID, GetIdParamArr(id));
        }
        /// <summary>
        /// 获取
        /// </summary>
        public DataTable GetMdcPriceTag()
        {
            return SQLHelper.ExecuteDataTable(SQL_SELECT, null);
        }
        #endregion
    }
}
