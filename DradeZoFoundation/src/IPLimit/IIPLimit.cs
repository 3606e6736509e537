namespace DradeZo.Foundation.IPLimit
{
    /// <summary>
    /// 有 IP 访问限制的数据
    /// </summary>
    public interface IIPLimit
    {
        /// <summary>
        /// IP 访问限制（<see cref="IPLimitViewModel"/> 的 JSON）
        /// </summary>
        string IPLimit { get; set; }
    }
}
