/*
 * Builds two quick-pick lists of push targets for the current site from content records that were
 * already pushed. One filtered query is shared by both lists. Records are grouped per target site,
 * target node and interface. The two lists then rank those groups either by their highest content
 * id or by how many records they hold, and return the top five of each as JSON.
 */
using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using Microsoft.Extensions.DependencyInjection;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel> ,ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {

        [HttpPost]
        [AllowAnyRole]
        [NotSiteConstraintDataPurview]
        public JsonResult GetQuickSelectPushNodeList(SourceType sourceType)
        {
            // Records tied to a disabled interface are dropped, while records with no interface
            // (null or 0) still pass the filter below.
            var enableInterfaceIdList = dataExchangeInterfaceLogic.GetMany(x => x.Enable).Select(x => x.DataExchangeInterfaceId).ToList();
            // Results are limited to this site in the query itself, matching either the source
            // site or the external source site.
            var siteId = SiteContext.Current.SiteId;
            // A record qualifies only if it has a source id above zero, a non-empty target
            // directory, the requested source type (compared as integers), and an enabled
            // interface or none.
            var query = baseContentLogicTModel.GetMany(x => x.SourceId > 0 && x.SentToTargetNodeDirectory != "" && x.SentToTargetNodeDirectory != null
                                                            && (int)x.SourceType == (int)sourceType
                                                            && (enableInterfaceIdList.Contains(x.SiteInterfaceId.Value) || x.SiteInterfaceId == null  || x.SiteInterfaceId == 0)
                                                            && (x.SourceSiteId == siteId||x.ExternalSourceSiteId == siteId));

            // Groups are ranked by their largest ContentId. For example, a group holding ids 3 and
            // 9 ranks above a group holding only 7. The directory shown is the string maximum
            // within the group, not necessarily the one from that highest id.
            var latestList = query
                                                .GroupBy(x =>
                                                        new
                                                        {
                                                            x.SiteInterfaceTargetSiteId,
                                                            x.SiteInterfaceTargetNodeId,
                                                            x.SiteInterfaceId,
                                                        }).Select(x => new
                                                        {
                                                            SentToTargetNodeDirectory = x.Max(c => c.SentToTargetNodeDirectory),
                                                            x.Key.SiteInterfaceTargetSiteId,
                                                            x.Key.SiteInterfaceId,
                                                            x.Key.SiteInterfaceTargetNodeId,
                                                            ContentId = x.Max(c => c.ContentId)
                                                        }).OrderByDescending(x=>x.ContentId).Take(5).ToList();


            // Uses the same grouping, ranked by record count, so a group of 12 records comes
            // before a group of 4. With fewer than five groups, fewer items are returned.
            var oftenList = query
                                               .GroupBy(x =>
                                                       new
                                                       {
                                                           x.SiteInterfaceTargetSiteId,
                                                           x.SiteInterfaceTargetNodeId,
                                                           x.SiteInterfaceId,
                                                       }).Select(x => new
                                                       {
                                                           SentToTargetNodeDirectory = x.Max(c => c.SentToTargetNodeDirectory),
                                                           x.Key.SiteInterfaceTargetSiteId,
                                                           x.Key.SiteInterfaceId,
                                                           x.Key.SiteInterfaceTargetNodeId,
                                                           totalCount = x.Count()
                                                       }).OrderByDescending(x=>x.totalCount).Take(5).ToList();

            // The client reads the two lists under the keys latestList and oftenList.
            return Json(new Dictionary<string, object> { { "latestList", latestList }, { "oftenList", oftenList } });
        }
    }
}
