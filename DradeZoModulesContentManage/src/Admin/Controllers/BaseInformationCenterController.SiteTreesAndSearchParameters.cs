/*
 * Builds the data that the admin content screens of this controller need from site, category and
 * data-exchange records. It produces a flat, parent-linked site tree, a JSON map of site ids to
 * names, rewritten list search parameters and a view result that prefers a per-site or per-node
 * template. The tree keeps real site ids for local sites and uses negative or scaled ids for
 * grouping nodes and external sites so they do not collide. The search rewrite changes the
 * caller's parameters object in place and returns nothing.
 */
namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    using Microsoft.AspNetCore.Mvc;
    using DradeZo.Foundation.Mvc;
    using Models;
    using Foundation.Search;
    using Microsoft.AspNetCore.Mvc.ViewEngines;
    using Foundation.Web;
    using System.Collections.Generic;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using DradeZo.Foundation;
    using DradeZo.Foundation.Annotations;
    using DradeZo.Foundation.Compatible;
    using DradeZo.Foundation.Security;
    using DradeZo.Modules.Common.Admin.BusinessLogic;
    using DradeZo.Modules.Common.Models;
    using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
    using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
    using DradeZo.Modules.ContentManage.Business;
    using DradeZo.Modules.ContentManage.Admin.BusinessLogic;

    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic> : AdminController<TModel, TLogic>
        where TLogic : BaseContentLogic<TModel>
        where TModel : class, IContent, new()
        where TViewModel : class, IInformationCenter, new()
    {
        /// <summary>
        /// 构建扩展站点树结构
        /// </summary>
        /// <returns></returns>
        private List<TreeParentNode> BulidExtendSiteTree()
        {
            // Only enabled sites are loaded, ordered by Order; the main site is the one with id 1,
            // and the nodes below read its id and name, so it must be among these results.
            var sites = siteLogic.GetMany(x => x.Enable, "Order");
            var mainsite = sites.FirstOrDefault(x => x.SiteId == 1);

            // A missing or unparsable setting leaves the flag false, which hides the lower site
            // group branch and skips every external interface call further down.
            bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["IsMainSiteGroup"], out var isMainSiteGroup);
            var rootname = System.Configuration.ConfigurationManager.AppSettings["SiteGroupRootName"] ?? "信息管理中心";
            var categoryname = System.Configuration.ConfigurationManager.AppSettings["ExternalSiteGroupCategoryName"] ?? "下级站群";
            var list = new List<TreeParentNode>
            {
                new TreeParentNode
                {
                    // The root is a disabled grouping node with the fixed id -9999; it is the
                    // parent of the main site, every category node and the uncategorized group.
                    ParentId = 0,
                    TreeParentNodeId = -9999,
                    Enable = false,
                    DisabledClick = false,
                    IsLeaf = false,
                    Name = rootname,
                    Visible = true
                },

                new TreeParentNode
                {
                    ParentId = -9999,
                    TreeParentNodeId = mainsite.SiteId,
                    Enable = true,
                    DisabledClick = false,
                    IsLeaf = true,
                    Name = mainsite.SiteName,
                    Visible = true
                }
            };

            // The node with id -9998 is the parent that the data exchange interface nodes attach
            // to at the end of this method.
            if (isMainSiteGroup) {
                list.Add(new TreeParentNode
                {
                    ParentId = -9999,
                    TreeParentNodeId = -9998,
                    Enable = false,
                    DisabledClick = true,
                    IsLeaf = false,
                    Name = categoryname,
                    Visible = true
                });
            }

            var categories = this.globalDepartmentCategoryLogic.GetAll();
            foreach (var category in categories)
            {
                // A category gets a node only if at least one enabled site uses it; its id is the
                // negated category id, so category 4 becomes -4 and cannot clash with a positive
                // site id.
                if (sites.Any(x => x.Enable && x.CategoryId == category.CategoryId))
                {
                    list.Add(new TreeParentNode
                    {
                        ParentId = -9999,
                        TreeParentNodeId = -category.CategoryId,
                        Enable = false,
                        DisabledClick = true,
                        IsLeaf = true,
                        Name = category.CategoryName,
                        Visible = true
                    });
                }
            }
            // The uncategorized group (-9997) is added only when a site other than the main site
            // has no category.
            if (sites.Any(x => x.Enable && x.CategoryId == null && x.SiteId != 1))
            {
                list.Add(new TreeParentNode
                {
                    ParentId = -9999,
                    TreeParentNodeId = -9997,
                    Enable = false,
                    DisabledClick = true,
                    IsLeaf = false,
                    Name = "未分类",
                    Visible = true
                });
            }

            foreach (var item in sites)
            {
                if (item.SiteId != 1)
                {
                    // Example: a site in category 4 gets parent -4; a site with no category goes
                    // under -9997.
                    var parentid = item.CategoryId.HasValue ? -item.CategoryId : -9997;
                    list.Add(new TreeParentNode
                    {
                        ParentId = parentid,
                        TreeParentNodeId = item.SiteId,
                        Enable = true,
                        DisabledClick = false,
                        IsLeaf = true,
                        Name = item.SiteName,
                        Visible = true
                    });
                }
            }

            if (isMainSiteGroup) {
                // External sites are fetched per enabled interface; an interface that returns null
                // or an empty list gets no node at all.
                var datainterfaces = dataExchangeInterfaceLogic.GetMany(n => n.Enable == true);
                foreach (var item in datainterfaces) {
                    // The interface node id is the interface id times 10000, and each external
                    // site id is offset by it. Example: interface 3 gives node 30000, and its
                    // external site 5 becomes 30005.
                    var id = 10000 * item.DataExchangeInterfaceId;
                    var externalSites = this.contentApiHelper.GetExternalSiteList(item.DataExchangeInterfaceId);
                    if (externalSites == null || externalSites.Count <= 0) { continue; }
                    list.Add(new TreeParentNode
                    {
                        ParentId = -9998,
                        TreeParentNodeId = id,
                        Enable = false,
                        DisabledClick = true,
                        IsLeaf = true,
                        Name = item.DataExchangeInterfaceName,
                        Visible = true
                    });
                    foreach (dynamic externalSite in externalSites) {
                        list.Add(new TreeParentNode
                        {
                            ParentId = id,
                            TreeParentNodeId = externalSite.SiteId + id,
                            Enable = true,
                            DisabledClick = false,
                            IsLeaf = true,
                            Name = externalSite.SiteName,
                            Visible = true
                        });
                    }
                }
            }

            return list;
        }
        private void FormatsearchParameters(PageSearchParameters searchParameters)
        {
            // The list can be sorted by PublishedStatus, but the rule uses the Status column in
            // its place.
            if (!string.IsNullOrEmpty(searchParameters.SortColumn) && searchParameters.SortColumn == nameof(DradeZo.Modules.ContentManage.Models.Content.PublishedStatus)) {
                searchParameters.SortColumn = nameof(DradeZo.Modules.ContentManage.Models.Content.Status);
            }
            if (searchParameters.Where != null && searchParameters.Where.Groups.Any()) {
                foreach (var consraint in searchParameters.Where.Groups) {
                    // FindAll returns a separate list, so adding rules to the group inside this
                    // loop does not disturb the iteration.
                    var contentStatuss = consraint.Rules.FindAll(c => c.Field.Equals(nameof(DradeZo.Modules.ContentManage.Models.Content.Status), StringComparison.CurrentCultureIgnoreCase));
                    if (contentStatuss.Any()) {
                        foreach (var contentstatus in contentStatuss) {
                            // A Status rule with data "99" gets a second rule, Status equal to
                            // "98", added to the same group; how the rules in a group combine is
                            // left to the query code that reads them.
                            if (contentstatus.Data == "99") {
                                var constraintrule = new ConstraintRule
                                {
                                    Field = nameof(DradeZo.Modules.ContentManage.Models.Content.Status),
                                    Data = "98",
                                    Operator = ConditionalOperator.Equal
                                };
                                consraint.Rules.Add(constraintrule);
                            }
                        }
                    }
                    // PublishedStatus rules are renamed to Status only after the "99" check above,
                    // so a renamed rule with data "99" does not get the extra "98" rule.
                    var contentPublishStatuss = consraint.Rules.FindAll(c => c.Field.Equals(nameof(DradeZo.Modules.ContentManage.Models.Content.PublishedStatus),
                        StringComparison.CurrentCultureIgnoreCase));
                    if (contentPublishStatuss.Any()) {
                        foreach (var contentpublishstatus in contentPublishStatuss) {
                            contentpublishstatus.Field = nameof(DradeZo.Modules.ContentManage.Models.Content.Status);
                        }
                    }

                    var contentpushsources = consraint.Rules.FindAll(c => c.Field.Equals(nameof(Dto.Search.ContentSearchParameters.PushSource), StringComparison.CurrentCultureIgnoreCase));
                    if (contentpushsources.Any()) {
                        foreach (var contentpushsource in contentpushsources) {
                            // The push source value carries a suffix that chooses the column:
                            // "5|0" becomes SourceSiteId "5" and "5|1" becomes ExternalSiteId "5".
                            // A value with neither suffix keeps its PushSource field.
                            if (contentpushsource.Data.Contains("|0")) {
                                contentpushsource.Field = nameof(DradeZo.Modules.ContentManage.Models.Content.SourceSiteId);
                                contentpushsource.Data = contentpushsource.Data.Replace("|0", string.Empty);
                            }
                            else if (contentpushsource.Data.Contains("|1")) {
                                contentpushsource.Field = nameof(DradeZo.Modules.ContentManage.Models.Content.ExternalSiteId);
                                contentpushsource.Data = contentpushsource.Data.Replace("|1", string.Empty);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 根据自定义视图名称生成ViewResult
        /// </summary>
        private ViewResult GetViewResult(string customViewName, string defaultViewName, TModel model)
        {
            // With a custom name, model.NodeId must have a value, because its node supplies the
            // site id.
            if (!string.IsNullOrEmpty(customViewName))
            {
                var node = nodeLogic.GetEntity(model.NodeId.Value);
                var siteId = node.SiteId;
                // Example: "Site{SiteId}/Node{NodeId}" for node 12 in site 3 becomes
                // "Site3/Node12".
                customViewName = customViewName.Replace("{SiteId}", siteId.ToString()).Replace("{NodeId}", model.NodeId.ToString());
                var result=View(customViewName, model);
                // The custom result is returned only when this lookup finds a view; otherwise the
                // default view is used with the same model.
                var customViewResult = result.FindView(ControllerContext,customViewName);
                if (customViewResult.View != null) {
                    return result;
                }
            }
            return View(defaultViewName, model);
        }
        /// <summary>
        /// 构造站点选择列表
        /// </summary>
        /// <returns></returns>
        private string BuildSiteList()
        {
            // Unlike the tree, this includes disabled sites. ToDictionary throws if two sites
            // share a SiteId, and the JSON is an object keyed by site id.
            var sites = siteLogic.GetMany(c => true);
            return Newtonsoft.Json.JsonConvert.SerializeObject(sites.ToDictionary(x => x.SiteId, x => x.SiteName));
        }
    }
}
