/*
 * Prepares the node edit form and finishes node saves. OnEditExecuting runs before the edit view
 * is built. It loads the extend fields for node mold 1, fills ViewBag and ViewData (parent path,
 * department, push sites, administrators) and sets per-property metadata (read-only, required,
 * hidden) from the site and security settings. BeforeModelSave rebuilds the extend content from
 * the same mold's fields and limits the comment default. OnDataChangedActionExecuted clears the
 * node, view and permission caches after a data-changing action.
 */
using System.Collections.Generic;
using System.Linq;

using Microsoft.AspNetCore.Html;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.EntityFrameworkCore;

using DradeZo.Foundation.Compatible;
using DradeZo.Foundation;

using DradeZo.Foundation.Data;
using DradeZo.Foundation.Security;

using DradeZo.Foundation.Web;
using DradeZo.Foundation.Config;


using DradeZo.Modules.ContentManage;

using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.Administration;

using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.Common;

using DradeZo.Modules.Common.Admin.BusinessLogic;

using DradeZo.Modules.Common.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.Weibo.Admin.BusinessLogic;
using DradeZo.Infrastructure.ExtendMold;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 节点控制器
    /// </summary>
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        /// <summary>
        /// Runs for both new nodes (NodeId 0) and existing ones; the content-only defaults are set
        /// up only for content nodes.
        /// </summary>
        protected override void OnEditExecuting(Node model)
        {
            if (model.NodeType == NodeType.Content)
            {
                InitContentNodeValue();
            }

            SetContentChangelessDynamicMetadata(model);

            // The node mold is fixed at 1 here and in BeforeModelSave, so the edit form and the
            // save binder work from one field list.
            model.NodeMoldId = model.NodeMoldId = 1;
            var extendFieldLogic = nodeExtendFieldLogic;
            var extendFields = extendFieldLogic.GetMany(x => x.MoldId == model.NodeMoldId);
            // The fields are injected into the context first. The model's extend object is then
            // filled from the stored ExtendContent, and the field attributes go into ViewData for
            // the view.
            extendFieldLogic.InjectExtendFieldList(extendFields, HttpContext);
            model.ExtendContentObject.InitExtendContent(extendFields, model.ExtendContent);
            extendFieldLogic.InjectExtendFieldAttributeList(ViewData, extendFields);

            InjectNodeUpdateCycles();
            InjectAuditProcesses();

            var currentSiteConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId); //当前站点的基本信息
            // With no content-manage config row for the site, or with comments off there,
            // EnabledComment is shown read-only.
            if ((currentSiteConfig == null || !currentSiteConfig.EnabledComment))
            {
                InjectPropertyDynamicMetadata(n => n.EnabledComment, new DynamicPropertySetting { ReadOnly = true });
            }

            InjectPropertyDynamicMetadata(n => n.Identifier, new DynamicPropertySetting
            {
                TemplateHint = "IdentifierText"
            });

            var site = siteLogic.GetEntity(SiteContext.Current.SiteId);//站点
            // SendPermissionType is locked only when the site is found and its
            // OtherSiteSendPermissionType is Close; if the site is not found, the field stays
            // editable.
            if (site != null && site.OtherSiteSendPermissionType == OtherSiteSendPermissionType.Close)
            {
                InjectPropertyDynamicMetadata(n => n.SendPermissionType, new DynamicPropertySetting { ReadOnly = true });
            }


            // A new node has no position yet, so the path is empty and both ids are 0.
            if (model.NodeId == 0)
            {
                ViewBag.SelectedNodesTree = string.Empty;
                ViewBag.SelectedNodesTreeParentNodeId = 0;
                ViewBag.SelectedNodesTreeNodeId = 0;
            }
            else
            {
                // A root node passes itself instead of a parent. The names returned by
                // GetNodeLevelDirectoryNoMySelf are joined with " >> ", so names X and Y give "X
                // >> Y".
                var parentNode = model.ParentId != null ? nodeLogic.GetEntity(model.ParentId.Value) : model;//父节点
                var selectedTree = string.Join(" >> ", Logic.GetNodeLevelDirectoryNoMySelf(parentNode).Select(x => x.NodeName));

                ViewBag.SelectedNodesTree = selectedTree;
                ViewBag.SelectedNodesTreeParentNodeId = model.ParentId;
                ViewBag.SelectedNodesTreeNodeId = model.NodeId;

            }



            var allowDesignatedSites = nodeAllowDesignatedSiteRelationLogic.GetMany(x => x.NodeId == model.NodeId); //根据页面传过来的NodeID取出对应的定向站点

            // Relations already on the model are kept; stored ones are loaded only when the model
            // has none.
            if (model.NodeAllowDesignatedSiteRelations == null)
            {
                if (allowDesignatedSites != null) model.NodeAllowDesignatedSiteRelations = allowDesignatedSites.ToList();
            }

            SetNodeUserGroupPurviewDynamicMetadata(model);

            var pushSites = dataExchangeInterfaceLogic.GetNodePushSitesSelectListItems();
            // A push-site item is marked selected when one of this node's designated-site
            // relations has a matching DesignatedSiteIdValue. The same list is later stored as
            // NodeAllowDesignatedSiteRelationPurview.
            if (pushSites.Any() && allowDesignatedSites.Any())
            {
                foreach (var item in pushSites)
                {
                    if (allowDesignatedSites.ToList().Exists(x => x.DesignatedSiteIdValue == item.Value))
                    {
                        item.Selected = true;
                    }
                }
            }

            // The loaded Department is used first; otherwise the department is looked up by
            // DepartmentId, but only when that id is above 0.
            GlobalDepartment department = null; //节点部门
            if (model.Department != null) //如果有关联节点所属部门
            {
                department = model.Department;
            }
            else if (model.DepartmentId > 0) //如果没有关联节点所属部门
            {
                var departmentLogic = globalDepartmentLogic;
                department = departmentLogic.GetEntity(model.DepartmentId.Value); //重新取出部门信息
            }

            if (department != null)
            {
                ViewBag.NodeDepartment = department.DepartmentId;
                ViewBag.DepartmentTreeNames = GetDepartmentTreeNames(department, "");    //部门的显示名称 
            }

            var publicInformationContentMoldIds = contentMoldLogic.GetMany(m => m.MoldType == MoldType.PublicInformation).Select(m => m.MoldId).ToList();
            ViewBag.PublicInformationContentMoldIds = publicInformationContentMoldIds;
            // DepartmentId is required only for content nodes whose MoldId is a public-information
            // mold, and RequiredFlag goes to the view as an additional value.
            if (model.NodeType == NodeType.Content && model.MoldId.HasValue && publicInformationContentMoldIds.Contains(model.MoldId.Value))
            {
                var routeValues = new Dictionary<string, object> { { "RequiredFlag", true } };
                InjectPropertyDynamicMetadata(n => n.DepartmentId, new DynamicPropertySetting { IsRequired = true, AdditionalValues = routeValues });
            }
            else
            {
                InjectPropertyDynamicMetadata(n => n.DepartmentId, new DynamicPropertySetting { IsRequired = false });
            }

            ViewData["NodeAllowDesignatedSiteRelationPurview"] = pushSites;
            SetDynamicMetadata(model);

            // The administrator data covers only the ContentManage/BaseContent/Manage permission
            // sets of the current site.
            int[] sitePermissionSetIds = siteProvider.GetSitePermissionSetIds("ContentManage", "BaseContent", "Manage");
            ViewData["Administrator"] = managerProvider.InjectAdministratorData(sitePermissionSetIds, SiteContext.Current.SiteId);

            // Holds the department id, or 0 when the node has none.
            ViewBag.PushSiteNodeList = model.DepartmentId ?? 0;
            // A missing site config counts as contribution off, which hides
            // UserGroupContributePurviewType.
            var EnableUserContribute = siteContentManageConfigLogic.GetEntity((v) => v.SiteId == SiteContext.Current.SiteId)?.EnableUserContribute ?? false;
            if (!EnableUserContribute)
            {
                InjectPropertyDynamicMetadata(v => v.UserGroupContributePurviewType, new DynamicPropertySetting { ShowForEdit = false });
            }

            // The per-node filtering switch is shown only while global sensitive-information
            // filtering is on.
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                InjectPropertyDynamicMetadata(n => n.IsCloseSensitiveInformationFiltering, new DynamicPropertySetting
                {

                    ShowForEdit = true
                });
            }
        }

        /// <summary>
        /// 数据变更操作执行后的事件
        /// </summary>
        /// <param name="filterContext">过滤器上下文</param>

        protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
        {
            // The base handling runs first. Then the site's node cache, the view cache and the
            // permission-set relation cache are cleared, so later reads see the change.
            base.OnDataChangedActionExecuted(filterContext);
            Logic.ClearCache(SiteContext.Current.SiteId);
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();
        }

        /// <summary>
        /// 模型保存事件
        /// </summary>
        /// <param name="model">模型</param>
        protected override void BeforeModelSave(Node model)
        {
            model.NodeMoldId = model.NodeMoldId = 1;
            var fieldLogic = nodeExtendFieldLogic;
            // ExtendContent is rebuilt by ExtendContentBinder from mold 1's fields, replacing any
            // value the model carried.
            var extendFields = fieldLogic.GetMany(x => x.MoldId == model.NodeMoldId).ToList();
            model.ExtendContent = ExtendContentBinder.ExtendContentBind(extendFields);
            // The content-comment default stays on only while node comments are on: true with
            // EnabledComment false gives false.
            model.DefaultEnabledContentComment = model.DefaultEnabledContentComment && model.EnabledComment;
            // The base save runs last, so it sees the adjusted values.
            base.BeforeModelSave(model);
        }

    }
}
