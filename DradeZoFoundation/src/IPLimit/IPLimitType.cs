namespace DradeZo.Foundation.IPLimit
{
    /// <summary>
    /// IP 访问限制
    /// </summary>
    public enum IPLimitType
    {
        /// <summary>
        /// 不限制
        /// </summary>
        None = 0,

        /// <summary>
        /// 启用限制
        /// </summary>
        启用 = 1
    }
}
