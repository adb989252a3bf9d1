namespace CalmeVik.GBMMS.Model
{
    /// <summary>
    /// 权限子项编码(4位,前2位为模块编码),角色权限表中带题头字母,如 X2301
    /// </summary>
    public static class PermissionConst
    {
        /// <summary>
        /// 取药(模块23)
        /// </summary>
        public const string Take = "2301";
    }
}
