using System;
namespace CalmeVik.GBMMS.Model
{
    /// <summary>
    /// 中药养护记录(表 MdcChsMaintenance)
    /// </summary>
    public class MdcChsMaintenance
    {
        /// <summary>养护编号</summary>
        public string ID { get; set; }
        /// <summary>中药ID</summary>
        public string ChsMdcID { get; set; }
        /// <summary>入库时间</summary>
        public DateTime InStorageDate { get; set; }
        /// <summary>养护人</summary>
        public string MaintenancePerson { get; set; }
        /// <summary>养护数量</summary>
        public float MaintenanceCount { get; set; }
        /// <summary>养护日期</summary>
        public DateTime MaintenanceDate { get; set; }
        /// <summary>养护情况</summary>
        public string MaintenanceInfo { get; set; }
        /// <summary>备注</summary>
        public string Memo { get; set; }
    }
}
