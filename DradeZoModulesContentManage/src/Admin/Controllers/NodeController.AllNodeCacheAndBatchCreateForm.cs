/*
 * Provides the admin actions that clear node caches and the form for creating many nodes at once.
 * DeleteAllNodeCache reads the site and administrator details from the current request, then hands
 * the clearing work to asyncHelper, resolving each service from the provider that the callback
 * receives. DeleteNodeCacheAndBackToManage clears one node directly and records a static HTML
 * entry for it. BatchCreate only fills the dropdown data and JSON data that the batch form needs.
 */
using System.Linq;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        /// <summary>
        /// 清理所有节点缓存
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("StaticHtmlManage", "*", "*")]
        public ActionResult DeleteAllNodeCache()
        {
            // These values are read here, outside the callback, and captured by the lambda below.
            var siteId = SiteContext.Current.SiteId;
            var creator = SiteContext.Current.Admin.AdministratorName;
            // True for a super admin, or when the site authorization returns the site
            // administrator role. The value is passed on to AddNodeTask.
            var isSuperAdmin = SiteContext.Current.Admin.IsSuperAdmin ||
                               SiteManager.SiteAuthorize() == SiteUserIdentity.网站管理员;
            var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            asyncHelper.RunAsync<NodeLogic>((logic, provider) =>
            {
                var cacheProvider = provider.GetService<IDataBaseOutputCacheProvider>();
                var urlProvider = provider.GetService<IUrlCacheKeyProvider>();
                var rabbitMqHelper = provider.GetService<RabbitMQHelper>();

                var staticHtmlProvider = provider.GetService<IStaticHtmlProvider>();

                // Node-level database output cache is expired before the URL file cache and the
                // queue message are handled.
                cacheProvider.CacheExpirationByPageLevelAndSiteId(PageLevel.Node, siteId);

                // Only nodes of this site that have a NodeRouteUrl supply keys. For example, three
                // nodes where one has a null route give two keys.
                var urlCacheKeys = logic.Repository.GetMany(c => c.SiteId == siteId && c.NodeRouteUrl != null)
                                        .Select(c => c.NodeRouteUrl).ToList();
                urlProvider.ClearFileCache(urlCacheKeys, siteId);
                // The queue is the node view cache's; the body "All_{siteId}" clears every routed
                // node of the site.
                rabbitMqHelper.Send("NodeViewCache", $"All_{siteId}");
                staticHtmlProvider.AddNodeTask(siteId, creator, isSuperAdmin, administratorId);
            });

            // The success message is returned whatever the background work does.
            return this.SuccessMessage("清理全部节点缓存文件成功！", "", false);
        }

        /// <summary>
        /// 清除当前节点缓存，并返回至管理主页。
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteNodeCacheAndBackToManage(int id)
        {
            nodeLogicHelper.DeleteNodeCache(id);
            // The site passed here comes from the node's own record, found by the same id.
            Logic.DeleteNodeCacheAlsoAddAgain(
                Logic.GetEntity(x => x.NodeId == id).SiteId);
            staticHtmlNodeHelper.Add(SiteContext.Current.SiteId, id, SiteContext.Current.Admin.AdministratorName,
                "清理节点缓存文件");
            // Redirects back to Manage and keeps the current SuperordinateId.
            return this.SuccessMessage("清理节点缓存文件成功", Url.AdminAction("Manage", new { superordinateId = SuperordinateId }));
        }

        /// <summary>
        /// 批量创建节点
        /// </summary>
        [AdminAuthorize("Edit")]
        [HttpGet]
        public ActionResult BatchCreate()
        {
            ViewBag.PageTitle = "批量添加节点";
            // The parent choices are the node tree of the current site only.
            InjectDataSource(a => a.ParentId, Logic.GetTreeListItemsBySiteId(SiteContext.Current.SiteId));
            var moldSelectListItems = contentMoldLogic.GetSelectListItems();
            InjectDataSource(t => t.MoldId, moldSelectListItems);
            // Serializes the ids of public-information molds as a JSON array, such as [3,7], for
            // the view to use.
            ViewBag.PublicInformationMoldIds = JsonConvert.SerializeObject(contentMoldLogic.GetMany(m => m.MoldType == MoldType.PublicInformation)
                .Select(m => m.MoldId));
            return View(new BatchCreateNodeViewModel());
        }
    }
}
