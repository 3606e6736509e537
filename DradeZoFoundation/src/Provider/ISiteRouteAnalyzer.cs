namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 站点路由分析
    /// </summary>
    public interface ISiteRouteAnalyzer
    {
        /// <summary>
        /// 主机名是否属于本站点群（站点的域名或默认域名）
        /// </summary>
        bool CheckIsInsideUrl(string host);
    }
}
