/*
 * Runs the application's own entry point with the argument 0002 against the database named in the
 * shipped settings. It expects user 0002 to be signed in with role 3 and the main window to open
 * with that user's name in its title.
 */
extern alias sysdata;
using sysdata::System.Data;
using System.Linq;
using System.Windows.Forms;
using CalmeVik.GBMMS.Facade;
using Xunit;

namespace CalmeVik.GBMMS.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_SignsInTheGivenUserAndOpensTheMainWindow()
        {
            // the start reads the settings shipped beside the exe: sign in against that database
            Common.SettingsXml.Read(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "BaseInfo.dll"));
            System.IO.File.Delete(Common.SettingsXml.DataPath);
            DBUtility.SQLHelper.ExecuteNonQuery(CommandType.Text,
                "insert into UserInfo (ID, Name, RoleID) values ('0002', '张三', 3)");
            Form main = null;
            // Runs when the entry point's message loop goes idle. Closing the main window there
            // lets the Invoke call return.
            System.EventHandler close = delegate
            {
                main = Application.OpenForms.OfType<MainFrm>().FirstOrDefault();
                if (main != null) main.Close();
            };
            Application.Idle += close;
            typeof(MainFrm).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "0002" } });
            // Application.Idle is static, so the handler is removed before later tests run.
            Application.Idle -= close;
            Assert.NotNull(main);
            Assert.Equal("0002", UserLogin.UserID);
            Assert.Equal(3, UserLogin.RoleID);
            Assert.Contains("张三", main.Text);
        }
    }
}
