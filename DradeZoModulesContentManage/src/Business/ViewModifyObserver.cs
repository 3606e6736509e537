/*
 * Reacts to a batch of changed view paths by invalidating the cached output that depends on them.
 * Each path becomes a database-form path plus an optional site id. Layout views clear whole sites,
 * or every site when the site id is null. Other views clear only the nodes, contents and molds
 * whose view settings name that path, skipping sites whose whole cache is already being cleared.
 * Clearing expires the database output cache only when timing tasks are enabled, and clears file
 * caches through the URL cache key provider in every case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Observer;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 视图修改观察者类
    /// </summary>
    public class ViewModifyObserver : IObserver, IInjectedService
    {
        private readonly IUrlCacheKeyProvider urlCacheKeyProvider;
        private readonly IDataBaseOutputCacheProvider dataBaseOutputCacheProvider;
        private readonly TimingTasksHelper timingTasksHelper;
        private readonly IServiceScopeFactory serviceScopeFactory;

        public ViewModifyObserver(IUrlCacheKeyProvider urlCacheKeyProvider, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, TimingTasksHelper timingTasksHelper, IServiceScopeFactory serviceScopeFactory)
        {
            this.urlCacheKeyProvider = urlCacheKeyProvider;
            this.dataBaseOutputCacheProvider = dataBaseOutputCacheProvider;
            this.timingTasksHelper = timingTasksHelper;
            this.serviceScopeFactory = serviceScopeFactory;
        }

        /// <summary>
        /// 观察者执行方法
        /// </summary>
        /// <param name="messages">消息</param>
        /// <param name="rootPath">父路径</param>
        public void Execute(IList<string> messages, string rootPath)
        {
            // rootPath is not used; only the message list, read as view paths, drives the
            // clearing.
            ClearCacheByViewPath(messages);
        }
        /// <summary>
        /// 根据视图清除相应缓存
        /// </summary>
        private void ClearCacheByViewPath(IList<string> viewPaths)
        {
            var views = viewPaths.ToList();
            // An empty batch returns here, so no site lookups or database queries run.
            if (!views.Any())
            {
                return;
            }
            List<int?> layoutSiteIds = new List<int?>();
            //布局视图模版,清除整站缓存
            var layoutViews = views.Where(PartialViewRelationHelper.IsLayout).ToList();
            if (layoutViews.Any())
            {
                var layouts = layoutViews.Select(GetViewPathDbFormat).ToList();
                // Distinct leaves one entry per site. A null entry stands for a common view or for
                // a site identifier that matched no site.
                layoutSiteIds = layouts.Select(x => x.Item2).Distinct().ToList();
                //清理全部缓存
                if (layoutSiteIds.Any(x => x == null))
                {
                    // A null site id widens the layout clear to every site, which already covers
                    // the remaining views, hence the early return.
                    DeleteCacheBySite();
                    return;
                }
                layoutSiteIds.ForEach(DeleteCacheBySite);
            }
            //其他页面部分清除
            var nodeViews = views.Where(x => PartialViewRelationHelper.IsLayout(x) == false).ToList();
            if (nodeViews.Any())
            {
                // Views of a site whose layout was just cleared are dropped, since that site's
                // whole cache is already being cleared. No null reaches this point in
                // layoutSiteIds, because a null would have returned above, so common views with a
                // null site id are kept.
                var viewFromats = nodeViews.Select(GetViewPathDbFormat).Where(x => !layoutSiteIds.Contains(x.Item2)).ToList();
                // The cleared site ids are also passed on, so the node and content queries exclude
                // rows of those sites even for common views that carry no site id.
                DeleteCacheByViewFromats(viewFromats, layoutSiteIds.Where(x => x.HasValue).Select(x => x.Value).Distinct().ToList());
            }

            void DeleteCacheByViewFromats(IList<Tuple<string, int?>> viewFormats, IList<int> ignoreSiteIds)
            {
                // These three run one after another on the calling thread, unlike site clearing,
                // which is queued on the thread pool.
                DeleteCacheByNode(viewFormats, ignoreSiteIds);
                DeleteCacheByContent(viewFormats, ignoreSiteIds);
                DeleteCacheByMold(viewFormats, ignoreSiteIds);
            }
        }
        /// <summary>
        /// 获取视图路径使用格式
        /// </summary>
        private Tuple<string, int?> GetViewPathDbFormat(string viewPath)
        {
            int? siteId = null;
            var viewPathDbFormat = viewPath;
            //判断是否是公共视图
            if (PartialViewRelationHelper.IsCommon(viewPath) == false)
            {
                viewPathDbFormat = ViewPathHelper.RestoreIdentifier(viewPath);
                // The first path segment, lower-cased, is taken as the site identifier. If no site
                // matches, siteId stays null, the same as for a common view.
                var siteIdentifier = viewPath.Split('/').FirstOrDefault()?.ToLower();
                var siteLogic = serviceScopeFactory.CreateScope().ServiceProvider.GetService<SiteLogic>();
                siteId = siteLogic.GetEntity(x => x.Identifier == siteIdentifier)?.SiteId;
            }
            return new Tuple<string, int?>(viewPathDbFormat, siteId);
        }
        /// <summary>
        /// 站点缓存清除
        /// </summary>
        private void DeleteCacheBySite(int? siteId = null)
        {
            // The work is handed to Task.Run and not awaited, so Execute can return before the
            // site folders are renamed or the database cache is expired.
            Task.Run(() =>
            {
                var isTimingTasksEnable = timingTasksHelper.IsTimingTasksEnable();
                if (siteId != null)
                {
                    //清除文档型缓存
                    if (isTimingTasksEnable)
                    {
                        dataBaseOutputCacheProvider.CacheExpirationBySiteId(siteId.Value);
                    }
                    //清除物理缓存
                    urlCacheKeyProvider.RenameSiteFolder(siteId.Value);
                }
                else
                {
                    //清除文档型缓存
                    if (isTimingTasksEnable)
                    {
                        dataBaseOutputCacheProvider.AllCacheExpiration();
                    }
                    //清除全站物理缓存
                    urlCacheKeyProvider.RenameAllSiteFolder();
                }
            });
        }
        /// <summary>
        /// 节点缓存清除
        /// </summary>
        private void DeleteCacheByNode(IList<Tuple<string, int?>> views, IList<int> ignoreSiteIds)
        {
            var nodeIds = new List<int>();
            foreach (var view in views)
            {
                var viewPath = view.Item1;
                var siteId = view.Item2;
                //构建查询条件
                Expression<Func<Node, bool>> @where = node => !ignoreSiteIds.Contains(node.SiteId);
                @where = @where.And(node => node.ListViewPath == viewPath || node.ListHomeViewPath == viewPath || node.ContentViewPath == viewPath || node.SingleViewPath == viewPath);
                if (siteId.HasValue)
                {
                    // Without a site id, as for a common view, the match spans every site that is
                    // not excluded.
                    @where = @where.And(node => node.SiteId == siteId.Value);
                }
                var nodeLogic = serviceScopeFactory.CreateScope().ServiceProvider.GetService<NodeLogic>();
                nodeIds.AddRange(nodeLogic.GetMany(@where).Select(x => x.NodeId));
            }
            var isTimingTasksEnable = timingTasksHelper.IsTimingTasksEnable();
            var nodeLogicHelper = serviceScopeFactory.CreateScope().ServiceProvider.GetService<NodeLogicHelper>();
            // Duplicate ids from several views mapping to the same node are removed first. A 100
            // ms pause follows each node, so 20 nodes add about two seconds.
            nodeIds.Distinct().ToList().ForEach(id =>
            {
                nodeLogicHelper.DeleteNodeCacheHandle(id, isTimingTasksEnable);
                System.Threading.Thread.Sleep(100);
            });
        }
        /// <summary>
        /// 内容缓存清除
        /// </summary>
        private void DeleteCacheByContent(IList<Tuple<string, int?>> views, IList<int> ignoreSiteIds)
        {
            var urlTuples = new List<Tuple<string, int, int?, int?>>();
            foreach (var view in views)
            {
                var viewPath = view.Item1;
                var siteId = view.Item2;
                //构建查询条件
                Expression<Func<IContent, bool>> whereExpression = content => content.ContentViewPath == viewPath;
                if (siteId.HasValue)
                {
                    whereExpression = whereExpression.And(content => content.BelongSiteId == siteId.Value);
                }
                if (ignoreSiteIds.Any())
                {
                    // Contents with no site id stay included, since ignoreSiteIds only holds real
                    // site ids.
                    whereExpression = whereExpression.And(content => content.BelongSiteId == null || !ignoreSiteIds.Contains(content.BelongSiteId.Value));
                }
                var contentDbs = GetContentDbs();
                // Each view path is queried against all six content tables from GetContentDbs, and
                // the rows are flattened into one list.
                urlTuples.AddRange(contentDbs.SelectMany(contentDb => GetContentUrl(contentDb, whereExpression), (contentDb, contentUrl) => contentUrl));
            }
            // Distinct on tuples compares all four items, so the same content reached from two
            // view paths is cleared once.
            DeleteContentCacheByUrl(urlTuples.Distinct().ToList());
        }
        /// <summary>
        /// 模型缓存清除
        /// </summary>
        private void DeleteCacheByMold(IList<Tuple<string, int?>> views, IList<int> ignoreSiteIds)
        {
            var urlTuples = new List<Tuple<string, int, int?, int?>>();
            var moldLogic = serviceScopeFactory.CreateScope().ServiceProvider.GetService<ContentMoldLogic>();
            foreach (var view in views)
            {
                var viewPath = view.Item1;
                var siteId = view.Item2;
                // These are molds whose default content view is this path. A content uses that
                // default only when neither the content nor its node sets its own view path, which
                // the filter below checks.
                var moldIds = moldLogic.GetMany(x => x.DefaultContentViewPath == viewPath).Select(x => x.MoldId).ToList();
                if (moldIds.Any())
                {
                    //构建查询条件
                    Expression<Func<IContent, bool>> whereExpression =
                        content => string.IsNullOrEmpty(content.ContentViewPath) && content.NodeId != null &&
                                   string.IsNullOrEmpty(content.Node.ContentViewPath) &&
                                   content.Node.MoldId.HasValue && moldIds.Contains(content.Node.MoldId.Value);
                    if (siteId.HasValue)
                    {
                        whereExpression = whereExpression.And(content => content.BelongSiteId == siteId.Value);
                    }
                    if (ignoreSiteIds.Any())
                    {
                        whereExpression = whereExpression.And(content => content.BelongSiteId == null || !ignoreSiteIds.Contains(content.BelongSiteId.Value));
                    }
                    var contentDbs = GetContentDbs();
                    urlTuples.AddRange(contentDbs.SelectMany(contentDb => GetContentUrl(contentDb, whereExpression), (contentDb, contentUrl) => contentUrl));
                }
            }
            DeleteContentCacheByUrl(urlTuples);
        }
        /// <summary>
        /// 离散多态实体Map模型集合
        /// </summary>
        private IQueryable<IContent>[] GetContentDbs()
        {
            var nodeLogic = serviceScopeFactory.CreateScope().ServiceProvider.GetService<NodeLogic>();
            var contentManageDbContext = nodeLogic.Repository.DbContext;
            // Six tables are all queried through IContent, so one filter expression built against
            // that interface applies to each of them.
            return new IQueryable<IContent>[] { contentManageDbContext.Articles, contentManageDbContext.Photos, contentManageDbContext.Contents, contentManageDbContext.Videos, contentManageDbContext.PublicInformations, contentManageDbContext.Archives };
        }
        /// <summary>
        /// 获取内容路由地址相关数据
        /// </summary>
        private IList<Tuple<string, int, int?, int?>> GetContentUrl(IQueryable<IContent> contentDb, Expression<Func<IContent, bool>> @where)
        {
            // Projecting to four columns before AsEnumerable limits what the database returns. The
            // tuples are then built in memory as (route url, content id, site id, node id).
            return contentDb.Where(@where).Select(x => new { x.ContentId, x.ContentRouteUrl, x.BelongSiteId, x.NodeId }).AsEnumerable().Select(x => new Tuple<string, int, int?, int?>(x.ContentRouteUrl, x.ContentId, x.BelongSiteId, x.NodeId)).ToList();
        }
        /// <summary>
        /// 根据内容地址清除缓存
        /// </summary>
        private void DeleteContentCacheByUrl(List<Tuple<string, int, int?, int?>> urlTuples)
        {
            var counter = 0;
            var isTimingTasksEnable = timingTasksHelper.IsTimingTasksEnable();
            urlTuples.ForEach(url =>
            {
                // Item3 is the site id and Item4 the node id. With a site id the file cache is
                // cleared within that site; otherwise it is cleared by the url alone.
                if (url.Item3.HasValue)
                {
                    // Database expiry needs both a node id and enabled timing tasks. The file
                    // cache below is cleared either way.
                    if (url.Item4.HasValue & isTimingTasksEnable)
                    {
                        dataBaseOutputCacheProvider.CacheExpirationBySiteIdAndNodeIdAndContentId(url.Item3.Value, url.Item4.Value, url.Item2);
                    }
                    urlCacheKeyProvider.ClearFileCache(url.Item1, url.Item3.Value);
                }
                else
                {
                    if (url.Item4.HasValue & isTimingTasksEnable)
                    {
                        dataBaseOutputCacheProvider.CacheExpirationByNodeIdAndContentId(url.Item4.Value, url.Item2);
                    }
                    urlCacheKeyProvider.ClearFileCache(url.Item1);
                }
                // counter runs from 1 to 100 without sleeping. The 101st item triggers a 100 ms
                // sleep and resets the count, so 250 items sleep twice, after items 101 and 202.
                if (++counter <= 100)
                {
                    return;
                }
                System.Threading.Thread.Sleep(100);
                counter = 0;
            });
        }
    }
}
