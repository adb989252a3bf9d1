/*
 * Runs as the setup project's custom installer. After install, it takes the install directory from
 * the "assemblypath" context parameter, creates three data files if they are missing, and writes
 * Path and version values under HKCU\Software\CalmeVik\GBMMS\Setup. It then stores the database
 * path in the settings loaded from BaseInfo.dll. Uninstall deletes the created files,
 * ContactInfo.xml and the GBMMS registry tree. Exceptions are caught and shown in message boxes,
 * so they never reach the setup engine.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using CalmeVik.GBMMS.Common;

namespace CalmeVik.GBMMS
{
	[RunInstaller(true)]
	public class GBMMSInstaller : Installer
	{
		private const string SETUP_FILE = "assemblypath";
		private const string FILE_REG_INFO = "LoginOut.dll";
		private const string FILE_REG_USER = "MemberUser.dll";
		private const string VERIFI_FILE = "GBMMS_Combase.dll";
		private const string CONTACT_INFO = "ContactInfo.xml";
		private const string APP_FILE = "BaseInfo.dll";
		private IContainer components = null;
		/// <summary>
		/// Trial length in days; it feeds both the value written to MemberUser.dll and the
		/// ValidDate in GBMMS_Combase.dll.
		/// </summary>
		private int UseDay = 45;

		public GBMMSInstaller()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}


		#region 组件设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion

		protected override void OnAfterInstall(IDictionary savedState)
		{
			base.OnAfterInstall (savedState);
			try
			{
				// If assemblypath is "C:\App\GBMMS.exe", setupPath becomes "C:\App\"; every file
				// name below is appended straight onto it.
				string setupPath = System.IO.Path.GetDirectoryName(Context.Parameters[SETUP_FILE].ToString()) + "\\";
				CreateInstallerFile(setupPath);//创建文件
				CreateRegedit(setupPath);//创建注册表
				MessageBox.Show("安装成功!", "成功", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}	
		}

		public  void CreateRegedit(string setupPath)
		{
			// setupPath already ends in a separator, so GetDirectoryName("C:\App\") yields
			// "C:\App" and path is again "C:\App\".
			string path = System.IO.Path.GetDirectoryName(setupPath) + "\\";
			try//创建注册表
			{
				RegistryKey regUser = Registry.CurrentUser;
				RegistryKey regSoftware = regUser.OpenSubKey("Software", true);
				RegistryKey regCalmeVik = regSoftware.OpenSubKey("CalmeVik", true);
				// Each level is opened writable and created only when absent, so reinstalling
				// overwrites the values instead of failing.
				if(regCalmeVik == null)
				{
					regSoftware.CreateSubKey("CalmeVik");
					regCalmeVik = regSoftware.OpenSubKey("CalmeVik", true);
				}
				RegistryKey regGBMMS = regCalmeVik.OpenSubKey("GBMMS", true);
				if(regGBMMS == null)
				{
					regCalmeVik.CreateSubKey("GBMMS");
					regGBMMS = regCalmeVik.OpenSubKey("GBMMS", true);
				}
				RegistryKey regEdit = regGBMMS.OpenSubKey("Setup", true);
				if(regEdit == null)
				{
					regGBMMS.CreateSubKey("Setup");
					regEdit = regGBMMS.OpenSubKey("Setup", true);
				}

				regEdit.SetValue("Path", path);
				regEdit.SetValue("Version", DataBaseInfo.Version);
				regEdit.SetValue("VersionType", DataBaseInfo.GetVerType());
				regEdit.SetValue("DBVersion", DataBaseInfo.DBVersion);
				// Values are flushed before the handles close, innermost key first.
				regEdit.Flush();
				regUser.Flush();
				regEdit.Close();
				regGBMMS.Close();
				regCalmeVik.Close();
				regSoftware.Close();
				regUser.Close();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			// Runs outside the try, so the database path is written even when the registry step
			// failed; its own exceptions go to OnAfterInstall's handler.
			WritePath(path);
		}

		public void DeleteRegedit()
		{
			RegistryKey regUser = Registry.CurrentUser;
			RegistryKey regSoftware = regUser.OpenSubKey("Software", true);
			RegistryKey regCalmeVik = regSoftware.OpenSubKey("CalmeVik", true);
			// The parent key is created if absent only so DeleteSubKeyTree has something to call
			// on.
			if(regCalmeVik == null)
			{
				regSoftware.CreateSubKey("CalmeVik");
				regCalmeVik = regSoftware.OpenSubKey("CalmeVik", true);
			}

			// With false, a missing GBMMS key is not an error.
			regCalmeVik.DeleteSubKeyTree("GBMMS", false);
			regCalmeVik.Flush();
			regUser.Close();
		}

		public void DeleteInstallerFile()
		{
			// Must derive the directory exactly as OnAfterInstall does, or the deleted files won't
			// be the ones created.
			string path = System.IO.Path.GetDirectoryName(Context.Parameters[SETUP_FILE].ToString()) + "\\";
			File.Delete(path + FILE_REG_INFO);
			File.Delete(path + FILE_REG_USER);
			File.Delete(path + VERIFI_FILE);
		}

		public void WritePath(string path)
		{
			string DatabasePath = @"GBMMS_DB\GBMMS_Data.mdb";
			SettingsXml.Read(path + APP_FILE);
			// Gives an absolute path, e.g. "C:\App\GBMMS_DB\GBMMS_Data.mdb".
			SettingsXml.DataPath = path + DatabasePath;
			SettingsXml.Save();
		}

		public void CreateInstallerFile(string path)
		{
			//记录登录信息
			string filePath001 = path + FILE_REG_INFO;
			if(!File.Exists(filePath001))
				Write(filePath001);
			//记录最近登录时间
			string filePath002 = path + FILE_REG_USER;
			if(!File.Exists(filePath002))
			{
				DateTime dtFileInfo = GetFileDate(filePath001);
				// MemberUser.dll is created only if LoginOut.dll's creation date is today, as it
				// is when it was just written above.
				if(dtFileInfo == DateTime.Now.Date)
				{
					UseEffective.LastLogin = DateTime.Now.Date.ToString();
					UseEffective.Value = UseDay.ToString();
					UseEffective.Write(filePath002, SecurityDES.GetDayBytes(""));
				}
			}
			//创建验证文件
			string filePath003 = path + VERIFI_FILE;
			if(!File.Exists(filePath003))
			{
				MakeFile.ArchivesID = "";
				MakeFile.State = "UseTry";
				// The date is 45 days after install day, formatted yyyy-MM-dd.
				MakeFile.ValidDate = DateTime.Now.AddDays(UseDay).Date.ToString("yyyy-MM-dd");
				MakeFile.Write(path + VERIFI_FILE, SecurityDES.GetYearBytes(" "));
			}
		}

		//写登陆文件信息
		public void Write(string fileName)
		{
			// Overwrites any existing file, though CreateInstallerFile calls it only when the file
			// is missing; each line gets a label with an empty value.
			StreamWriter sw = new StreamWriter(fileName);
			sw.WriteLine(string.Format("User:{0}", ""));
			sw.WriteLine(string.Format("Drugstore:{0}", ""));
			sw.WriteLine(string.Format("Address:{0}", ""));
			sw.WriteLine(string.Format("MailCode:{0}", ""));
			sw.WriteLine(string.Format("Phone:{0}", ""));
			sw.WriteLine(string.Format("Code:{0}", ""));
			sw.Flush();
			sw.Close();
		}

		//读取文件时间
		private static DateTime GetFileDate(string fileName)
		{
			FileInfo fi = new FileInfo(fileName);
			// Only the date part is kept so it can be compared with DateTime.Now.Date.
			return fi.CreationTime.Date;
		}

		protected override void OnAfterUninstall(IDictionary delState)
		{
			try
			{
				base.OnAfterUninstall (delState);
				DeleteInstallerFile();
				// This inner handler lets a failed ContactInfo.xml delete still proceed to
				// registry removal. A failure in DeleteInstallerFile skips both steps.
				try
				{
					string setupPath = System.IO.Path.GetDirectoryName(Context.Parameters[SETUP_FILE].ToString()) + "\\";
					string conPath = setupPath + CONTACT_INFO;
					File.Delete(conPath);
				}	
				catch(Exception ex)
				{
					MessageBox.Show(ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				DeleteRegedit();
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
