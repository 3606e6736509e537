/*
 * Answers admin-side queries for the content management provider. Two counting methods tally
 * content that originated at the current site but now belongs to other sites within a time window,
 * and return one row per site, including sites with nothing to count. The remaining members look
 * up site names and URLs, build node trees, resolve front-end links for articles and nodes, and
 * gather tag names. The counting methods and the node link lookup read the current site from
 * SiteContext, so their results depend on which site the request is handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Utilities;

using DradeZo.Foundation.Mvc;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic {
    /// <summary>
    /// 内容管理模块提供者
    /// </summary>
    public partial class ContentManageProvider : IContentManageProvider, IInjectedService {
        /// <summary>
        /// 获取绑定在此系统内的采用数量
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DataCenterInfo> GetPublicInformationAdoptedCount(DateTime? beginTime, DateTime? endTime) {
            // Items are counted only when their source is this site and their owning site is a
            // different one.
            int currentSiteId = DradeZo.Foundation.Web.SiteContext.Current.SiteId;
            var sitelist = siteLogic.GetAll().ToList();

            // Items qualify only if they have a node of type Content and no external site; both
            // time bounds are inclusive.
            var data = publicInformationLogic
                .GetMany(c => c.SourceSiteId != null
                    && c.NodeId != null
                    && c.Node.NodeType == NodeType.Content
                    && c.BelongSiteId != currentSiteId
                    && c.SourceSiteId == currentSiteId
                    && c.CreateTime >= beginTime
                    && c.CreateTime <= endTime
                    && c.ExternalSiteId == null
                    )
                    .ToList();

            // The left join pairs every site with its matching items. DefaultIfEmpty gives a site
            // with no items a single null, so its group still exists. Counting only non-null
            // entries then yields 0 rather than 1. For example, site 3 with no items gets a group
            // of [null] and a count of 0, while site 5 with two items gets 2. The current site is
            // always listed with 0, because the filter above excludes it.
            var query = (from s in sitelist
                         join c in data on s.SiteId equals c.BelongSiteId into j1
                         from j2 in j1.DefaultIfEmpty()
                         group j2 by s into g
                         orderby g.Key.SiteId
                         select new DataCenterInfo {
                             SiteName = g.Key.SiteName,
                             PublicInformationCount = g.Count(d => d != null)
                         });

            // Both lists are already materialized, so enumerating the returned query again
            // recounts in memory without querying the store.
            return query;
        }

        /// <summary>
        /// 获取绑定在此系统内的采用数量
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DataCenterInfo> GetArchiveAdoptedCount(DateTime? beginTime, DateTime? endTime) {
            // Same steps as the public information count, applied to archives and filling
            // ArchiveCount instead.
            int currentSiteId = DradeZo.Foundation.Web.SiteContext.Current.SiteId;
            var sitelist = siteLogic.GetAll().ToList();

            var data = archiveLogic
                .GetMany(c => c.SourceSiteId != null
                    && c.NodeId != null
                    && c.Node.NodeType == NodeType.Content
                    && c.BelongSiteId != currentSiteId
                    && c.SourceSiteId == currentSiteId
                    && c.CreateTime >= beginTime
                    && c.CreateTime <= endTime
                    && c.ExternalSiteId == null
                    )
                    .ToList();

            var query = (from s in sitelist
                         join c in data on s.SiteId equals c.BelongSiteId into j1
                         from j2 in j1.DefaultIfEmpty()
                         group j2 by s into g
                         orderby g.Key.SiteId
                         select new DataCenterInfo {
                             // Only SiteName and ArchiveCount are set; every other DataCenterInfo
                             // property keeps its default.
                             SiteName = g.Key.SiteName,
                             ArchiveCount = g.Count(d => d != null)
                         });

            return query;
        }

        /// <summary>
        /// 通过站点Id获取站点名称，如果不存在则返回空字符串
        /// </summary>
        public string GetSiteName(int siteId) {
            // An unknown site id gives an empty string rather than null.
            var site = siteLogic.GetEntity(s => s.SiteId == siteId);

            return site == null ? string.Empty : site.SiteName;
        }

        /// <summary>
        /// 通过站点Id获取站点外网地址，如果不存在则返回空字符串
        /// </summary>
        public string GetSiteUrl(int siteId) {
            // A null URL is normalized to an empty string, so callers never receive null.
            var url = siteHelperBusiness.GetSiteUrl(siteId);

            return url == null ? string.Empty : url;
        }

        /// <summary>
        /// 获取当前登录会员所属部门以及所有子部门的成员
        /// </summary>
        public IEnumerable<string> GetCurrentDepartmentMembers() {
            return dispatchDepartmentLogic.GetCurrentDepartmentMembers();
        }

        public int GetModeType(int moldId) {
            // The mold type enum is returned as its underlying integer value.
            return (int)contentMoldLogic.GetEntity(c => c.MoldId == moldId).MoldType;
        }

        public IEnumerable<TreeIdentifierNode> GetNodeTree(int siteId, int moldId) {
            return nodeLogic.GetTreeIdentifierNodes(siteId, moldId);
        }

        public IEnumerable<TreeParentNode> GetArticleNodeTree(int? siteId) {
            // Every mold of type Article is collected, and a node qualifies if it uses any of
            // them.
            var moldIds = contentMoldLogic.GetMany(m => m.MoldType == MoldType.Article).Select(m => m.MoldId).ToArray();

            IEnumerable<Node> list;

            // Without a site id, article nodes from all sites are included.
            if (!siteId.HasValue) {
                list = nodeLogic.GetMany(n => n.MoldId.HasValue && moldIds.Contains(n.MoldId.Value));
            } else {
                list = nodeLogic.GetMany(n => n.SiteId == siteId.Value && n.MoldId.HasValue && moldIds.Contains(n.MoldId.Value));
            }

            // Tree entries use the node name as their label and the node id as their key.
            return list.BuildTreeParentList(n => n.NodeName, n => n.NodeId);
        }

        public string GetArticleUrl(int articleId) {
            var article = articleLogic.GetEntity(a => a.ContentId == articleId);

            var node = nodeLogic.GetEntity(n => n.NodeId == article.NodeId);

            var href = ContentRouteUrlHelper.ContentUrlAsync(article);

            //获取部门标识
            var department = article.DepartmentId.HasValue ? globalDepartmentLogic.GetEntity(x => x.DepartmentId == article.DepartmentId) : null;

            var url = pathHelper.ReplaceSiteUrl(href, true, department?.Identifier);

            return url;
        }

        /// <summary>
        /// 批量获取文档连接
        /// </summary>
        /// <param name="articleIds"></param>
        /// <returns></returns>
        public List<(int id, string url)> BatchGetArticleUrl(params int[] articleIds) {
            // Ids with no matching article are simply absent from the result, and the result
            // follows the order GetMany returns, not the input order.
            var articles = this.articleLogic.GetMany(a => articleIds.Contains(a.ContentId));

            var list = new List<(int id, string url)>();

            foreach (var article in articles) {
                // The department and node are looked up once per article, so a large batch issues
                // that many extra queries.
                var department = article.DepartmentId.HasValue ? globalDepartmentLogic.GetEntity(x => x.DepartmentId == article.DepartmentId) : null;

                var node = nodeLogic.GetEntity(n => n.NodeId == article.NodeId);

                var href = ContentRouteUrlHelper.ContentUrlAsync(article);

                var url = pathHelper.ReplaceSiteUrl(href, true, department?.Identifier);

                // Each pair carries the article's own ContentId, so callers can match URLs back to
                // their ids.
                list.Add((article.ContentId, url));
            }

            return list;
        }

        public IEnumerable<TreeIdentifierNode> GetSpecialTree(int siteId, int moldId) {
            return specialLogic.GetTreeIdentifierNodes(siteId, moldId);
        }

        public IEnumerable<string> GetTags(int siteId, int moldId) {
            var list = new List<string>();

            // Mold id 1 adds article tags and mold id 2 adds photo tags; any other id adds
            // neither.
            switch (moldId) {
                case 1:
                    var tags = articleTagLogic.GetMany(t => t.SiteId == siteId).Select(t => t.TagName);
                    list.AddRange(tags);
                    break;
                case 2:
                    var photoTags = photoTagLogic.GetMany(t => t.SiteId == siteId).Select(t => t.TagName);
                    list.AddRange(photoTags);
                    break;
                default:
                    break;
            }
            // Special tags are appended for every mold id, and duplicate names across the tag sets
            // are not removed.
            var specialTags = specialTagLogic.GetMany(t => t.SiteId == siteId).Select(t => t.TagName);
            list.AddRange(specialTags);
            return list;
        }

        /// <summary>
        /// 获取节点的前台访问链接，如果节点类型为 Link 则返回空字符串。
        /// </summary>
        /// <param name="identifier"></param> 
        /// <returns></returns>
        public string GetNodeFrontUrl(string identifier) {
            // A null or empty identifier returns an empty string without querying the store.
            if (String.IsNullOrEmpty(identifier))
                return String.Empty;
            //因为系统后台里面处理当前站点，就会出现切站之后用节点获取前台链接时出现异常对象（通过大外网站访问，后台切站之后，使用节点转外站链接，地址达到了子站）
            var node = nodeLogic.GetEntity(n => n.Identifier == identifier && n.SiteId == SiteContext.Current.SiteId);

            // No node with this identifier in the current site gives an empty string.
            if (node == null)
                return String.Empty;

            // Link nodes have no front-end page of their own, so they yield an empty string.
            if (node.NodeType == DradeZo.Modules.ContentManage.Models.NodeType.Link) {
                return String.Empty;
            }
            return contentRouteUrlHelperExtension.NodeUrl(node, true);
        }
    }
}
