using System;
using System.Data;
using System.Data.OleDb;
using CalmeVik.GBMMS.DBUtility;
using CalmeVik.GBMMS.Model;
namespace CalmeVik.GBMMS.DAL
{
    /// <summary>
    /// 中药养护的数据访问。养护记录在 MdcChsMaintenance(按中药ID ChsMdcID),待养护的是库存中
    /// (IsUnSell=0,各批次数量合计大于0)且在期间内没有养护记录的中药。
    /// </summary>
    public class MdcChsMaintenanceDAL
    {
        #region SQL语句
        //插入
        private const string SQL_INSERT = @"INSERT INTO MdcChsMaintenance(ChsMdcID,InStorageDate,MaintenancePerson,MaintenanceCount,MaintenanceDate,MaintenanceInfo,[Memo],ID)
                                                                VALUES(@ChsMdcID,@InStorageDate,@MaintenancePerson,@MaintenanceCount,@MaintenanceDate,@MaintenanceInfo,@Memo,@ID)";
        //修改
        private const string SQL_EDIT = @"UPDATE MdcChsMaintenance SET ChsMdcID=@ChsMdcID,InStorageDate=@InStorageDate,MaintenancePerson=@MaintenancePerson,MaintenanceCount=@MaintenanceCount,
                                                 MaintenanceDate=@MaintenanceDate,MaintenanceInfo=@MaintenanceInfo,[Memo]=@Memo WHERE ID=@ID";
        //最大的当日编号
        private const string SQL_MAX_ID = @"select max(ID) from MdcChsMaintenance where ID like @ID";
        /// <summary>
        /// 养护记录,{0} 为条件
        /// </summary>
        private const string SQL_SELECT = @"SELECT MdcChsMaintenance.ID,ChsMdcID,Name,Standards,
                                       (select Name from BaseInfo Where (MdsType='Z' and NodeType='FL' and Code=MdcChsRoom.TypeCode)) as Type,
                                       (select Name from BaseInfo Where (MdsType='Z' and NodeType='DW' and Code=MdcChsRoom.UnitCode)) as Unit,
                                       (select Name from BaseInfo Where (MdsType='Z' and NodeType='CD' and Code=MdcChsRoom.ProductionAreaCode)) as ProductionArea,
                                       TypeCode,ChsCode,MdcChsMaintenance.InStorageDate,MaintenancePerson,MaintenanceCount,MaintenanceDate,MaintenanceInfo,[Memo]
                                    FROM MdcChsMaintenance LEFT OUTER JOIN MdcChsRoom ON MdcChsMaintenance.ChsMdcID = MdcChsRoom.ID where {0} order by MaintenanceDate";
        //期间
        private const string SQL_PERIOD = @"MaintenanceDate>=@StartDate and MaintenanceDate<=@EndDate";
        /// <summary>
        /// 待养护(计划表的列,批次信息取最近入库的批次),{0} 为条件
        /// </summary>
        private const string SQL_UN_SELECT = @"SELECT (select Name from BaseInfo Where (MdsType='Z' and NodeType='FL' and Code=MdcChsRoom.TypeCode)) as Type,
                                       (select Name from BaseInfo Where (MdsType='Z' and NodeType='DW' and Code=MdcChsRoom.UnitCode)) as Unit,
                                       (select Name from BaseInfo Where (MdsType='Z' and NodeType='CD' and Code=MdcChsRoom.ProductionAreaCode)) as ProductionArea
                                      ,(select top 1 InPrice from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID order by InStorageDate desc)  as InPrice
                                      ,(select top 1 OutPrice from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID order by InStorageDate desc)  as OutPrice
                                      ,(select top 1 SupplyFactoryCode from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID order by InStorageDate desc)  as SupplyFactoryCode
                                      ,(select top 1 PriceCode from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID order by InStorageDate desc)  as PriceCode
                                      ,(select Name from BaseInfo Where (MdsType='Z' and NodeType='GY' and Code=(select top 1 SupplyFactoryCode from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID order by InStorageDate desc))) as SupplyFactory
                                      ,(select sum(Count) from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID)  as [Count]
                                      ,MdcChsRoom.ID,Name,TypeCode,ChsCode,UnitCode,Standards,ProductionAreaCode,MinStorage,MaxStorage
                                      ,(select top 1 InStorageDate from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID order by InStorageDate desc)  as InStorageDate
                                    FROM MdcChsRoom where IsUnSell=0 and MdcChsRoom.ID not like '%*' and (select sum(Count) from MdcChsBatch where MdcChsBatch.ID=MdcChsRoom.ID)>0 {0} order by TypeCode";
        //期间内没有养护记录
        private const string SQL_UN_PERIOD = @" and not exists (select ID from MdcChsMaintenance where MdcChsMaintenance.ChsMdcID=MdcChsRoom.ID and MaintenanceDate>=@StartDate and MaintenanceDate<=@EndDate)";
        #endregion

