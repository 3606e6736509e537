/*
 * Counts the current site's articles that were taken over from other sources within a
 * creation-time window, returning DataCenterInfo rows of name and count. It first counts, per
 * site, content-node articles belonging to the current site whose SourceSiteId is another site. It
 * then counts current-site articles copied from articles published through an external site,
 * grouped by that external site's name. The two lists are joined, with site rows first and
 * external rows after.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ContentManageProvider : IContentManageProvider, IInjectedService
    {
        public IEnumerable<DataCenterInfo> GetArticleHiringCount(DateTime? beginTime, DateTime? endTime)
        {
            var currentSiteId = SiteContext.Current.SiteId;
            var allSites = siteLogic.GetAll().ToList();
            var articleLogic = this.articleLogic;
            var self = articleLogic.GetMany(c =>
                    c.SourceSiteId != null && c.NodeId != null && c.Node.NodeType == NodeType.Content &&
                    c.BelongSiteId == currentSiteId && c.SourceSiteId != currentSiteId && c.CreateTime >= beginTime &&
                        c.CreateTime <= endTime && c.ExternalSiteId == null); //筛选出属于本站并且不是来着本站，并来自各分站的数据，以及符合时间筛选的数据，不是来着外站（发飙管理的）
            // The left join keeps every site, including the current one, which always gets 0
            // because its own SourceSiteId was filtered out. A site with no matches yields one
            // null row, so counting only non-null entries gives 0, not 1. Rows are ordered by
            // count, smallest first.
            var result = from s in allSites
                         join j1 in self on s.SiteId equals j1.SourceSiteId into j2
                         from a in j2.DefaultIfEmpty()
                         group a by s into g
                         orderby g.Count(d => d != null)
                         select new DataCenterInfo
                         {
                             SiteName = g.Key.SiteName,
                             ArticleCount = g.Count(d => d != null)
                         };
            //来自外站发表
            var artcileOutSite = articleLogic.GetMany(x => x.ExternalSiteId != null).ToList();
            var externalSites = externalSiteLogic.GetAll().ToList();
            // The left join keeps external articles whose ExternalSiteId matches no external site;
            // they get a null name and are dropped by the name filter below.
            var articleOurExternalSite = (from a in artcileOutSite
                                          join b in externalSites on a.ExternalSiteId.Value equals b.ExternalSiteId into cc
                                          from c in cc.DefaultIfEmpty()
                                          select new
                                          {
                                              a.ContentId,
                                              a.NodeId,
                                              a.SourceId,
                                              a.SourceSiteId,
                                              a.BelongSiteId,
                                              ExternalSiteName = c?.ExternalSiteName
                                          }).ToList();
            var externalSiteContentIds = articleOurExternalSite.Where(c => c.ExternalSiteName != null).Select(c => c.ContentId);
            // Selects the current site's non-external articles in the window whose SourceId is the
            // ContentId of one of those named, externally published articles.
            var articles = articleLogic.GetMany(c => c.NodeId != null && c.BelongSiteId != null && c.BelongSiteId == SiteContext.Current.SiteId && c.CreateTime >= beginTime && c.CreateTime <= endTime && c.ExternalSiteId == null && externalSiteContentIds.Contains(c.SourceId)).ToList();
            //涉及到的站点名称
            var hiredContents = (from p in articles
                           join qq in articleOurExternalSite on p.SourceId equals qq.ContentId into j1
                           from q in j1.DefaultIfEmpty()
                           select new
                           {
                               // Each article here has a SourceId among the matched ids, so q
                               // holds a match from the join.
                               q.ExternalSiteName,
                               p.ContentId
                           }).ToList();
            //根据站点进行分组
            var externalCounts = from p in hiredContents
                          group p by p.ExternalSiteName
                              into g
                          select new DataCenterInfo
                          {
                              // All items in a group share the key, so the first name is the
                              // group's external site name; the suffix marks the row as external.
                              SiteName = g.Select(o => o.ExternalSiteName).FirstOrDefault() + "（外站）",
                              ArticleCount = g.Count()
                          };
            var finalResult = externalCounts.ToList();
            // Site rows keep their sorted order, and external rows follow in grouping order.
            return result.Concat(finalResult); //合并两个集合
        }

    }
}
