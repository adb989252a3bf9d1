namespace CalmeVik.GBMMS.Common
{
    /// <summary>
    /// 验证文件:档案号、状态与有效日期
    /// </summary>
    public static class MakeFile
    {
        /// <summary>
        /// 档案号
        /// </summary>
        public static string ArchivesID { get; set; }

        /// <summary>
        /// 状态(试用为 UseTry)
        /// </summary>
        public static string State { get; set; }

        /// <summary>
        /// 有效日期(yyyy-MM-dd)
        /// </summary>
        public static string ValidDate { get; set; }

        /// <summary>
        /// 加密写入文件
        /// </summary>
        public static void Write(string fileName, byte[] key)
        {
            SecurityDES.WriteFile(fileName, string.Format("ArchivesID:{0}\r\nState:{1}\r\nValidDate:{2}\r\n", ArchivesID, State, ValidDate), key);
        }
    }
}
