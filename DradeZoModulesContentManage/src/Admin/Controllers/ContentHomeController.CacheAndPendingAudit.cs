/*
 * These admin actions clear a site's cached content pages and supply node-tree data for audit
 * work. DeleteAllContentCache reads the site and admin identity during the request, then passes
 * the work to asyncHelper.RunAsync. In the callback it resolves its logic and provider instances
 * from the supplied provider, expires node-level output cache, clears file caches and publishes a
 * message for each content type, and queues static HTML regeneration. GetAnyPendingAuditUrl and
 * GetAnyPendingAuditCommenturl return flagged node ids as TreeParentNodeId objects. GetFirstDepth
 * either delegates searches to GetPermissionMenuNodes or builds an expression filter for a site's
 * root or child nodes, and can add the path down to one chosen node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class ContentHomeController : AdminBaseController
    {
        #region 删除所有文章缓存

        /// <summary>
        /// 删除所有文章缓存
        /// </summary>
        /// <param name="serviceScopeFactory"></param>
        /// <returns></returns>
        [HttpPost]
        [AdminAuthorize("StaticHtmlManage", "*", "*")]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteAllContentCache([FromServices] IServiceScopeFactory serviceScopeFactory)
        {
            // The site id and admin details are copied into locals here, so the background
            // callback closes over values fixed at request time.
            int siteId = SiteContext.Current.SiteId;
            string creator = SiteContext.Current.Admin.AdministratorName;
            // The admin counts as super admin if the admin record says so or if
            // SiteManager.SiteAuthorize() returns 网站管理员 for the current site.
            bool isSuperAdmin = SiteContext.Current.Admin.IsSuperAdmin || SiteManager.SiteAuthorize() == SiteUserIdentity.网站管理员;
            int administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;

            asyncHelper.RunAsync(provider =>
            {
                // Each service is looked up by the runtime type of the matching injected field.
                // The provider needs a registration for that exact concrete type, or the as cast
                // gives null.
                var jobOutputCacheProvider = provider.GetService(dataBaseOutputCacheProvider.GetType()) as IDataBaseOutputCacheProvider;
                var jobArticleLogic = provider.GetService(articleLogic.GetType()) as ArticleLogic;
                var jobPhotoLogic = provider.GetService(photoLogic.GetType()) as PhotoLogic;
                var jobVideoLogic = provider.GetService(videoLogic.GetType()) as VideoLogic;
                var jobContentLogic = provider.GetService(contentLogic.GetType()) as ContentLogic;
                var jobPublicInformationLogic = provider.GetService(publicInformationLogic.GetType()) as PublicInformationLogic;
                var jobArchiveLogic = provider.GetService(archiveLogic.GetType()) as ArchiveLogic;
                var jobUrlCacheKeyProvider = provider.GetService(urlCacheKeyProvider.GetType()) as IUrlCacheKeyProvider;
                var jobRabbitMqHelper = provider.GetService(rabbitMqHelper.GetType()) as RabbitMQHelper;
                var jobStaticHtmlProvider = provider.GetService(staticHtmlProvider.GetType()) as IStaticHtmlProvider;

                // Node-level output cache for the site is expired here, before the per-type
                // clearing, and again after all types are done.
                jobOutputCacheProvider.CacheExpirationByPageLevelAndSiteId(PageLevel.Node, siteId);
                // The six blocks below follow one pattern: load every ContentRouteUrl of that
                // content type for the site, clear the file cache for those URLs, then send to
                // "AllContentViewCache" the type's full name plus "_" and the site id (for site 3,
                // the Article full name followed by "_3").
                var allArticleContentUrlList = jobArticleLogic.Repository.DbSet.Where(c => c.BelongSiteId == siteId).Select(x => x.ContentRouteUrl).ToList();
                // If a content type has no rows for the site, both the file-cache clear and the
                // queue message are skipped for that type.
                if (allArticleContentUrlList.Any()) //如果根据组合的内容地址集合中不为空执行更新操作
                {
                    jobUrlCacheKeyProvider.ClearFileCache(allArticleContentUrlList, siteId);
                    jobRabbitMqHelper.Send("AllContentViewCache", typeof(Article).ToString() + "_" + siteId);
                }

                var allPhotoContentUrlList = jobPhotoLogic.Repository.DbSet.Where(c => c.BelongSiteId == siteId).Select(x => x.ContentRouteUrl).ToList();
                if (allPhotoContentUrlList.Any()) //如果根据组合的内容地址集合中不为空执行更新操作
                {
                    jobUrlCacheKeyProvider.ClearFileCache(allPhotoContentUrlList, siteId);
                    jobRabbitMqHelper.Send("AllContentViewCache", typeof(Photo).ToString() + "_" + siteId);
                }

                var allVideoContentUrlList = jobVideoLogic.Repository.DbSet.Where(c => c.BelongSiteId == siteId).Select(x => x.ContentRouteUrl).ToList();
                if (allVideoContentUrlList.Any()) //如果根据组合的内容地址集合中不为空执行更新操作
                {
                    jobUrlCacheKeyProvider.ClearFileCache(allVideoContentUrlList, siteId);
                    jobRabbitMqHelper.Send("AllContentViewCache", typeof(Video).ToString() + "_" + siteId);
                }

                var allContentUrlList = jobContentLogic.Repository.DbSet.Where(c => c.BelongSiteId == siteId).Select(x => x.ContentRouteUrl).ToList();
                if (allContentUrlList.Any()) //如果根据组合的内容地址集合中不为空执行更新操作
                {
                    jobUrlCacheKeyProvider.ClearFileCache(allContentUrlList, siteId);
                    jobRabbitMqHelper.Send("AllContentViewCache", typeof(Content).ToString() + "_" + siteId);
                }

                var allPublicInformationContentUrlList = jobPublicInformationLogic.Repository.DbSet.Where(c => c.BelongSiteId == siteId).Select(x => x.ContentRouteUrl).ToList();
                if (allPublicInformationContentUrlList.Any()) //如果根据组合的内容地址集合中不为空执行更新操作
                {
                    jobUrlCacheKeyProvider.ClearFileCache(allPublicInformationContentUrlList, siteId);
                    jobRabbitMqHelper.Send("AllContentViewCache", typeof(PublicInformation).ToString() + "_" + siteId);
                }

                var allArchiveUrlList = jobArchiveLogic.Repository.DbSet.Where(c => c.BelongSiteId == siteId).Select(x => x.ContentRouteUrl).ToList();
                if (allArchiveUrlList.Any()) //如果根据组合的内容地址集合中不为空执行更新操作
                {
                    jobUrlCacheKeyProvider.ClearFileCache(allArchiveUrlList, siteId);
                    jobRabbitMqHelper.Send("AllContentViewCache", typeof(Archive).ToString() + "_" + siteId);
                }

                // This second expiry runs after all file caches have been cleared.
                jobOutputCacheProvider.CacheExpirationByPageLevelAndSiteId(PageLevel.Node, siteId);
                // This queues static HTML generation for the site under the captured admin
                // identity. The same provider is passed on so the task can resolve its own
                // services.
                jobStaticHtmlProvider.AddContentTask(siteId, creator, isSuperAdmin, administratorId, 300, provider);
            });

            // This returns as soon as the job is scheduled, so the success message does not
            // reflect the result of the background work.
            return SuccessMessage("删除全部文章缓存成功！");
        }

        #endregion

        #region 待审核节点
        /// <summary>
        /// 获取存在待审核内容的节点
        /// </summary>
        /// <returns></returns>
        [DisableValidateAntiForgeryToken]
        public JsonResult GetAnyPendingAuditUrl()
        {
            // The list starts empty, so an admin with no Audit or AuditProcess permission gets an
            // empty JSON array.
            List<NodeExistsPendingAudit> nodeExistsPendingAuditList = new List<NodeExistsPendingAudit>();
            // A super admin sees every flagged node of the current site, with no permission
            // filter.
            if (nodeLogic.IsSuperAdmin())
            {
                nodeExistsPendingAuditList = nodeExistsPendingAuditLogic.GetMany(x => x.ExistsPendingAudit == true && x.SiteId == SiteContext.Current.SiteId).ToList();
            }
            else
            {
                var auditNodes = nodeLogic.GetPermissionNodeIds("Audit");
                var auditProcessNodes = nodeLogic.GetPermissionNodeIds("AuditProcess");
                // If there are no Audit nodes, only the AuditProcess ids are used; otherwise the
                // two sets are concatenated. Ids present in both appear twice, which does not
                // change the Contains test.
                var allNodeIds = auditNodes.Length == 0 ? auditProcessNodes : auditNodes.Concat(auditProcessNodes);
                if (allNodeIds.Count() > 0)
                {
                    nodeExistsPendingAuditList = nodeExistsPendingAuditLogic.GetMany(x => x.ExistsPendingAudit == true && allNodeIds.Contains(x.NodeId) && x.SiteId == SiteContext.Current.SiteId).ToList();
                }
            }

            // The response is an array of objects that each hold only TreeParentNodeId.
            return
               Json(
                   nodeExistsPendingAuditList
                       .Select(c => new { TreeParentNodeId = c.NodeId }));

        }

        #endregion

        /// <summary>
        /// 获取是否有待处理评论
        /// </summary>
        /// <returns></returns>
        [DisableValidateAntiForgeryToken]
        public JsonResult GetAnyPendingAuditCommenturl()
        {
            // This returns every node of the current site flagged with pending comments. It does
            // not check the admin's node permissions.
            var nodeExistsPendingAuditCommentList = nodeExistsPendingAuditCommentLogic.GetMany(x => x.ExistsPendingAuditComment == true && x.SiteId == SiteContext.Current.SiteId);

            return
                Json(
                    nodeExistsPendingAuditCommentList
                        .Select(c => new { TreeParentNodeId = c.NodeId }));
        }

        /// <summary>
        /// 取得模型栏目列表
        /// </summary>
        /// <param name="keyValue">查询字段</param>
        /// <param name="moldId">模型ID</param>
        /// <param name="nodeId">父节点Id</param>
        /// <param name="showNodeId">选中节点Id</param>
        /// <param name="moldTypeId">取得节点类型ID</param>
        /// <param name="existsPendingAudit">含有待处理节点</param>
        /// <returns></returns>
        [DisableValidateAntiForgeryToken]
        public JsonResult GetFirstDepth(string keyValue, int moldId, int? nodeId, int? showNodeId, int? moldTypeId, bool? existsPendingAudit)
        {
            // This uses the same super-admin test as DeleteAllContentCache.
            bool isSuperAdmin = SiteContext.Current.Admin.IsSuperAdmin || SiteManager.SiteAuthorize() == SiteUserIdentity.网站管理员;

            //如果是管理员身份进来的并未拥有任何站点节点权限,中止操作
            if (!isSuperAdmin)
            {
                // A non-super admin with no nodes in the current site gets a message object
                // instead of a node array.
                var siteNodeIds = nodeLogic.GetSiteNodeIds(SiteContext.Current.SiteId);
                if (!siteNodeIds.Any())
                {
                    return Json(new { msg = "暂无相关节点权限!" });
                }
            }

            //当按查询方式时
            if (!string.IsNullOrEmpty(keyValue) || moldId > 0)
            {
                // Search mode applies when there is a keyword or a moldId above zero; moldTypeId
                // is passed as null here. moldTypeId is used only when neither search value is
                // given.
                return GetPermissionMenuNodes(keyValue, moldId, nodeId, null, showNodeId);
            }

            else if (moldTypeId != null && moldTypeId.Value > 0)
            {
                return GetPermissionMenuNodes(keyValue, moldId, nodeId, moldTypeId, showNodeId);
            }

            // The siteId query value defaults to "0", and 0 means the current site. int.Parse
            // throws on any non-numeric value.
            var siteId = int.Parse(Request.Get("siteId", "0"));
            int currentSiteId = siteId == 0 ? SiteContext.Current.SiteId : siteId;

            //指定其他站点时,须拥有该站点的节点权限
            if (currentSiteId != SiteContext.Current.SiteId && !SiteContext.Current.Admin.IsSuperAdmin)
            {
                // For a site other than the current one, only the admin's IsSuperAdmin flag skips
                // this check. The 网站管理员 identity does not skip it, and the admin must hold nodes
                // in the requested site.
                var requestedSiteNodeIds = nodeLogic.GetSiteNodeIds(currentSiteId);
                if (!requestedSiteNodeIds.Any())
                {
                    return Json(new { msg = "暂无相关节点权限!" });
                }
            }

            // This base filter limits every result to the chosen site, and later conditions are
            // added to it with And.
            Expression<Func<Node, bool>> lambda = n => n.SiteId == currentSiteId;

            //如果存在父节点时
            if (nodeId != null && nodeId.Value > 0)
            {
                var node = nodeLogic.GetEntity(nodeId.Value);

                // This nested-set test picks direct children. For a parent with Left 2, Right 9
                // and Depth 1, it keeps nodes with Left above 2, Right below 9 and Depth 2.
                lambda = lambda.And(n => n.Left > node.Left && n.Right < node.Right && n.Depth == node.Depth + 1);//获取节点的子节点列表
            }
            else if (string.IsNullOrEmpty(keyValue) && (nodeId == null || nodeId.Value <= 0) && moldId == 0)
            {
                //否则，首次加载时或者已经查询节点列表信息，则获取节点根节点列表
                lambda = lambda.And(n => n.Depth == 0);
            }

            // The default is an empty array, so the child filter in the showNodeId branch below
            // uses the same ids whether or not this filter is on.
            var nodeExistsPendingAuditList = new int[] { };
            if (existsPendingAudit == true)
            {
                // When existsPendingAudit is true, the ids of flagged nodes in the chosen site are
                // added to the filter, so only those nodes pass.
                nodeExistsPendingAuditList = this.nodeExistsPendingAuditLogic.GetMany(x => x.ExistsPendingAudit == true && x.SiteId == currentSiteId).Select(x => x.NodeId).ToArray();
                lambda = lambda.And(n => nodeExistsPendingAuditList.Contains(n.NodeId));
            }

            // A moldId of 0 passes null instead of a one-item mold list.
            var queryNodeList = this.nodeLogic.GetNotParentNodeFilterTreeListItems(keyValue, currentSiteId, moldId == 0 ? null : new List<int> { moldId }, lambda, currentParentNode: false).ToList();

            if (queryNodeList.Count > 0)
            {
                // On top-level loads only, and only when nodes were found, a site-named root is
                // added in front. It has TreeParentNodeId 0, ParentId 0 and MoldID/MoldTypeId -1.
                if (nodeId == null || !(nodeId.Value > 0))
                {
                    var topNode = new List<MenuNodeViewModel>();
                    topNode.Add(new MenuNodeViewModel() { TreeParentNodeId = 0, ParentId = 0, Name = SiteManager.GetSiteName(currentSiteId), IconSkin = "site", NodeStatus = NodeStatus.Open, DisabledClick = false, Enable = false, MoldID = -1, MoldTypeId = -1 });
                    topNode.AddRange(queryNodeList);
                    queryNodeList = topNode;
                }
            }

            if (showNodeId != null && showNodeId.Value > 0)
            {
                //查找栏目节点列表
                var node = nodeLogic.GetEntity(showNodeId.Value);
                var allNode = new List<Node>();
                // These are the ancestors of the shown node, including the node itself, that are
                // not closed, sorted by Left so the root comes first. For a node with Left 5 and
                // Right 6, this means every node whose range contains 5..6.
                var nodes = nodeLogic.GetMany(x => x.NodeStatus != NodeStatus.Close && x.Left <= node.Left && x.Right >= node.Right && x.SiteId == node.SiteId).OrderBy(o => o.Left).ToList();

                foreach (var item in nodes)
                {
                    allNode.Add(item);
                    // These are the direct children of each ancestor. The Depth + 1 test leaves
                    // out the ancestor itself even though the bounds here are inclusive. Children
                    // are not filtered by NodeStatus.
                    var children = this.nodeLogic.GetMany(n => n.Left >= item.Left && n.Right <= item.Right && n.Depth == item.Depth + 1 && n.SiteId == node.SiteId).ToList();//获取节点的下级栏目列表
                    if (existsPendingAudit == true)
                    {
                        // The pending-audit filter applies only to the children; the ancestor
                        // nodes are kept either way.
                        children = children.Where(n => nodeExistsPendingAuditList.Contains(n.NodeId)).ToList();
                    }
                    if (children.Any())
                    {
                        allNode.AddRange(children);
                    }
                }

                // The collected Node entities are turned into menu view models with expansion off.
                var shownNodeTree = this.nodeLogic.BuildFirstDepthTreeNodeNodesList(allNode, isOwnExpand: false).ToList();

                queryNodeList.AddRange(shownNodeTree);

                // Duplicates are removed by TreeParentNodeId, keeping the first occurrence.
                // Entries already in queryNodeList win over those from shownNodeTree.
                queryNodeList = queryNodeList.GroupBy(x => x.TreeParentNodeId).Select(x => x.FirstOrDefault()).ToList();
            }

            foreach (var model in queryNodeList)
            {
                // Every entry gets a preview link built from its TreeParentNodeId, including the
                // added site root with id 0.
                model.IndexUrl = this.Url.AdminAction("Preview", "Node", new { id = model.TreeParentNodeId });
            }

            // The JSON holds only these listed properties of each menu node.
            return Json(queryNodeList.Select(c => new { c.TreeParentNodeId, c.ParentId, c.DisabledClick, c.Name, c.Enable, c.Visible, c.Checked, c.IndexUrl, c.IconSkin, c.MoldName, c.ContentChangeless, c.PurviewType, c.NodeStatus, c.Archived, c.MoldID, c.MoldTypeId, c.IsParent, c.IsParentAndContentChangeless, c.AnyPendingAuditComment, c.ExistsPendingAudit }));
        }
    }
}
