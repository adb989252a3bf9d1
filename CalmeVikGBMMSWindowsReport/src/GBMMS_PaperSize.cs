namespace CalmeVik.GBMMS.Windows.Report
{
    /// <summary>
    /// 报表纸张大小
    /// </summary>
    public enum GBMMS_PaperSize
    {
        /// <summary>
        /// A4纸
        /// </summary>
        A4
    }
}
