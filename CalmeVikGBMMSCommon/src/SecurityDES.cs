using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CalmeVik.GBMMS.Common
{
    /// <summary>
    /// 试用文件的 DES 加密
    /// </summary>
    public static class SecurityDES
    {
        /// <summary>
        /// 使用天数文件的密钥
        /// </summary>
        public static byte[] GetDayBytes(string code)
        {
            return GetKeyBytes("Day" + code);
        }

        /// <summary>
        /// 有效期文件的密钥
        /// </summary>
        public static byte[] GetYearBytes(string code)
        {
            return GetKeyBytes("Year" + code);
        }

        //取 MD5 的前 8 个字节作 DES 密钥
        private static byte[] GetKeyBytes(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] key = new byte[8];
                Array.Copy(md5.ComputeHash(Encoding.UTF8.GetBytes(text)), key, 8);
                return key;
            }
        }

        /// <summary>
        /// 把文本加密写入文件(密钥兼作初始向量)
        /// </summary>
        internal static void WriteFile(string fileName, string text, byte[] key)
        {
            using (DES des = DES.Create())
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            using (CryptoStream cs = new CryptoStream(fs, des.CreateEncryptor(key, key), CryptoStreamMode.Write))
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                cs.Write(data, 0, data.Length);
            }
        }
    }
}
