namespace CalmeVik.GBMMS.Facade
{
    /// <summary>
    /// 当前登录的用户
    /// </summary>
    public static class UserLogin
    {
        public static string UserID { get; set; }

        public static string UserName { get; set; }

        /// <summary>
        /// 角色,0 为管理员,拥有全部权限
        /// </summary>
        public static int RoleID { get; set; }
    }
}
