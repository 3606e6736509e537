/*
 * Raises a red-tip flag for the BaseContentPush Manage action. It does so when the current site
 * has NotApprove content, in any of six content kinds, that matches one of two cases. In the first
 * case the content came from this site and belongs to another site. In the second it was received
 * from an external source for this site and has no node yet. Only super administrators and users
 * granted the "*" action on this area and controller are checked; everyone else gets false. The
 * six queries share one predicate and stop at the first hit.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 信息推送节点有待发布内容 红点提醒
    /// </summary>
    public class BaseContentPushRedTipProvider : IRedTipInfoProvider, IInjectedService
    {
        #region 变量
        /// <summary>
        /// Each of these six content-kind services is queried with the same predicate in
        /// IsHasRedTipInfo, and none is used anywhere else in this class.
        /// </summary>
        private readonly ArchiveLogic archiveLogic;
        private readonly ArticleLogic articleLogic;
        private readonly ContentLogic contentLogic;
        private readonly PhotoLogic photoLogic;
        private readonly VideoLogic videoLogic;
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly PurviewHelper purviewHelper;
        private readonly NodeLogic nodeLogic;

        #endregion
        #region 构造
        public BaseContentPushRedTipProvider(
           ArchiveLogic archiveLogic,
           ArticleLogic articleLogic,
           ContentLogic contentLogic,
           PhotoLogic photoLogic,
           VideoLogic videoLogic,
           PublicInformationLogic publicInformationLogic,
           PurviewHelper purviewHelper,
            NodeLogic nodeLogic
         )
        {

            this.archiveLogic = archiveLogic;
            this.articleLogic = articleLogic;
            this.contentLogic = contentLogic;
            this.photoLogic = photoLogic;
            this.videoLogic = videoLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.purviewHelper = purviewHelper;
            this.nodeLogic = nodeLogic;

        } 
        #endregion


        public string RedTipInfoProviderName => "BaseContentPushRedTipProvider";

        public string AreaName => "ContentManage";

        public string ControllerName => "BaseContentPush";

        public string ActionName => "Manage";

        /// <summary>
        /// Joins the four names with underscores, giving
        /// ContentManage_BaseContentPush_Manage_BaseContentPushRedTipProvider.
        /// </summary>
        public string AreaNameAndRedTipInfoProviderName => AreaName + "_" + ControllerName + "_" + ActionName + "_" + RedTipInfoProviderName;

        public bool IsHasRedTipInfo()
        {
            bool resulat = false;
            // A super administrator, or a user granted the "*" action on this area and controller,
            // gets the checks; any other user skips every query and the method returns false.
            bool isAll = nodeLogic.IsSuperAdmin()
                         || purviewHelper.SiteAuthorize(AreaName, ControllerName, "*");
            if (isAll)
            {
                // The site id is read once, so all six predicates compare against the same site.
                int siteId = SiteContext.Current.SiteId;

                // A row matches when it is NotApprove and one of two cases holds. In the first,
                // SourceSiteId is this site, the interface target site is positive, BelongSiteId
                // is positive and differs from this site, and SiteInterfaceId is null. In the
                // second, ExternalSourceSiteId is this site, SiteInterfaceId is positive and
                // NodeId is null. For site 5, a row with SourceSiteId 5, target 8, BelongSiteId 8
                // and no SiteInterfaceId matches; with BelongSiteId 5 it does not.
                resulat = archiveLogic.Exists(x =>
                    (
                        (x.SourceSiteId == siteId && x.SiteInterfaceTargetSiteId > 0 && x.BelongSiteId > 0 &&
                         x.BelongSiteId != siteId && x.SiteInterfaceId == null)
                        || (x.ExternalSourceSiteId == siteId && x.SiteInterfaceId > 0 && x.NodeId == null))
                    && x.Status == Status.NotApprove);
                // Because || short-circuits, once an earlier kind has found a row the remaining
                // Exists queries are not run; the order only decides how many queries execute.
                resulat = resulat || articleLogic.Exists(x =>
                    (
                        (x.SourceSiteId == siteId && x.SiteInterfaceTargetSiteId > 0 && x.BelongSiteId > 0 &&
                         x.BelongSiteId != siteId && x.SiteInterfaceId == null)
                        || (x.ExternalSourceSiteId == siteId && x.SiteInterfaceId > 0 && x.NodeId == null))
                    && x.Status == Status.NotApprove);
                resulat = resulat || contentLogic.Exists(x =>
                    (
                        (x.SourceSiteId == siteId && x.SiteInterfaceTargetSiteId > 0 && x.BelongSiteId > 0 &&
                         x.BelongSiteId != siteId && x.SiteInterfaceId == null)
                        || (x.ExternalSourceSiteId == siteId && x.SiteInterfaceId > 0 && x.NodeId == null))
                    && x.Status == Status.NotApprove);
                resulat = resulat || photoLogic.Exists(x =>
                    (
                        (x.SourceSiteId == siteId && x.SiteInterfaceTargetSiteId > 0 && x.BelongSiteId > 0 &&
                         x.BelongSiteId != siteId && x.SiteInterfaceId == null)
                        || (x.ExternalSourceSiteId == siteId && x.SiteInterfaceId > 0 && x.NodeId == null))
                    && x.Status == Status.NotApprove);
                resulat = resulat || videoLogic.Exists(x =>
                    (
                        (x.SourceSiteId == siteId && x.SiteInterfaceTargetSiteId > 0 && x.BelongSiteId > 0 &&
                         x.BelongSiteId != siteId && x.SiteInterfaceId == null)
                        || (x.ExternalSourceSiteId == siteId && x.SiteInterfaceId > 0 && x.NodeId == null))
                    && x.Status == Status.NotApprove);
                resulat = resulat || publicInformationLogic.Exists(x =>
                    (
                        (x.SourceSiteId == siteId && x.SiteInterfaceTargetSiteId > 0 && x.BelongSiteId > 0 &&
                         x.BelongSiteId != siteId && x.SiteInterfaceId == null)
                        || (x.ExternalSourceSiteId == siteId && x.SiteInterfaceId > 0 && x.NodeId == null))
                    && x.Status == Status.NotApprove);
            }
            return resulat;
        }
    }
}
