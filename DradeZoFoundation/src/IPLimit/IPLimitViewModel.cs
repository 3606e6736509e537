namespace DradeZo.Foundation.IPLimit
{
    /// <summary>
    /// IP 访问限制的设置（以 JSON 存在站点、节点或内容的 IPLimit 中）
    /// </summary>
    public class IPLimitViewModel
    {
        public IPLimitType IPLimitType { get; set; }

        /// <summary>
        /// 允许访问的 IP 段，每行一个
        /// </summary>
        public string WhiteList { get; set; }

        /// <summary>
        /// 禁止访问的 IP 段，每行一个
        /// </summary>
        public string BlackList { get; set; }
    }
}
