namespace CalmeVik.GBMMS.Common
{
    /// <summary>
    /// 使用天数文件:最近登录时间与剩余天数
    /// </summary>
    public static class UseEffective
    {
        /// <summary>
        /// 最近登录时间
        /// </summary>
        public static string LastLogin { get; set; }

        /// <summary>
        /// 剩余使用天数
        /// </summary>
        public static string Value { get; set; }

        /// <summary>
        /// 加密写入文件
        /// </summary>
        public static void Write(string fileName, byte[] key)
        {
            SecurityDES.WriteFile(fileName, string.Format("LastLogin:{0}\r\nValue:{1}\r\n", LastLogin, Value), key);
        }
    }
}
