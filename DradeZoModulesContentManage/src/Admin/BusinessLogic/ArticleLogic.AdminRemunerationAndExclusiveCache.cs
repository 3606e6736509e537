/*
 * Builds per-inputter remuneration statistics for articles in a channel and its child channels on
 * the current site, and also handles article edits, lightweight paged listings, moves to a new
 * node, and the exclusive-article cache. The statistics method groups the filtered articles by
 * inputter and remuneration status. A first pass creates one entry per inputter, merging
 * administrators bound to the same user into one comma-joined entry. A second pass adds each
 * group's totals to its entry. The cache methods funnel single articles and id lists into the
 * batch `SetExclusiveArticleCaches` path, while disabling an article removes it from the cached
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RequestFiltering;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ArticleLogic : BaseContentLogic<Article>
        , IAutomaticMatchingFilterConstraint<Article>
        , IFilterConstraintProvider
    {
        /// <summary>
        /// 获取指定频道的页面统计
        /// </summary>
        /// <remarks>
        /// 统计方法：
        /// 1.SQL Server 的聚合函数和GroupBy
        /// 2.Linq的Group
        /// 1.2 采用此方式。方便调试代码，GroupBy并非索引字段，所以查询速度差异不大。
        /// </remarks>
        /// <param name="nodeId">频道ID</param>
        /// <param name="searchParameters">搜索参数</param>
        public List<RemunerationStatisticsViewModel> GetAdminRemunerationStatistics(
            int nodeId, 
            PageSearchParameters searchParameters, 
            List<RemunerationStatisticsViewModel> statistics)
        {
            // A list passed in by the caller is extended rather than replaced: inputters already
            // in it are not added again, but the second pass still adds their group totals to the
            // existing entries.
            if (statistics == null)
            {
                statistics = new List<RemunerationStatisticsViewModel>();
            }

            #region 过滤

            var whereExpression = PredicateBuilder.True<Article>();
            // A nodeId of zero or less applies no channel filter. Otherwise the node itself and
            // its children match; `nodeIds` is built before the query so it can be used in
            // `Contains`.
            if (nodeId > 0)
            {
                var nodeIds = contentNodeLogic.GetChildrenNodes(nodeId).Select(n => n.NodeId).ToArray();
                whereExpression = whereExpression.And(n => n.NodeId == nodeId || nodeIds.Contains(n.NodeId.Value));
            }

            var siteId = SiteContext.Current.SiteId;
            // Only articles that have an inputter name, a `UserId` of 0 and the current site's
            // `BelongSiteId` are counted.
            whereExpression = whereExpression.And(n => !string.IsNullOrEmpty(n.Inputter) && n.UserId == 0 && n.BelongSiteId == siteId);
            var seeker = new Seeker<Article>(searchParameters, this);

            // The seeker turns the page search parameters into a filter expression plus its
            // `args`, which must be passed together to `GetMany`.
            var simpleFilterExpression = seeker.GetSimpleFilterConstraint(out var args);
            var orderExpression = seeker.GetOrderConstraint();

            #endregion
            
            var query = Repository.GetMany(simpleFilterExpression, args, whereExpression, orderExpression);

            // This yields one group per inputter and status pair. For example, inputter "a" with
            // paid and unpaid articles produces two rows, so an inputter can appear more than once
            // below.
            var inputterStatusGroups = query.GroupBy(l => new {l.Inputter, l.RemunerationStatus});
            var statusStatistics = inputterStatusGroups.Select(m => new
            {
                Inputter = m.Key.Inputter,
                RemunerationStatus = m.Key.RemunerationStatus,
                Words = m.Sum(o => o.WordQuantity),
                Photos = m.Sum(o => o.PhotoQuantity),
                Remuneration = m.Sum(o => o.Remuneration),
                InfoCount = m.Count()
            }).ToList();

            // This array may hold the same inputter name several times, once per status it has.
            var inputList = statusStatistics.Select(n => n.Inputter).ToArray();

            var administrators = managerProvider.GetAdministratorByAdminNames(inputList);
            foreach (var item in statusStatistics)
            {
                // This skips an inputter who already has an entry, alone or joined to a user's,
                // compared case-insensitively. Without this check, that inputter's second status
                // row would create a second entry.
                if (string.IsNullOrEmpty(item.Inputter) ||
                    statistics.Any(n => n.Inputter.Split(',').Contains(item.Inputter, StringComparer.OrdinalIgnoreCase))) continue;

                var entry = new RemunerationStatisticsViewModel { Inputter = item.Inputter };

                var isUpdate = false;
                // Administrator names are matched case-insensitively, the same way inputters are
                // matched against entries.
                if (administrators.Any(n => n.AdministratorName.Equals(item.Inputter, StringComparison.OrdinalIgnoreCase)))
                {
                    var administrator = administrators.First(n => n.AdministratorName.Equals(item.Inputter, StringComparison.OrdinalIgnoreCase));
                    if (!string.IsNullOrEmpty(administrator.UserName))
                    {
                        var user = userProvider.GetUserByUserName(administrator.UserName);
                        if (user != null)
                        {
                            // When two administrator names map to one user, the second name is
                            // appended to the existing entry. For example, admins "a" and "b" both
                            // bound to user 7 first produce an entry "a" for user 7, which then
                            // becomes "a,b".
                            if (statistics.Any(n => n.UserId == user.UserId))
                            {
                                statistics.First(n => n.UserId == user.UserId).Inputter += "," + item.Inputter;
                                isUpdate = true;
                            }

                            // When `isUpdate` is true, this entry is filled but never added to the
                            // list.
                            entry.UserId = user.UserId;
                            entry.IsUser = true;
                        }
                    }
                }

                if (!isUpdate)
                {
                    statistics.Add(entry);
                }
            }

            // The second pass sums every group into its entry, so an inputter with three status
            // rows contributes three times.
            foreach (var item in statusStatistics)
            {
                // This relies on the first loop having made an entry for every inputter, alone or
                // joined to a user's.
                var entry = statistics.First(n => n.Inputter.Split(',').Contains(item.Inputter, StringComparer.OrdinalIgnoreCase));

                //设置数据
                entry.InfoCount += item.InfoCount;
                entry.TotalRemuneration += item.Remuneration;
                // Words holds the summed nullable `WordQuantity` of the group and is unwrapped
                // here.
                entry.Words += item.Words.Value;
                entry.Photos += item.Photos;
                // The total includes every status, but only these three statuses feed a separate
                // bucket. Any other status counts toward `TotalRemuneration` alone.
                switch (item.RemunerationStatus)
                {
                    case RemunerationStatus.Paid:
                        entry.PaidRemuneration += item.Remuneration;
                        break;
                    case RemunerationStatus.UnPaid:
                        entry.UnPaidRemuneration += item.Remuneration;
                        break;
                    case RemunerationStatus.WithoutPay:
                        entry.WithoutPaidRemuneration += item.Remuneration;
                        break;
                }
            }

            return statistics;
        }

        public override void ModifyAsync(Article article, string currentAdministratorName)
        {
            // The history entry is created from the article before `ModifyModel` applies the
            // change.
            articleHistoryLogic.CreateByAsync(article, currentAdministratorName);

            ModifyModel(article);
        }

        public override List<Article> GetContentFieldsPageList(Expression<Func<Article, bool>> where, int pageIndex, int pageSize)
        {
            // Results are sorted by priority, then by newest publish time, before paging, so page
            // boundaries follow that order.
            var query = Repository.GetMany(where)
                .OrderByDescending(x => x.Priority)
                .ThenByDescending(x => x.PublishTime);
            // The projection limits the query to these seven columns. The rebuilt `Article`
            // objects leave every other property at its default value.
            var pageList = query
                .Select(x => new
                {
                    x.ContentId,
                    x.Title,
                    x.LinkUrl,
                    x.ContentRouteUrl,
                    x.DepartmentId,
                    x.NodeId,
                    x.IsExclusive
                })
                .ToPagedList(pageIndex, pageSize)
                .ToList()
                .Select(x => new Article
                {
                    ContentId = x.ContentId,
                    Title = x.Title,
                    LinkUrl = x.LinkUrl,
                    ContentRouteUrl = x.ContentRouteUrl,
                    DepartmentId = x.DepartmentId,
                    NodeId = x.NodeId,
                    IsExclusive = x.IsExclusive
                });
            return pageList.ToList();
        }

        public override void UpdateDataByNewNode(Node oldNode, Node newNode)
        {
            // The ids are collected before the base update runs, so the query sees the articles
            // while they are still on the old node. Articles whose `ActualContentId` is null or 0
            // are the only ones included.
            var articleIds = GetMany(x => x.NodeId == oldNode.NodeId && (!x.ActualContentId.HasValue || x.ActualContentId == 0))
                .Select(x => x.ContentId).ToList();
            base.UpdateDataByNewNode(oldNode, newNode);
            // History records for the collected ids carry both the old and new site ids, and they
            // are saved in a single batch.
            var historyCollection = GetBatchMoveNodeHistory<ArticleHistory>(articleIds, oldNode.SiteId, newNode.SiteId);
            ArticleHistoryLogic.BatchAdd(historyCollection);
        }

        #region 独家文档缓存

        /// <summary>
        /// 设置指定编号的独家文档缓存
        /// </summary>
        /// <param name="isExclusive">是否启用</param>
        public void SetExclusiveArticleCache(int contentId, bool isExclusive)
        {
            //如果启用状态
            if (isExclusive == true)
            {
                //添加相应的缓存
                var article = Repository.DbContext.Set<Article>().AsNoTracking().FirstOrDefault(c => c.ContentId == contentId);
                // The article is read without change tracking, and an unknown id leaves the cache
                // unchanged.
                if (article != null)
                {
                    SetExclusiveArticleCache(article);
                }
            }
            else
            {
                //非启用状态
                var cache = exclusiveArticleCacheHelper.GetCaches();

                //不为空则移除相应的缓存
                if (cache != null && cache.Any())
                {
                    // The cache is rewritten only when it actually contains the id.
                    if (cache.Any(x => x.ContentId == contentId)) //说明存在此文档
                    {
                        cache = cache.Where(x => !(x.ContentId == contentId)).ToList();
                        // After removal, the list is stored sorted by `RouteUrl` length, longest
                        // first.
                        cache = cache.OrderByDescending(x => x.RouteUrl.Length).ToList();
                        exclusiveArticleCacheHelper.SetCaches(cache);
                    }
                }
            }
        }

        /// <summary>
        /// 设置指定文档的独家文档缓存
        /// </summary>
        public void SetExclusiveArticleCache(Article article)
        {
            // A single article is wrapped in a list so it goes through the same batch path as id
            // lists.
            var articleCollection = new List<Article> { article };
            SetExclusiveArticleCaches(articleCollection);
        }

        /// <summary>
        /// 设置指定编号的独家文档缓存
        /// </summary>
        public void SetExclusiveArticleCaches(IList<int> articleIds)
        {
            // An empty id list returns before any query is made.
            if (articleIds.Count == 0)
                return;
            // Ids that match no article are skipped without an error.
            var articles = GetMany(x => articleIds.Contains(x.ContentId)).ToList();
            SetExclusiveArticleCaches(articles);
        }
        #endregion
    }
}
