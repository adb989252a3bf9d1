namespace CalmeVik.GBMMS.StatisticalReport.Common
{
    /// <summary>
    /// 统计报表类型
    /// </summary>
    public enum ReportType
    {
        /// <summary>
        /// 药品清单
        /// </summary>
        DrugListReport,
        /// <summary>
        /// 销售统计
        /// </summary>
        MoneyReport,
        /// <summary>
        /// 消费人员
        /// </summary>
        ConsumptionReport,
        /// <summary>
        /// 经营分析
        /// </summary>
        BusinessReport,
        /// <summary>
        /// 进销统计
        /// </summary>
        Medicament
    }
}
