namespace CalmeVik.GBMMS.Model
{
    /// <summary>
    /// 取药权限
    /// </summary>
    public class TakeMdcPermission
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="take">是否可取药</param>
        public TakeMdcPermission(bool take)
        {
            Take = take;
        }
        /// <summary>
        /// 取药
        /// </summary>
        public bool Take { get; set; }
    }
}
