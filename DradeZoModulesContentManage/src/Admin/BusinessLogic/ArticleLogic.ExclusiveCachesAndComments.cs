/*
 * Maintains the in-memory list of exclusive article routes, syncs the pending-audit-comment flags
 * on articles and their nodes, and supplies article-specific overrides for the content base class.
 * Site-wide and node-wide cache rebuilds first drop their old entries through the cache helper and
 * then pass freshly queried articles to SetExclusiveArticleCaches, which normalises each route,
 * replaces entries by ContentId and saves the list sorted longest route first. The three
 * comment-flag methods share one pattern: update the article if needed, then walk the node's level
 * directory by descending NodeId. For each node that has children, the node flag follows whether
 * any article under those children is still flagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.History;
using DradeZo.Foundation.RequestFiltering;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Foundation.Web;
using Microsoft.Extensions.DependencyInjection;
using Article = DradeZo.Modules.ContentManage.Models.Article;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ArticleLogic : BaseContentLogic<Article>,
        IAutomaticMatchingFilterConstraint<Article>
    {
        /// <summary>
        /// 设置站点的URL专题缓存
        /// </summary>
        public void SetExclusiveArticleCachesForSiteId(int siteId)
        {
            // Non-positive site ids are ignored, so nothing is queried or cleared.
            if (siteId > 0)
            {
                using (var scope = serviceScopeFactory.CreateScope())
                {
                    // The article query runs through an ArticleLogic resolved from a fresh scope
                    // rather than through this instance; that instance is disposed when the using
                    // block ends.
                    var logic = scope.ServiceProvider.GetService<ArticleLogic>();
                    // Only the fields that SetExclusiveArticleCaches reads are projected into new
                    // Article objects.
                    var list = logic.GetMany(x => x.BelongSiteId == siteId && x.IsExclusive).Select(x => new Article
                    {
                        ContentId = x.ContentId,
                        NodeId = x.NodeId,
                        ContentRouteUrl = x.ContentRouteUrl,
                        BelongSiteId = x.BelongSiteId,
                        IsExclusive = x.IsExclusive
                    }).ToList();

                    var cacheList = exclusiveArticleCacheHelper.GetCaches();

                    // Old entries for this site are written back before SetExclusiveArticleCaches
                    // runs, because that method reads the cache from the helper again. If the site
                    // has no exclusive articles left, the method returns early, and this removal
                    // is the only change saved.
                    if (cacheList != null && cacheList.Count > 0)
                    {
                        cacheList = cacheList.Where(x => x.SiteId != siteId).ToList();

                        exclusiveArticleCacheHelper.SetCaches(cacheList);
                    }

                    SetExclusiveArticleCaches(list);
                }

            }
        }

        /// <summary>
        /// 设置节点的URL专题缓存
        /// </summary>
        public void SetExclusiveArticleCachesForNodeId(int nodeId)
        {
            if (nodeId > 0)
            {
                // Same flow as the site version, keyed on NodeId, but queried through this
                // instance rather than a new scope.
                var list = GetMany(x => x.NodeId == nodeId && x.IsExclusive).Select(x => new Article
                {
                    ContentId = x.ContentId,
                    NodeId = x.NodeId,
                    ContentRouteUrl = x.ContentRouteUrl,
                    BelongSiteId = x.BelongSiteId,
                    IsExclusive = x.IsExclusive
                }).ToList();

                var cacheList = exclusiveArticleCacheHelper.GetCaches();

                if (cacheList != null && cacheList.Count > 0)
                {
                    cacheList = cacheList.Where(x => x.NodeId != nodeId).ToList();

                    exclusiveArticleCacheHelper.SetCaches(cacheList);
                }

                SetExclusiveArticleCaches(list);
            }
        }

        /// <summary>
        /// 设置URL专题缓存
        /// </summary>
        public void SetExclusiveArticleCaches(IList<Article> articles)
        {
            // A null or empty input returns before the cache is read, so existing entries stay as
            // they are.
            if (articles == null || articles.Count == 0)
                return;

            //取URL专题缓存
            var caches = exclusiveArticleCacheHelper.GetCaches();

            foreach (var article in articles)
            {
                // Articles without a route URL are skipped, and any cache entry they already have
                // is left in place.
                if (string.IsNullOrEmpty(article.ContentRouteUrl))
                    continue;

                var siteId = article.BelongSiteId.GetValueOrDefault();
                var site = siteService.GetEntity(x => x.SiteId == siteId);
                // Slashes are normalised on both ends, so "about/company/" and "/about/company"
                // both become "/about/company/".
                var routeUrl = $"/{article.ContentRouteUrl.TrimStart('/').TrimEnd('/')}/";
                // In Path access mode the site's subdomain is put in front. With Subdomain "en",
                // the route becomes "/en/about/company/".
                if (site != null && site.ForegroundAccessMode == ForegroundAccessMode.Path)
                {
                    //如果是站点专属URL，路由需补上站点前缀
                    routeUrl = $"/{site.Subdomain}{routeUrl}";
                }

                // An existing entry for the same ContentId is always removed first, so one article
                // has at most one entry. A non-exclusive article therefore loses its entry and
                // gets no new one.
                if (caches != null && caches.Any())
                {
                    //更新URL专题列表缓存
                    caches = caches.Where(x => x.ContentId != article.ContentId).ToList();
                    if (article.IsExclusive)
                        caches.Add(new ExclusiveArticleCache
                        {
                            SiteId = siteId,
                            RouteUrl = routeUrl,
                            ContentId = article.ContentId,
                            NodeId = article.NodeId.GetValueOrDefault()
                        });
                }
                else if (article.IsExclusive)
                {
                    // This branch also runs for an empty but non-null list, which is kept and
                    // added to.
                    caches = caches ?? new List<ExclusiveArticleCache>();
                    caches.Add(new ExclusiveArticleCache
                    {
                        SiteId = siteId,
                        RouteUrl = routeUrl,
                        ContentId = article.ContentId,
                        NodeId = article.NodeId.GetValueOrDefault()
                    });
                }
            }

            //按路径长度降序排序(确保在前端路由匹配时，能匹配到更为具体的页面，例如匹配到/about/company/，不会因为首先匹配/about/)
            if (caches != null)
            {
                // Ordering by length puts "/en/about/company/" (18 characters) ahead of "/about/"
                // (7 characters).
                caches = caches.OrderByDescending(x => x.RouteUrl.Length).ToList();
                exclusiveArticleCacheHelper.SetCaches(caches);
            }
        }


        #region 重载BaseLogic<Article>方法

        /// <summary>
        /// The element quantity is computed on the model before the update is handed to
        /// BaseContentLogicHelper, which is resolved from a new scope that ends with the call.
        /// </summary>
        public void InfoManageUpdate(Article model, string currentAdministratorName)
        {
            //计算页面
            ComputeElementQuantity(model);
            using (var scope = serviceScopeFactory.CreateScope())
            {
                var provider = scope.ServiceProvider;
                var helper = provider.GetService<BaseContentLogicHelper>();
                helper.InfoManageUpdate(model, currentAdministratorName);
            }
        }
        #endregion

        #region 扩展
        /// <summary>
        /// Only articles with at least one comment on the given site are returned. nodeId 0 means
        /// all nodes, and an empty title means no title filter.
        /// </summary>
        public IPagedList<Article> GetArticleCommentPageList(int nodeId, int outputCount, int pageIndex, string title, int siteId)
        {
            // BelongSiteId.Value is compared directly, so the predicate assumes the article has a
            // site id.
            Expression<Func<Article, bool>> predicate = x => x.CommentCount > 0 && x.BelongSiteId.Value == siteId;

            //若选了栏目，则添加栏目条件
            if (nodeId != 0)
            {
                //取得所有指定节点下的所有无限级子栏目
                var nodeList = contentNodeLogic.GetChildNodeList(nodeId).Select(x => x.NodeId).ToList();

                // Restricts the results to the node ids that GetChildNodeList returns for the
                // chosen node.
                predicate = predicate.And(x => nodeList.Contains(x.NodeId.Value));
            }

            //判断标题关键字
            if (!string.IsNullOrEmpty(title))
            {
                predicate = predicate.And(x => x.Title.Contains(title));
            }

            // Articles flagged with pending-audit comments are sorted first, then by the newest
            // comment time.
            var list = Repository.GetPagedList(pageIndex, outputCount, predicate, "AnyPendingAuditComment desc,LatestCommentTime desc");

            return list;
        }

        /// <summary>
        /// 重载以实现文章内容更新
        /// </summary>
        public override Article UpdateViturlModel(Article virtualModel, Article model)
        {
            // Copies only these editable fields onto the virtual model; all other fields keep the
            // virtual model's values. The element quantity is then recomputed from the copied
            // content.
            virtualModel.Title = model.Title;
            virtualModel.TitleIntact = model.TitleIntact;
            virtualModel.Subheading = model.Subheading;
            virtualModel.FeaturedImage = model.FeaturedImage;
            virtualModel.PublishTime = model.PublishTime;
            virtualModel.CopyFrom = model.CopyFrom;
            virtualModel.Author = model.Author;
            virtualModel.Content = model.Content;
            virtualModel.LinkUrl = model.LinkUrl;
            virtualModel.Intro = model.Intro;
            virtualModel.Keyword = model.Keyword;
            virtualModel.DepartmentId = model.DepartmentId;
            ComputeElementQuantity(virtualModel);

            return virtualModel;
        }
        /// <summary>
        /// 删除文章更新栏目是否存在待审核评论
        /// </summary>
        public void UpdateNodeAnyPendingAuditCommentByDelete(int contentId)
        {
            // Clears the deleted article's flag and saves it before the node checks below, so the
            // Exists query no longer counts this article.
            var article = GetEntity(contentId);
            article.AnyPendingAuditComment = false;
            Modify(article);
            // NodeId.Value assumes the article belongs to a node.
            var node = contentNodeLogic.GetEntity(article.NodeId.Value);

            //按栏目层级由下往上处理
            var nodeList = contentNodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeId).OrderByDescending(m => m).ToList();

            // Nodes without children are skipped and keep their flag. For the others, the flag is
            // only ever cleared here, never set.
            foreach (var nodeId in nodeList)
            {
                var childNodes = contentNodeLogic.GetChildNodeList(nodeId);
                if (childNodes.Any())
                {
                    var ids = childNodes.Select(x => x.NodeId).ToList();
                    //判断在当前栏目的文章中那下面是否有待审核评论

                    //文章的列表是否存在待审核评论,同步修改节点是否有待审核评论
                    var isExists = Exists(x => ids.Contains(x.NodeId.Value) && x.AnyPendingAuditComment == true);

                    // A flagged article under any child node keeps the node's flag set.
                    if (!isExists)
                        contentNodeLogic.BatchUpdateAnyPendingAuditCommentByFalse(nodeId);
                }
            }
        }


        /// <summary>
        /// 删除栏目更新栏目是否存在待审核评论
        /// </summary>
        public void DeleteNodeUpdateAnyPendingAuditComment(int nodeId)
        {
            // Runs the same descending-NodeId walk as the article deletion, starting from the
            // given node, with no article update first.
            var node = contentNodeLogic.GetEntity(nodeId);

            //按栏目层级由下往上处理
            var nodeList = contentNodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeId).OrderByDescending(m => m).ToList();

            foreach (var level in nodeList)
            {
                var childNodes = contentNodeLogic.GetChildNodeList(level);
                if (childNodes.Any())
                {
                    var ids = childNodes.Select(x => x.NodeId).ToList();
                    //判断在当前栏目的文章中那下面是否有待审核评论

                    //文章的列表是否存在待审核评论,同步修改节点是否有待审核评论
                    var isExists = Exists(x => ids.Contains(x.NodeId.Value) && x.AnyPendingAuditComment == true);

                    // The flag is cleared only when no article under the node's children still has
                    // pending-audit comments.
                    if (!isExists)
                        contentNodeLogic.BatchUpdateAnyPendingAuditCommentByFalse(level);
                }
            }
        }

        /// <summary>
        /// 删除评论之后，同步更新文章是否存在待审核评论
        /// </summary>
        public void UpdateArticleAnyPendingAuditComment(int contentId)
        {
            //判断评论列表页是否有待审核评论
            var isExists = articleCommentLogic.Exists(x => contentId == x.SourceId && x.Status == CommentStatus.Verifying);

            // The article flag becomes true only if a comment for this article still has status
            // Verifying.
            var model = GetEntity(contentId);

            //文章的列表是否存在待审核评论,同步修改节点是否有待审核评论
            model.AnyPendingAuditComment = isExists;
            // Saved before the node walk so that the Exists queries below see the new value.
            Modify(model);

            var node = contentNodeLogic.GetEntity(model.NodeId.Value);

            //按栏目层级由下往上处理
            var nodeList = contentNodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeId).OrderByDescending(m => m).ToList();

            // Unlike the deletion methods, this walk can set flags as well as clear them.
            foreach (var nodeId in nodeList)
            {
                // Nodes without children are left unchanged.
                var childNodes = contentNodeLogic.GetChildNodeList(nodeId);
                if (childNodes.Any())
                {
                    var ids = childNodes.Select(x => x.NodeId).ToList();

                    //判断在当前栏目的文章中那下面是否有待审核评论
                    var existsAnyPendingAudit = Exists(x => ids.Contains(x.NodeId.Value) && x.AnyPendingAuditComment == true);

                    // Node flags are set or cleared to match whether pending comments remain.
                    if (existsAnyPendingAudit)
                        contentNodeLogic.BatchUpdateNodeExistsPendingAuditCommentByTrue(nodeId, node.SiteId);
                    else
                        contentNodeLogic.BatchUpdateAnyPendingAuditCommentByFalse(nodeId);
                }
            }
        }

        #endregion

        #region 重写基类同名方法
        /// <summary>
        /// 根据ID获取历史对象
        /// </summary>
        /// <param name="contentId">ID </param>/// <returns></returns>
        protected override IEnumerable<BaseHistory> GetHistoriesById(int contentId)
        {
            // Histories are matched by SourceId, which holds the article's ContentId.
            return articleHistoryLogic.GetMany(h => h.SourceId == contentId);
        }

        /// <summary>
        /// 获取删除记录类型
        /// </summary>
        protected override DeletedRecordType GetDeletedRecordType()
        {
            // Marks deleted records created through the base class as articles.
            return DeletedRecordType.Article;
        }

        /// <summary>
        /// 批量提交归档前触发
        /// </summary>
        protected override void OnBatchFilingExecuting(ICollection<int> ids)
        {
            // Adds a filing history entry for each id before the base class runs the batch filing.
            BatchAddFilingHistory(ids);
        }

        /// <summary>
        /// 批量提交批准等待前触发
        /// </summary>
        protected override void OnBatchFilingExecutingApproveWait(ICollection<int> ids)
        {
            //添加归档提交记录
            BatchAddApproveWaitFilingHistory(ids);
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 修改签到的数据
        /// </summary>
        private void ModifSigninLog(Article model)
        {
            //添加签到的数据
            var signinlogLogic = signinLogLogic;
            // Reads one sign-in log for the article, picked using CreateTime ordering, as the
            // reference for comparing current values.
            var state = signinlogLogic.FirstOrDefault(v => v.ContentId == model.ContentId, "CreateTime");
            if (state != null)
            {
                var title = state.Title;
                DateTime? signinDeadlines = state.SigninDeadlines;
                bool enabled = state.Enabled;
                // Set when any field differs, so the batch update only runs when there is a real
                // change.
                var flag = false;

                if (!state.Title.Equals(model.Title))
                {
                    title = model.Title;
                    flag = true;
                }

                if (model.SigninDeadlines != state.SigninDeadlines)
                {
                    signinDeadlines = model.SigninDeadlines;
                    flag = true;
                }

                // Enabled follows approval: it is switched on for an approved article and off for
                // any other status.
                if (model.Status == Status.Approve && !state.Enabled)
                {
                    enabled = true;
                    flag = true;
                }

                if (model.Status != Status.Approve && state.Enabled)
                {
                    enabled = false;
                    flag = true;
                }

                // The update applies to every sign-in log with this ContentId, not only the one
                // read above.
                if (flag)
                {
                    //修改正在签到的数据
                    signinlogLogic.BatchUpdate(v => v.ContentId == model.ContentId, v => new SigninLog
                    {
                        Title = title,
                        SigninDeadlines = signinDeadlines,
                        Enabled = enabled,
                    });
                }
            }

            // The sign-in schedule is refreshed whether or not a log exists or anything changed.
            UpdateArticleSigninSchedule(model.ContentId);

        }
        #endregion
    }
}
