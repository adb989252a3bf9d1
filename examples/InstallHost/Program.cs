/*
 * Runs one step of GBMMSInstaller outside installutil: it gives the installer a context holding
 * the full assembly path, then calls the non-public OnAfterInstall or OnAfterUninstall through
 * reflection. A timer prints the title of each open form and closes it while the step runs.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CalmeVik.GBMMS;

/// <summary>
/// 安装宿主:代替 installutil,给 GBMMSInstaller 设好 Context 后执行安装或卸载步骤。
/// 用法: InstallHost.exe install|uninstall GBMMS.exe的路径
/// </summary>
class InstallHost
{
    static void Main(string[] args)
    {
        GBMMSInstaller installer = new GBMMSInstaller();
        //Mono 的 InstallContext 解析命令行时不去掉 "/" 且把值变成小写,故直接设参数
        installer.Context = new InstallContext();
        // Needs at least two arguments, or IndexOutOfRangeException is thrown. A relative path is
        // resolved against the current directory.
        installer.Context.Parameters["assemblypath"] = Path.GetFullPath(args[1]);
        //提示框无人点击,显示后打印标题并关闭
        Timer timer = new Timer();
        timer.Tick += delegate
        {
            // Copied into an ArrayList because closing a form removes it from
            // Application.OpenForms during the loop.
            foreach (Form form in new ArrayList(Application.OpenForms))
            {
                Console.WriteLine(form.Text);
                form.Close();
            }
        };
        timer.Start();
        // Any first argument other than "uninstall" runs the install step.
        string step = args[0] == "uninstall" ? "OnAfterUninstall" : "OnAfterInstall";
        // The empty Hashtable is the saved-state argument the step takes. The timer can tick only
        // while a message loop is running, for example inside a dialog shown by the step.
        typeof(GBMMSInstaller).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(installer, new object[] { new Hashtable() });
    }
}
