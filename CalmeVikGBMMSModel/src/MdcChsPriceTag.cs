using System;
namespace CalmeVik.GBMMS.Model
{
    /// <summary>
    /// 中药价签(表 MdcChsPriceTag)
    /// </summary>
    public class MdcChsPriceTag
    {
        /// <summary>编号(中药ID)</summary>
        public string ID { get; set; }
        /// <summary>分类</summary>
        public string Type { get; set; }
        /// <summary>名称</summary>
        public string Name { get; set; }
        /// <summary>规格</summary>
        public string Standards { get; set; }
        /// <summary>产地</summary>
        public string ProductionArea { get; set; }
        /// <summary>单位</summary>
        public string Unit { get; set; }
        /// <summary>售价</summary>
        public float OutPrice { get; set; }
        /// <summary>入库时间(对应批次)</summary>
        public DateTime InStorageDate { get; set; }
    }
}
