namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 产品信息
    /// </summary>
    public static class SystemInfo
    {
        /// <summary>
        /// 产品版本名称（由宿主按配置 "SystemInfo:ProductName" 设置）
        /// </summary>
        public static string ProductName { get; set; } = "Standard";
    }
}
