/*
 * Serves the information-center admin pages. Navigation gives the view a cached site tree as JSON
 * along with fixed marker values. SetListRules turns the grid's site and node search groups into a
 * LINQ filter. OnManageExecuting fills ViewBag with site info, status options, permission flags
 * and push sources before the base step runs. SetListRules changes the incoming search parameters
 * by removing each group it has translated, so only untranslated groups stay in
 * searchParameters.Where.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 信息中心类继承的基类
    /// </summary>
    /// <typeparam name="TModel">数据库表结构</typeparam>
    /// <typeparam name="TViewModel">数据库表结构对应原始id的类</typeparam>
    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic> : AdminController<TModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IInformationCenter, new()
        where TLogic : BaseContentLogic<TModel>
    {
        #region 导航条菜单

        /// <summary>
        /// 导航条菜单
        /// </summary>
        [HttpGet]
        public ActionResult Navigation()
        {
            // BulidExtendSiteTree runs only when the cache has no entry under this key; otherwise
            // the cached list is reused.
            var siteList =
                PowerCache.Get("Power::SiteListWithExternalSite",
                    delegate() { return BulidExtendSiteTree(); });

            ViewBag.AgreedValue = 10000;
            ViewBag.ModelName = typeof(TModel).Name;
            ViewBag.ExternalRootId = -9998;//站外


            ViewBag.SiteList = JsonConvert.SerializeObject(siteList);

            return View();
        }

        #endregion

        #region 重写

        /// <summary>
        /// 设置列表查询条件
        /// </summary>
        protected override Expression<Func<TModel, bool>> SetListRules(PageSearchParameters searchParameters)
        {
            // The base filter keeps rows with a positive NodeId, status ApproveWait, Approve, 0 or
            // 1, and a non-null BelongSiteId. Search conditions are then ANDed onto it.
            Expression<Func<TModel, bool>> where =
                o =>
                    //排除子站根节点
                    o.NodeId > 0 &&
                    //只显示指定状态的信息
                    (o.Status == Status.ApproveWait || o.Status == Status.Approve ||
                     o.Status == 0 || (int)o.Status == 1) &&
                    //排除外站数据
                    o.BelongSiteId != null;

            if (searchParameters.Where != null)

            {
                // The list sits in an object captured by the expression, not copied. So site ids
                // added by later groups also count in clauses added earlier.
                var siteCon = new { siteIds = new List<int>() };
                var groups = searchParameters.Where.Groups;
                for (var i = 0; i < groups.Count; i++)
                {
                    var group = groups[i];
                    var siteField = group.Rules.FindAll(c => c.Field.Equals("SiteId", StringComparison.CurrentCultureIgnoreCase));
                    var nodeField = group.Rules.FindAll(c => c.Field.Equals("NodeId", StringComparison.CurrentCultureIgnoreCase));
                    // Convert.ToInt32 throws on non-numeric Data.
                    var sids = siteField.Select(c => Convert.ToInt32(c.Data));
                    siteCon.siteIds.AddRange(sids);

                    if (siteField.Any())
                    {
                        searchParameters.Where.Groups.Remove(group);
                        where = where.And(o => siteCon.siteIds.Contains(o.Node.SiteId));
                    }

                    if (nodeField.Any())
                    {
                        // Only the first NodeId rule in the group is used. An id of 0 or less
                        // removes the group without adding any node filter.
                        var nodeId = Convert.ToInt32(nodeField.First().Data);
                        searchParameters.Where.Groups.Remove(group);

                        if (nodeId > 0)
                        {
                            // Items must belong to one of the nodes that GetChildNodeList returns
                            // for nodeId.
                            var nodeCon = new { childNodes = nodeLogic.GetChildNodeList(nodeId).Select(n => n.NodeId).ToList() };
                            where = where.And(o => nodeCon.childNodes.Contains(o.NodeId.Value));
                        }
                    }

                    if (siteField.Any() || nodeField.Any())
                    {
                        // Removing the group shifts the next one into index i, so i steps back to
                        // examine it. For groups [A(site), B], removing A at i=0 moves B to index
                        // 0, and i-- followed by i++ revisits 0.
                        i--;
                    }
                }
            }

            return where;
        }
        protected override void OnManageExecuting()
        {
            ViewBag.SiteInfo = BuildSiteList();
            // The view gets the lowercased text form of the setting.
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();

            // Status options: 99 is labelled approved, 1 under review, 0 pending review.
            InjectDataSource(o => o.Status,
                new List<SelectListItem>()
                    {
                        new SelectListItem { Text = "审核通过", Value = "99" },
                        new SelectListItem { Text = "审核中", Value = "1" },
                        new SelectListItem { Text = "待审核", Value = "0" }
                    });

            // A model type named Article gives the name "InformationCenterArticle". All three
            // flags are checked under "Information".
            var moduleName = "InformationCenter" + typeof(TModel).Name;
            ViewBag.HasManageContentPermission = purviewHelper.PlatformAuthorize("Information", moduleName, "ManageContent");
            ViewBag.HasUsePermission = purviewHelper.PlatformAuthorize("Information", moduleName, "Use");
            ViewBag.HasManagePermission = purviewHelper.PlatformAuthorize("Information", moduleName, "Manage");

            InjectDataSource(o => o.PushSource, dataExchangeInterfaceLogic.GetPushSitesSelectListItems());


            // The base step runs after the ViewBag entries and data sources are set.
            base.OnManageExecuting();
        }
        #endregion
    }
}
