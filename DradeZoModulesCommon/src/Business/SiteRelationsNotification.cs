/*
 * MediatR notification carrying the Id of a deleted site, so handlers can remove the data tied to
 * it.
 */
using MediatR;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 站点删除后通知各模块删除站点的相关数据
    /// </summary>
    public class SiteRelationsNotification : INotification
    {
        public SiteRelationsNotification(int siteId)
        {
            SiteId = siteId;
        }

        /// <summary>
        /// 站点Id
        /// </summary>
        public int SiteId { get; }
    }
}