        #region 养护记录
        /// <summary>
        /// 通过ID得到养护记录
        /// </summary>
        public DataTable GetMdcChsMaintenance(string id)
        {
            return SQLHelper.ExecuteDataTable(string.Format(SQL_SELECT, "MdcChsMaintenance.ID=@ID"), new OleDbParameter("@ID", id));
        }
        /// <summary>
        /// 通过日期得到养护记录
        /// </summary>
        public DataTable GetMdcChsMaintenance(DateTime startDate, DateTime endDate)
        {
            return SQLHelper.ExecuteDataTable(string.Format(SQL_SELECT, SQL_PERIOD), MdcMaintenanceDAL.GetParamArr(startDate, endDate));
        }
        /// <summary>
        /// 通过分类代码和日期得到养护记录
        /// </summary>
        public DataTable GetMdcChsMaintenance(string typeCode, DateTime startDate, DateTime endDate)
        {
            return SQLHelper.ExecuteDataTable(string.Format(SQL_SELECT, SQL_PERIOD + " and TypeCode=@TypeCode"), MdcMaintenanceDAL.GetParamArr(startDate, endDate, typeCode));
        }
        /// <summary>
        /// 通过中药ID和日期得到养护记录
        /// </summary>
        public DataTable GetMdcChsMaintenanceByChsMdcID(string chsMdcID, DateTime startDate, DateTime endDate)
        {
            return SQLHelper.ExecuteDataTable(string.Format(SQL_SELECT, SQL_PERIOD + " and ChsMdcID=@ChsMdcID"), MdcMaintenanceDAL.GetParamArr(startDate, endDate, chsMdcID));
        }
        /// <summary>
        /// 通过代码(LIKE)和日期得到养护记录
        /// </summary>
        public DataTable GetMdcChsMaintenanceByChsCode(string chsCode, DateTime startDate, DateTime endDate)
        {
            return SQLHelper.ExecuteDataTable(string.Format(SQL_SELECT, SQL_PERIOD + " and ChsCode like @ChsCode"), MdcMaintenanceDAL.GetParamArr(startDate, endDate, chsCode));
        }
        #endregion

