namespace DradeZo.Weibo
{
    /// <summary>
    /// 与外部站点同步内容状态的接口入口
    /// </summary>
    public static class Api
    {
        /// <summary>
        /// 生成同步某条内容状态的请求
        /// </summary>
        /// <param name="webBaseUrl">外部站点接口地址</param>
        /// <param name="interfaceToken">外部站点接口令牌</param>
        /// <param name="contentId">内容Id</param>
        /// <param name="serviceClasssNameSpace">处理同步的服务类</param>
        public static SyncWebContentRequest GenerateSyncWebContentRequest(string webBaseUrl, string interfaceToken, int contentId, string serviceClasssNameSpace)
        {
            return new SyncWebContentRequest(webBaseUrl, interfaceToken, contentId, serviceClasssNameSpace);
        }
    }
}
