using System;
using System.IO;
using System.Windows.Forms;
using CalmeVik.GBMMS.Common;

namespace CalmeVik.GBMMS
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。参数:登录的用户编号(可省略)。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SettingsXml.Read(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BaseInfo.dll"));
            if (!SignIn.Login(args.Length > 0 ? args[0] : null))
            {
                MessageBox.Show("没有此用户!", "登录", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Application.Run(new MainFrm());
        }
    }
}
