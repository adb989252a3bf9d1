// Stand-in for the program's login window, which is not part of this code: it signs in the user whose
// ID is given on the command line, else the first user, with no password.
using System.Data;
using CalmeVik.GBMMS.DBUtility;
using CalmeVik.GBMMS.Facade;
using System.Data.OleDb;

namespace CalmeVik.GBMMS
{
    public static class SignIn
    {
        /// <summary>
        /// Fills UserLogin from the UserInfo row; false when there is no such user.
        /// </summary>
        public static bool Login(string userID)
        {
            DataTable users = userID == null
                ? SQLHelper.ExecuteDataTable("select ID, Name, RoleID from UserInfo order by ID")
                : SQLHelper.ExecuteDataTable("select ID, Name, RoleID from UserInfo where ID=?", new OleDbParameter("?", userID));
            if (users.Rows.Count == 0)
                return false;
            UserLogin.UserID = users.Rows[0]["ID"].ToString();
            UserLogin.UserName = users.Rows[0]["Name"].ToString();
            UserLogin.RoleID = System.Convert.ToInt32(users.Rows[0]["RoleID"]);
            return true;
        }
    }
}
