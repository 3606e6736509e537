namespace DradeZo.Foundation.RequestFiltering
{
    /// <summary>
    /// 请求过滤所用缓存中的一项：站点与路由地址
    /// </summary>
    public class RequestFilteringCacheModel
    {
        public int SiteId { get; set; }

        /// <summary>
        /// 路由地址，如 /news/a/
        /// </summary>
        public string RouteUrl { get; set; }
    }
}
