/*
 * Tests GBMMSInstaller and RegisterInfo against a new temporary install folder for each test. They
 * check the files written there, the registry values under
 * HKEY_CURRENT_USER\Software\CalmeVik\GBMMS, and the settings and data path the installer records.
 * The install steps are non-public, so Step calls them by name through reflection while a timer
 * closes any form they show and collects its caption.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CalmeVik.GBMMS.Common;
using Microsoft.Win32;
using Xunit;

namespace CalmeVik.GBMMS.Tests
{
    public class InstallerTests
    {
        /// <summary>
        /// The registration record comes first; the contents of the other two are checked only for
        /// not being plain text.
        /// </summary>
        private static readonly string[] Files = { "LoginOut.dll", "MemberUser.dll", "GBMMS_Combase.dll" };

        // an install folder with GBMMS.exe's path handed to the installer, as the host does
        private static GBMMSInstaller NewInstaller(out string dir)
        {
            // A GUID in the folder name keeps separate runs apart.
            dir = Path.Combine(Path.GetTempPath(), "GBMMS_Setup_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            GBMMSInstaller installer = new GBMMSInstaller();
            installer.Context = new InstallContext();
            // The path is joined with a backslash, and the tests expect the installer to record
            // the folder part, with its trailing backslash.
            installer.Context.Parameters["assemblypath"] = dir + "\\GBMMS.exe";
            return installer;
        }

        // runs an install step; its message boxes are closed and their captions returned
        private static List<string> Step(GBMMSInstaller installer, string step)
        {
            List<string> captions = new List<string>();
            Timer timer = new Timer();
            timer.Tick += delegate
            {
                // Closing a form changes Application.OpenForms, so the list is copied before the
                // loop.
                foreach (Form form in new ArrayList(Application.OpenForms)) { captions.Add(form.Text); form.Close(); }
            };
            timer.Start();
            // An empty Hashtable is passed as the step's saved-state argument.
            typeof(GBMMSInstaller).GetMethod(step, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(installer, new object[] { new Hashtable() });
            timer.Dispose();
            return captions;
        }

        [Fact]
        public void CreateInstallerFile_WritesTheBlankRecordAndEncryptedTrialFiles_AndKeepsExistingOnes()
        {
            string dir;
            GBMMSInstaller installer = NewInstaller(out dir);
            installer.CreateInstallerFile(dir + "\\");
            // The fresh record holds only empty Key: lines.
            Assert.Equal(new[] { "User:", "Drugstore:", "Address:", "MailCode:", "Phone:", "Code:" }, File.ReadAllLines(Path.Combine(dir, Files[0])));
            string userFile = Encoding.UTF8.GetString(File.ReadAllBytes(Path.Combine(dir, Files[1])));
            string verifyFile = Encoding.UTF8.GetString(File.ReadAllBytes(Path.Combine(dir, Files[2])));
            // The other two files must not hold their key names as readable UTF-8 text.
            Assert.True(userFile.Length > 0 && !userFile.Contains("LastLogin"));
            Assert.True(verifyFile.Length > 0 && !verifyFile.Contains("UseTry"));

            foreach (string file in Files)
                File.WriteAllText(Path.Combine(dir, file), "kept");
            // A second run leaves files that already exist as they are.
            installer.CreateInstallerFile(dir + "\\");
            foreach (string file in Files)
                Assert.Equal("kept", File.ReadAllText(Path.Combine(dir, file)));
        }

        [Fact]
        public void Install_WritesTheSetupValuesAndTheDataPath()
        {
            string dir;
            GBMMSInstaller installer = NewInstaller(out dir);
            // Install shows exactly one form, captioned 成功.
            Assert.Equal(new[] { "成功" }, Step(installer, "OnAfterInstall"));
            using (RegistryKey setup = Registry.CurrentUser.OpenSubKey(@"Software\CalmeVik\GBMMS\Setup"))
            {
                Assert.Equal(dir + "\\", setup.GetValue("Path"));
                Assert.Equal(DataBaseInfo.Version, setup.GetValue("Version"));
                Assert.Equal(DataBaseInfo.GetVerType(), setup.GetValue("VersionType"));
                Assert.Equal(DataBaseInfo.DBVersion, setup.GetValue("DBVersion"));
            }
            SettingsXml.Read(Path.Combine(dir, "BaseInfo.dll"));
            // DataPath is recorded with backslashes, pointing at GBMMS_DB/GBMMS_Data.mdb under the
            // install folder.
            Assert.Equal(dir + @"\GBMMS_DB\GBMMS_Data.mdb", SettingsXml.DataPath);
            // A query runs before the file check, so the file is expected to exist once the
            // database at DataPath has been used.
            DBUtility.SQLHelper.ExecuteDataTable("select * from BaseInfo");
            Assert.True(File.Exists(Path.Combine(dir, "GBMMS_DB", "GBMMS_Data.mdb")));
        }

        [Fact]
        public void Uninstall_RemovesFilesAndRegistryKey_AndRunsCleanWhenTheyAreGone()
        {
            string dir;
            GBMMSInstaller installer = NewInstaller(out dir);
            Step(installer, "OnAfterInstall");
            // A contact file added after install must be removed as well.
            File.WriteAllText(Path.Combine(dir, "ContactInfo.xml"), "<Contact/>");

            Assert.Empty(Step(installer, "OnAfterUninstall"));
            // A second uninstall, with the files and the key already gone, shows no form and does
            // not throw.
            Assert.Empty(Step(installer, "OnAfterUninstall"));
            foreach (string file in new[] { Files[0], Files[1], Files[2], "ContactInfo.xml" })
                Assert.False(File.Exists(Path.Combine(dir, file)), file);
            // The whole GBMMS key is removed, not only Setup.
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\CalmeVik\GBMMS"));
        }

        [Fact]
        public void Drugstore_ComesFromTheRegistrationRecordBesideTheExe()
        {
            string record = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LoginOut.dll");
            File.Delete(record);
            // With no record beside the executable, Drugstore is empty.
            Assert.Equal("", RegisterInfo.Drugstore);
            // Record lines are Key:value, and the Drugstore line supplies the name.
            File.WriteAllLines(record, new[] { "User:李四", "Drugstore:康宁药店", "Address:" });
            // The record is deleted even when the assertion fails, so other tests reading it never
            // see it.
            try { Assert.Equal("康宁药店", RegisterInfo.Drugstore); }
            finally { File.Delete(record); }
        }
    }
}
