/*
 * Pairs a code with its display name. ToString returns the name, so list controls show names while
 * the code stays available to the caller.
 */
namespace CalmeVik.GBMMS.Facade
{
    /// <summary>
    /// 代码与名称的绑定项,列表中显示名称
    /// </summary>
    public class Bind
    {
        public Bind(string code, string name)
        {
            Code = code;
            Name = name;
        }

        public string Code { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
