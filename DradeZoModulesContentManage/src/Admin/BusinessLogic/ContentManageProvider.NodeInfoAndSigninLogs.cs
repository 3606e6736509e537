/*
 * Provides a partial slice of the content-management provider that answers node and site lookups,
 * builds listings and author statistics from the article, photo, video, public-information and
 * archive logic objects, masks sensitive text, and deletes sign-in log records. Most methods hand
 * off to the injected logic or service fields and then reshape or sum their results. Predicates
 * for deletions and per-model counts are composed with PredicateBuilder, starting from an
 * always-true expression and adding conditions with And. No state is kept between calls apart from
 * the shared logic fields, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Extensions.Caching.Memory;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Power;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using MoldType = DradeZo.Modules.ContentManage.Models.MoldType;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ContentManageProvider : IContentManageProvider, IInjectedService
    {
        /// <summary>
        /// 获取不显示在列表页的内容信息
        /// </summary>
        /// <param name="nodeId">栏目ID</param>
        /// <param name="moldType">栏目对应的内容模型</param>
        /// <param name="searchParameters">查询参数实体类</param>
        /// <param name="dataLength">用与保存不显示在列表页的内容总数 </param>
        /// <returns></returns>
        public List<(int ContentId, int NodeId, string Title)> GetNotInListContentInfo(int nodeId, string moldType, PageSearchParameters searchParameters, out int dataLength)
        {
            // The out value starts at zero so that every model type except Article returns an
            // empty list with a total of zero.
            dataLength = 0;
            var returnList = new List<(int, int, string)>();
            // Enum.Parse throws when moldType matches no MoldType member, so callers must pass an
            // exact member name such as "Article".
            MoldType type = (MoldType)Enum.Parse(typeof(MoldType), moldType);
            switch (type)
            {
                case MoldType.Content:
                    break;
                case MoldType.Article:
                    // Ids of this node's articles that are not study material, taken from the
                    // search parameters' result set; the paged query below and the total count
                    // both read from this set.
                    var allArticleIds = articleLogic.GetMany(searchParameters).Where(o => o.NodeId == nodeId && o.IsStudyMaterial==false).Select(r => r.ContentId).AsQueryable();
                    // PageIndex is 1-based: with PageIndex 3 and PageSize 10, the query skips 20
                    // rows and takes rows 21 to 30, newest ContentId first.
                    var persons = articleLogic.GetAll().Where(a => allArticleIds.Contains(a.ContentId)).OrderByDescending(a => a.ContentId).Skip((searchParameters.PageIndex-1) * searchParameters.PageSize).Take(searchParameters.PageSize).Select(a => new
                      {
                          a.ContentId,
                          a.Title,
                          a.NodeId
                      });
                    foreach (var person in persons.ToArray())
                    {
                        returnList.Add((person.ContentId,person.NodeId.Value,person.Title) );
                    }
                    // The total is the count of every matching id, not just the current page, so
                    // callers can work out how many pages there are.
                    dataLength = allArticleIds.Count();
                    break;
                case MoldType.Photo:
                    break;
                case MoldType.Video:
                    break;
                case MoldType.PublicInformation:
                    break;
                case MoldType.Archive:
                    break;

                default:
                    break;
            }

            return returnList;
        }

        /// <summary>
        /// 得到指定节点所在站点ID(SiteID)
        /// </summary>
        /// <param name="nodeId">The node id.</param>
        /// <returns>指定节点所在站点ID</returns>
        public int GetNodeSiteId(int nodeId)
        {
            return this.nodeLogic.GetEntity(nodeId).SiteId;
        }

        /// <summary>
        /// 获取公共信息详情
        /// </summary>
        /// <param name="publicInformationIds">公共信息ids</param>
        /// <returns>返回公共信息详情</returns>
        public List<PublicInformationInfo> GetPublicInformationInfos(List<int> publicInformationIds)
        {
            // Calling ToList first loads the matching entities, so the projection and its per-item
            // URL helper call run in memory instead of inside the query.
            return this.publicInformationLogic
                .GetMany(p => publicInformationIds.Contains(p.ContentId))
                .ToList()
                .Select(p => new PublicInformationInfo
                {
                    PublicInformationId = p.ContentId,
                    Title = p.Title,
                    NodeId = p.NodeId.Value,
                    Node = p.Node,
                    ContentUrl = this.contentRouteUrlHelperExtension.ContentUrl(p)
                }).ToList();
        }


        /// <summary>
        /// 获取节点名称
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <returns></returns>
        public string GetNodeName(int nodeId)
        {
            var node = this.nodeLogic.GetEntity(x => x.NodeId == nodeId);
            // Returns null when no node has this id, rather than throwing.
            return node?.NodeName;
        }

        /// <summary>
        /// 获取节点的全部名称
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <returns></returns>
        public string GetAllNodeName(int nodeId)
        {
            var node = this.nodeLogic.GetEntity(x => x.NodeId == nodeId);
            // The names of the node's level directory are joined in the order
            // GetNodeLevelDirectory returns them, separated by " >> ".
            var cateNames = this.nodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeName);
            var allCateNames = string.Join(" >> ", cateNames);
            // The site name is taken from the current request's site context, not from the node's
            // own SiteId; for example, with site "Main" and levels "News" and "Local", the result
            // is "Main >> News >> Local".
            var siteName = this.siteProvider.GetSiteName(SiteContext.Current.SiteId);
            allCateNames = siteName + " >> " + allCateNames;
            return allCateNames;
        }

        /// <summary>
        /// 删除关注用户
        /// </summary>
        /// <param name="id">用户id</param>
        /// <param name="siteId">站点Id</param>
        public void DeleteSigninLogByUser(int id, int siteId = 0)
        {
            Expression<Func<SigninLog, bool>> expression = PredicateBuilder.True<SigninLog>();
            expression = expression.And(pi => pi.UserId == id);
            if (siteId > 0)
            {
                var contentIds = new List<int>();
                var deleteContentIds = this.articleLogic.GetAll().Where(pi => contentIds.Contains(pi.ContentId) && pi.Node.SiteId == siteId)
                    .Select(v => v.ContentId).ToList();
                if (deleteContentIds.Any())
                {
                    expression = expression.And(pi => deleteContentIds.Contains(pi.ContentId.Value));
                }
            }
        }

        /// <summary>
        /// 获取栏目下支付统计
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="searchParameters"></param>
        /// <param name="statistics"></param>
        /// <returns></returns>
        public List<RemunerationStatisticsViewModel> GetRemunerationStatistics(int nodeId, PageSearchParameters searchParameters, List<RemunerationStatisticsViewModel> statistics)
        {
            return articleLogic.GetRemunerationStatistics(nodeId, searchParameters, statistics);
        }

        /// <summary>
        /// 删除关注用户
        /// </summary>
        /// <param name="ids">用户id集合</param>
        /// <param name="siteId">站点Id</param>
        public void DeleteSigninLogByUser(List<int> ids, int siteId = 0)
        {
            // The base condition matches every sign-in log owned by any of the given users.
            Expression<Func<SigninLog, bool>> expression = PredicateBuilder.True<SigninLog>();
            expression = expression.And(pi => ids.Contains(pi.UserId));

            // When a site is given, the deletion is narrowed to logs whose content is an article
            // under a node of that site. With users {5, 8} and siteId 2, only logs of those users
            // that point at site-2 articles are removed.
            if (siteId > 0)
            {
                // The content ids come from the user-filtered logs, so only articles those users
                // actually signed in to are checked against the site.
                var contentIds = this.signinLogLogic.GetAll().Where(expression).Select(v => v.ContentId).ToList();
                var deleteContentIds = this.articleLogic.GetAll().Where(pi => contentIds.Contains(pi.ContentId) && pi.Node.SiteId == siteId)
                    .Select(v => v.ContentId).ToList();
                if (deleteContentIds.Any())
                {
                    // ContentId on the log is nullable; .Value is read inside the expression that
                    // the logic layer evaluates.
                    expression = expression.And(pi => deleteContentIds.Contains(pi.ContentId.Value));
                }
                else
                {
                    // If none of the users' logs point at an article in the site, the method
                    // deletes nothing instead of falling back to the user-only condition.
                    return;
                }
            }

            // With siteId 0 or less, this deletes every sign-in log of the listed users, across
            // all sites.
            this.signinLogLogic.BatchDelete(expression);
        }

        /// <summary>
        /// The three cache refresh methods below rebuild per-site caches for IP limits, node
        /// permissions and exclusive articles by handing the site id to the matching logic object.
        /// </summary>
        public void UpdateAllSiteIPLimitCache(int siteId)
        {
            this.nodeLogicHelper.UpdateAllSiteIPLimitCache(siteId);
        }

        public void UpdateAllSitePermissionCache(int siteId)
        {
            this.nodeLogic.SetNodePermissionCaches(siteId);
        }

        public void UpdateAllSiteExclusiveArticleCache(int siteId)
        {
            this.articleLogic.SetExclusiveArticleCachesForSiteId(siteId);
        }

        /// <summary>
        /// Returns the article set as a non-generic IQueryable, so callers that do not reference
        /// the Article type can still compose queries over it.
        /// </summary>
        public IQueryable ArticleAsQueryable() => this.articleLogic.GetAll();


        /// <summary>
        /// 获取节点
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <returns></returns>
        public object GetNode(int nodeId) => this.nodeLogic.GetEntity(nodeId);

        /// <summary>
        /// 处理内容,过滤敏感信息
        /// </summary>
        public string DealContent(int nodeId, string key, string content, bool isCloseSensitiveInformationFiltering)
        {
            //如果过滤敏感信息
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                // The node is loaded only when global filtering is on, because its own opt-out
                // flag is checked only then.
                var node = nodeLogic.GetEntity(x => x.NodeId == nodeId);
                // Each branch applies the same rule. Masking happens when the key starts with one
                // of the six index-provider prefixes, the caller has not turned filtering off, and
                // the node has not turned it off either. Any other key returns the content
                // unchanged.
                if (key.StartsWith("ArticleIndexContentProvider"))
                {
                    if (!isCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        content = content.MaskingSensitiveInformation();
                    }
                }
                else if (key.StartsWith("PublicInformationIndexContentProvider"))
                {
                    if (!isCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        content = content.MaskingSensitiveInformation();
                    }
                }
                else if (key.StartsWith("PhotoIndexContentProvider"))
                {
                    if (!isCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        content = content.MaskingSensitiveInformation();
                    }
                }
                else if (key.StartsWith("VideoIndexContentProvider"))
                {
                    if (!isCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        content = content.MaskingSensitiveInformation();
                    }
                }
                else if (key.StartsWith("ContentIndexContentProvider"))
                {
                    if (!isCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        content = content.MaskingSensitiveInformation();
                    }
                }
                else if (key.StartsWith("ArchiveIndexContentProvider"))
                {
                    if (!isCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        content = content.MaskingSensitiveInformation();
                    }
                }
            }

            return content;
        }


        /// <param name="siteId">The site id.</param>
        public int[] GetStudyNodeList(int siteId)
        {
            // The Exists check comes first so that a site with no study nodes returns a fresh
            // empty array without running the projection query.
            if (this.nodeLogic.Exists(n => n.SiteId == siteId && n.IsStudyNode))
            {
                return this.nodeLogic.GetMany(n => n.SiteId == siteId && n.IsStudyNode).Select(n => n.NodeId).ToArray();
            }
            return new int[] { };
        }

        /// <param name="siteId">The site id.</param>
        public int[] GetNodeIdList(int siteId)
        {
            // Lists the ids of every node in the site, whatever its type or flags.
            return this.nodeLogic.GetMany(o => o.SiteId == siteId).Select(o => o.NodeId).ToArray();
        }



        /// <summary>
        /// 获取作者中心显示数据
        /// </summary>
        /// <returns></returns>
        public (int BrowseNum, int CommentNum, int LikesNum, int FavoritesNum,decimal RemunerationNum) AuthorCenterStatistics(int userId)
        {
            // Statistics only count content under nodes of the current request's site, not under
            // other sites.
            int siteId = SiteContext.Current.SiteId;
            var nodeLogic = this.nodeLogic;
            var articleLogic = this.articleLogic;
            var photoLogic = this.photoLogic;
            var videoLogic = this.videoLogic;
            var publicInformationLogic = this.publicInformationLogic;
            var archiveLogic = this.archiveLogic;
            var userBrowseRecordService = this.userBrowseRecordService;
            var userFavoritesRecordService = this.userFavoritesRecordService;
            var userLikesRecordService = this.userLikesRecordService;
            var browseNum = 0;
            var commentNum = 0;
            var favoritesNum = 0;
            var likesNum = 0;
            decimal remunerationNum=0;
            var contentMols = this.contentMoldLogic;

            // Node ids of the current site; each model predicate below requires a NodeId that has
            // a value, belongs to this user and is in this list.
            var nodeIds = nodeLogic.GetMany(o => o.SiteId == siteId).Select(o => o.NodeId).ToArray();

            Expression<Func<Article, bool>> expression_Article = PredicateBuilder.And(PredicateBuilder.True<Article>(), o => o.NodeId.HasValue && o.UserId == userId && nodeIds.Contains(o.NodeId.Value));
            Expression<Func<Photo, bool>> expression_Photo = PredicateBuilder.And(PredicateBuilder.True<Photo>(), o => o.NodeId.HasValue && o.UserId == userId && nodeIds.Contains(o.NodeId.Value));
            Expression<Func<Video, bool>> expression_Video = PredicateBuilder.And(PredicateBuilder.True<Video>(), o => o.NodeId.HasValue && o.UserId == userId && nodeIds.Contains(o.NodeId.Value));
            Expression<Func<PublicInformation, bool>> expression_PublicInformation = PredicateBuilder.And(PredicateBuilder.True<PublicInformation>(), o => o.NodeId.HasValue && o.UserId == userId && nodeIds.Contains(o.NodeId.Value));
            Expression<Func<Archive, bool>> expression_Archive = PredicateBuilder.And(PredicateBuilder.True<Archive>(), o => o.NodeId.HasValue && o.UserId == userId && nodeIds.Contains(o.NodeId.Value));
            // Each of the five model blocks is skipped when the user has no matching content, so
            // no empty id array is sent to the record services. Otherwise, browse, favorite and
            // like totals come from the record services keyed by model type and content ids, while
            // comments and remuneration are summed from the content rows.
            if (articleLogic.Exists(expression_Article))
            {
                var allConId = articleLogic.GetMany(expression_Article).Select(a => a.ContentId).ToArray();
                browseNum += userBrowseRecordService.GetUserBrowseRecordCount(MoldType.Article, allConId.ToArray());
                favoritesNum += userFavoritesRecordService.GetUserFavoritesRecordCount(MoldType.Article, allConId.ToArray());
                likesNum += userLikesRecordService.GetUserLikesRecordCount(MoldType.Article, allConId.ToArray());
                // The matching rows are queried again for each sum, so comment and remuneration
                // totals reflect the same predicate as the id list.
                commentNum += articleLogic.GetMany(expression_Article).Sum(x => x.CommentCount);
                remunerationNum += articleLogic.GetMany(expression_Article).Sum(a => a.Remuneration);
            }

            if (photoLogic.Exists(expression_Photo))
            {
                var allConId = photoLogic.GetMany(expression_Photo).Select(a => a.ContentId).ToArray();
                browseNum += userBrowseRecordService.GetUserBrowseRecordCount(MoldType.Photo, allConId.ToArray());
                favoritesNum += userFavoritesRecordService.GetUserFavoritesRecordCount(MoldType.Photo, allConId.ToArray());
                likesNum += userLikesRecordService.GetUserLikesRecordCount(MoldType.Photo, allConId.ToArray());
                commentNum += photoLogic.GetMany(expression_Photo).Sum(x => x.CommentCount);
                remunerationNum += photoLogic.GetMany(expression_Photo).Sum(a => a.Remuneration);
            }

            if (videoLogic.Exists(expression_Video))
            {
                var allConId = videoLogic.GetMany(expression_Video).Select(a => a.ContentId).ToArray();
                browseNum += userBrowseRecordService.GetUserBrowseRecordCount(MoldType.Video, allConId.ToArray());
                favoritesNum += userFavoritesRecordService.GetUserFavoritesRecordCount(MoldType.Video, allConId.ToArray());
                likesNum += userLikesRecordService.GetUserLikesRecordCount(MoldType.Video, allConId.ToArray());
                commentNum += videoLogic.GetMany(expression_Video).Sum(x => x.CommentCount);
                remunerationNum += videoLogic.GetMany(expression_Video).Sum(a => a.Remuneration);
            }

            if (publicInformationLogic.Exists(expression_PublicInformation))
            {
                var allConId = publicInformationLogic.GetMany(expression_PublicInformation).Select(a => a.ContentId).ToArray();
                browseNum += userBrowseRecordService.GetUserBrowseRecordCount(MoldType.PublicInformation, allConId.ToArray());
                favoritesNum += userFavoritesRecordService.GetUserFavoritesRecordCount(MoldType.PublicInformation, allConId.ToArray());
                likesNum += userLikesRecordService.GetUserLikesRecordCount(MoldType.PublicInformation, allConId.ToArray());
                commentNum += publicInformationLogic.GetMany(expression_PublicInformation).Sum(x => x.CommentCount);
                remunerationNum += publicInformationLogic.GetMany(expression_PublicInformation).Sum(a => a.Remuneration);

            }

            if (archiveLogic.Exists(expression_Archive))
            {
                var allConId = archiveLogic.GetMany(expression_Archive).Select(a => a.ContentId).ToArray();
                browseNum += userBrowseRecordService.GetUserBrowseRecordCount(MoldType.Archive, allConId.ToArray());
                favoritesNum += userFavoritesRecordService.GetUserFavoritesRecordCount(MoldType.Archive, allConId.ToArray());
                likesNum += userLikesRecordService.GetUserLikesRecordCount(MoldType.Archive, allConId.ToArray());
                commentNum += archiveLogic.GetMany(expression_Archive).Sum(x => x.CommentCount);
                remunerationNum += archiveLogic.GetMany(expression_Archive).Sum(a => a.Remuneration);
            }

            // The values follow the tuple's declared order: browse, comment, likes, favorites,
            // then remuneration. For example, two articles with 3 and 4 comments and one photo
            // with 1 comment give a comment total of 8.
            return (browseNum, commentNum, likesNum, favoritesNum, remunerationNum);

        }
    }
}
