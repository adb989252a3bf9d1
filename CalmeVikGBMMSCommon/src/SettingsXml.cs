using System;
using System.IO;
using System.Xml;

namespace CalmeVik.GBMMS.Common
{
    /// <summary>
    /// 程序设置文件(BaseInfo.dll,XML)的读写
    /// </summary>
    public static class SettingsXml
    {
        private static string _FileName;
        private static XmlDocument _Document;

        /// <summary>
        /// 读取设置文件,文件不存在时新建
        /// </summary>
        public static void Read(string fileName)
        {
            _FileName = Path.GetFullPath(fileName);
            _Document = new XmlDocument();
            if (File.Exists(_FileName))
                _Document.Load(_FileName);
            else
                _Document.AppendChild(_Document.CreateElement("Settings"));
        }

        /// <summary>
        /// 数据库文件路径,相对路径以设置文件所在目录为准
        /// </summary>
        public static string DataPath
        {
            get
            {
                XmlNode node = _Document == null ? null : _Document.DocumentElement["DataPath"];
                if (node == null || node.InnerText == "")
                    return null;
                return Path.Combine(Path.GetDirectoryName(_FileName), node.InnerText);
            }
            set
            {
                if (_Document == null)
                    Read(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BaseInfo.dll"));
                XmlNode node = _Document.DocumentElement["DataPath"] ?? _Document.DocumentElement.AppendChild(_Document.CreateElement("DataPath"));
                node.InnerText = value;
            }
        }

        /// <summary>
        /// 保存设置文件
        /// </summary>
        public static void Save()
        {
            _Document.Save(_FileName);
        }
    }
}
