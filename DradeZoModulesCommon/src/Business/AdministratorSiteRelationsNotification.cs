/*
 * MediatR notification sent when an administrator leaves a site; handlers need both ids to limit
 * their cleanup to that site.
 */
using MediatR;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 管理员移出站点后通知各模块删除其在该站点的相关数据
    /// </summary>
    public class AdministratorSiteRelationsNotification : INotification
    {
        /// <summary>
        /// Both values are set once and exposed read-only.
        /// </summary>
        public AdministratorSiteRelationsNotification(int administratorId, int siteId)
        {
            AdministratorId = administratorId;
            SiteId = siteId;
        }

        /// <summary>
        /// 管理员Id
        /// </summary>
        public int AdministratorId { get; }

        /// <summary>
        /// 站点Id
        /// </summary>
        public int SiteId { get; }
    }
}
