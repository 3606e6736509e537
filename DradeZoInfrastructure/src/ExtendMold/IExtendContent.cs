namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 有扩展字段值的数据
    /// </summary>
    public interface IExtendContent
    {
        /// <summary>
        /// 扩展字段值的 XML
        /// </summary>
        string ExtendContent { get; set; }

        /// <summary>
        /// 扩展字段值
        /// </summary>
        ExtendContent ExtendContentObject { get; }
    }
}
