using System;
using System.Data;
using CalmeVik.GBMMS.DAL;
using CalmeVik.GBMMS.Model;
namespace CalmeVik.GBMMS.BLL
{
    /// <summary>
    /// 中药养护的业务逻辑,交给 MdcChsMaintenanceDAL
    /// </summary>
    public class MdcChsMaintenanceBLL
    {
        private MdcChsMaintenanceDAL dal = new MdcChsMaintenanceDAL();
        /// <summary>
        /// 通过ID得到养护记录
        /// </summary>
        public DataTable GetMdcChsMaintenance(string id)
        {
            return dal.GetMdcChsMaintenance(id);
        }
        /// <summary>
        /// 通过日期得到养护记录
        /// </summary>
        public DataTable GetMdcChsMaintenance(DateTime startDate, DateTime endDate)
        {
            return dal.GetMdcChsMaintenance(startDate, endDate);
        }
        /// <summary>
        /// 通过分类代码和日期得到养护记录
        /// </summary>
        public DataTable GetMdcChsMaintenance(string typeCode, DateTime startDate, DateTime endDate)
        {
            return dal.GetMdcChsMaintenance(typeCode, startDate, endDate);
        }
        /// <summary>
        /// 通过中药ID和日期得到养护记录
        /// </summary>
        public DataTable GetMdcChsMaintenanceByChsMdcID(string chsMdcID, DateTime startDate, DateTime endDate)
        {
            return dal.GetMdcChsMaintenanceByChsMdcID(chsMdcID, startDate, endDate);
        }
        /// <summary>
        /// 通过代码和日期得到养护记录
        /// </summary>
        public DataTable GetMdcChsMaintenanceByChsCode(string chsCode, DateTime startDate, DateTime endDate)
        {
            return dal.GetMdcChsMaintenanceByChsCode(chsCode, startDate, endDate);
        }
        /// <summary>
        /// 通过中药ID得到库存中的中药
        /// </summary>
        public DataTable GetUnMdcChsMaintenanceByChsMdcID(string chsMdcID)
        {
            return dal.GetUnMdcChsMaintenanceByChsMdcID(chsMdcID);
        }
        /// <summary>
        /// 通过日期得到待养护的中药
        /// </summary>
        public DataTable GetUnMdcChsMaintenance(DateTime startDate, DateTime endDate)
        {
            return dal.GetUnMdcChsMaintenance(startDate, endDate);
        }
        /// <summary>
        /// 通过分类代码和日期得到待养护的中药
        /// </summary>
        public DataTable GetUnMdcChsMaintenance(string typeCode, DateTime startDate, DateTime endDate)
        {
            return dal.GetUnMdcChsMaintenance(typeCode, startDate, endDate);
        }
        /// <summary>
        /// 通过中药ID和日期得到待养护的中药
        /// </summary>
        public DataTable GetUnMdcChsMaintenanceByChsMdcID(string chsMdcID, DateTime startDate, DateTime endDate)
        {
            return dal.GetUnMdcChsMaintenanceByChsMdcID(chsMdcID, startDate, endDate);
        }
        /// <summary>
        /// 通过代码和日期得到待养护的中药
        /// </summary>
        public DataTable GetUnMdcChsMaintenanceByChsCode(string chsCode, DateTime startDate, DateTime endDate)
        {
            return dal.GetUnMdcChsMaintenanceByChsCode(chsCode, startDate, endDate);
        }
        /// <summary>
        /// 添加一行养护记录
        /// </summary>
        public int Insert(MdcChsMaintenance mdcMaintenance)
        {
            return dal.Insert(mdcMaintenance);
        }
        /// <summary>
        /// 修改养护记录
        /// </summary>
        public int Update(MdcChsMaintenance mdcMaintenance)
        {
            return dal.Update(mdcMaintenance);
        }
        /// <summary>
        /// 得到新的养护ID
        /// </summary>
        public string GetNewMaintenanceID()
        {
            return dal.GetNewMaintenanceID();
        }
    }
}
