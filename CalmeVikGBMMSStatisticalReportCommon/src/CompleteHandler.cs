namespace CalmeVik.GBMMS.StatisticalReport.Common
{
    /// <summary>
    /// 报表生成进度
    /// </summary>
    /// <param name="present">完成的百分比(0..100)</param>
    public delegate void CompleteHandler(int present);
}
