namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 可排序的数据
    /// </summary>
    public interface IOrderable
    {
        /// <summary>
        /// 排序值
        /// </summary>
        int Order { get; set; }
    }
}
