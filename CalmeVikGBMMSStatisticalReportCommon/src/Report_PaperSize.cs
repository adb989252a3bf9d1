namespace CalmeVik.GBMMS.StatisticalReport.Common
{
    /// <summary>
    /// 报表纸张
    /// </summary>
    public enum Report_PaperSize
    {
        /// <summary>
        /// 默认(A4)
        /// </summary>
        Default = 0
    }
}
