using System;
using System.IO;

namespace CalmeVik.GBMMS.Common
{
    /// <summary>
    /// 注册信息(程序目录下 LoginOut.dll 的 "键:值" 行)
    /// </summary>
    public static class RegisterInfo
    {
        private const string FILE_REG_INFO = "LoginOut.dll";

        /// <summary>
        /// 药店名称,没有注册文件时为空
        /// </summary>
        public static string Drugstore
        {
            get
            {
                string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FILE_REG_INFO);
                if (File.Exists(fileName))
                    foreach (string line in File.ReadAllLines(fileName))
                        if (line.StartsWith("Drugstore:"))
                            return line.Substring("Drugstore:".Length);
                return "";
            }
        }
    }
}