        #region 待养护
        /// <summary>
        /// 通过中药ID得到库存中的中药(不看养护记录)
        /// </summary>
        public DataTable GetUnMdcChsMaintenanceByChsMdcID(string chsMdcID)
        {
            return SQLHelper.ExecuteDataTable(string.Format(SQL_UN_SELECT, " and MdcChsRoom.ID=@ID"), new OleDbParameter("@ID", chsMdcID));
        }
        /// <summary>
        /// 通过日期得到待养护的中药
        /// </summary>
        public DataTable GetUnMdcChsMaintenance(DateTime startDate, DateTime endDate)
        {
            return SQLHelper.ExecuteDataTable(string.Format(SQL_UN_SELECT, SQL_UN_PERIOD), MdcMaintenanceDAL.GetParamArr(startDate, endDate));
        }
        /// <summary>
        /// 通过分类代码和日期得到待养护的中药
        /// </summary>
        public DataTable GetUnMdcChsMaintenance(string typeCode, DateTime startDate, DateTime endDate)
        {
            return SQLHelper.ExecuteDataTable(string.Format(SQL_UN_SELECT, SQL_UN_PERIOD + " and TypeCode=@TypeCode"), MdcMaintenanceDAL.GetParamArr(startDate, endDate, typeCode));
        }
        /// <summary>
        /// 通过中药ID和日期得到待养护的中药
        /// </summary>
        public DataTable GetUnMdcChsMaintenanceByChsMdcID(string chsMdcID, DateTime startDate, DateTime endDate)
        {
            return SQLHelper.ExecuteDataTable(string.Format(SQL_UN_SELECT, SQL_UN_PERIOD + " and MdcChsRoom.ID=@ID"), MdcMaintenanceDAL.GetParamArr(startDate, endDate, chsMdcID));
        }
        /// <summary>
        /// 通过代码(LIKE)和日期得到待养护的中药
        /// </summary>
        public DataTable GetUnMdcChsMaintenanceByChsCode(string chsCode, DateTime startDate, DateTime endDate)
        {
            return SQLHelper.ExecuteDataTable(string.Format(SQL_UN_SELECT, SQL_UN_PERIOD + " and ChsCode like @ChsCode"), MdcMaintenanceDAL.GetParamArr(startDate, endDate, chsCode));
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 构造参数,顺序同 SQL_INSERT 与 SQL_EDIT(ID 在最后)
        /// </summary>
        private OleDbParameter[] GetParamArr(MdcChsMaintenance mdcMaintenance)
        {
            OleDbParameter paraChsMdcID = new OleDbParameter("@ChsMdcID", OleDbType.VarChar, 30);
            paraChsMdcID.Value = mdcMaintenance.ChsMdcID;
            OleDbParameter paraInStorageDate = new OleDbParameter("@InStorageDate", OleDbType.Date);
            paraInStorageDate.Value = mdcMaintenance.InStorageDate;
            OleDbParameter paraPerson = new OleDbParameter("@MaintenancePerson", OleDbType.VarChar, 20);
            paraPerson.Value = mdcMaintenance.MaintenancePerson;
            OleDbParameter paraCount = new OleDbParameter("@MaintenanceCount", OleDbType.Single);
            paraCount.Value = mdcMaintenance.MaintenanceCount;
            OleDbParameter paraDate = new OleDbParameter("@MaintenanceDate", OleDbType.Date);
            paraDate.Value = mdcMaintenance.MaintenanceDate;
            OleDbParameter paraInfo = new OleDbParameter("@MaintenanceInfo", OleDbType.VarChar, 255);
            paraInfo.Value = mdcMaintenance.MaintenanceInfo;
            OleDbParameter paraMemo = new OleDbParameter("@Memo", OleDbType.VarChar, 255);
            paraMemo.Value = mdcMaintenance.Memo;
            OleDbParameter paraID = new OleDbParameter("@ID", OleDbType.VarChar, 30);
            paraID.Value = mdcMaintenance.ID;
            return new OleDbParameter[] { paraChsMdcID, paraInStorageDate, paraPerson, paraCount, paraDate, paraInfo, paraMemo, paraID };
        }
        /// <summary>
        /// 插入
        /// </summary>
        public int Insert(MdcChsMaintenance mdcMaintenance)
        {
            return SQLHelper.ExecuteNonQuery(CommandType.Text, SQL_INSERT, GetParamArr(mdcMaintenance));
        }
        /// <summary>
        /// 编辑
        /// </summary>
        public int Update(MdcChsMaintenance mdcMaintenance)
        {
            return SQLHelper.ExecuteNonQuery(CommandType.Text, SQL_EDIT, GetParamArr(mdcMaintenance));
        }
        /// <summary>
        /// 得到新的养护ID:当日日期加4位序号(yyyyMMdd0001)
        /// </summary>
        public string GetNewMaintenanceID()
        {
            return MdcMaintenanceDAL.GetNewID(SQL_MAX_ID);
        }
        #endregion
    }
}
