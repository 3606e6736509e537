/*
 * MediatR notification published after a site is created; it carries the new site's Id and name to
 * every handler that receives it, so each can set up its own data for that site.
 */
using MediatR;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 新建站点后通知各模块初始化站点数据
    /// </summary>
    public class InitSiteDatasNotification : INotification
    {
        public InitSiteDatasNotification(int siteId, string siteName)
        {
            SiteId = siteId;
            SiteName = siteName;
        }

        /// <summary>
        /// 站点Id
        /// </summary>
        public int SiteId { get; }

        /// <summary>
        /// 站点名称
        /// </summary>
        public string SiteName { get; }
    }
}
