using System;
using System.Data;
using CalmeVik.GBMMS.DAL;
using CalmeVik.GBMMS.Model;
namespace CalmeVik.GBMMS.BLL
{
    /// <summary>
    /// 西药养护的业务逻辑,交给 MdcMaintenanceDAL
    /// </summary>
    public class MdcMaintenanceBLL
    {
        private MdcMaintenanceDAL dal = new MdcMaintenanceDAL();
        /// <summary>
        /// 通过ID得到养护记录
        /// </summary>
        public DataTable GetMdcMaintenance(string id)
        {
            return dal.GetMdcMaintenance(id);
        }
        /// <summary>
        /// 通过日期得到养护记录
        /// </summary>
        public DataTable GetMdcMaintenance(DateTime startDate, DateTime endDate)
        {
            return dal.GetMdcMaintenance(startDate, endDate);
        }
        /// <summary>
        /// 通过分类代码和日期得到养护记录
        /// </summary>
        public DataTable GetMdcMaintenance(string typeCode, DateTime startDate, DateTime endDate)
        {
            return dal.GetMdcMaintenance(typeCode, startDate, endDate);
        }
        /// <summary>
        /// 通过条码和日期得到养护记录
        /// </summary>
        public DataTable GetMdcMaintenanceByBarCode(string barCode, DateTime startDate, DateTime endDate)
        {
            return dal.GetMdcMaintenanceByBarCode(barCode, startDate, endDate);
        }
        /// <summary>
        /// 通过代码和日期得到养护记录
        /// </summary>
        public DataTable GetMdcMaintenanceByChsCode(string chsCode, DateTime startDate, DateTime endDate)
        {
            return dal.GetMdcMaintenanceByChsCode(chsCode, startDate, endDate);
        }
        /// <summary>
        /// 通过条码得到库存中的西药
        /// </summary>
        public DataTable GetUnMdcMaintenanceByBarCode(string barCode)
        {
            return dal.GetUnMdcMaintenanceByBarCode(barCode);
        }
        /// <summary>
        /// 通过日期得到待养护的西药
        /// </summary>
        public DataTable GetUnMdcMaintenance(DateTime startDate, DateTime endDate)
        {
            return dal.GetUnMdcMaintenance(startDate, endDate);
        }
        /// <summary>
        /// 通过分类代码和日期得到待养护的西药
        /// </summary>
        public DataTable GetUnMdcMaintenance(string typeCode, DateTime startDate, DateTime endDate)
        {
            return dal.GetUnMdcMaintenance(typeCode, startDate, endDate);
        }
        /// <summary>
        /// 通过条码和日期得到待养护的西药
        /// </summary>
        public DataTable GetUnMdcMaintenanceByBarCode(string barCode, DateTime startDate, DateTime endDate)
        {
            return dal.GetUnMdcMaintenanceByBarCode(barCode, startDate, endDate);
        }
        /// <summary>
        /// 通过代码和日期得到待养护的西药
        /// </summary>
        public DataTable GetUnMdcMaintenanceByChsCode(string chsCode, DateTime startDate, DateTime endDate)
        {
            return dal.GetUnMdcMaintenanceByChsCode(chsCode, startDate, endDate);
        }
        /// <summary>
        /// 添加一行养护记录
        /// </summary>
        public int Insert(MdcMaintenance mdcMaintenance)
        {
            return dal.Insert(mdcMaintenance);
        }
        /// <summary>
        /// 修改养护记录
        /// </summary>
        public int Update(MdcMaintenance mdcMaintenance)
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
