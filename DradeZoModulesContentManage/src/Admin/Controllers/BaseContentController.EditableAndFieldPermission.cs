/*
 * Supports a generic content admin controller by enriching a page of content items with push flags
 * and department records, loading a content model for editing, and deciding whether an item may be
 * edited or deleted. The delete check grants site administrators everything. For anyone else it
 * combines the edit check, the node's "Delete" permission and the content-range check, then lets
 * status-based listing rights override that result for deleted and not-approved items. All lookups
 * go through logic objects held by the controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        private IPagedList<TModel> SetNodeData(IPagedList<TModel> list)
        {
            // Only the first item's site is looked up, so every item on the page uses that site's
            // AllowSendToOtherSite setting.
            var firstItem = list.FirstOrDefault();
            if (firstItem != null)
            {
                var site = siteLogic.GetEntity(n => n.SiteId == firstItem.BelongSiteId.Value);
                // The push-relation result for the first item's node is cached and reused for
                // every item on the same node, so the relation query runs per item only for items
                // on other nodes.
                var allowPush = interfaceAllowDesignatedSiteRelationLogic.Exists(x => !x.IsSiteOrNode && x.DesignatedSiteId == firstItem.NodeId);
                foreach (var item in list)
                {
                    var itemAllowPush = allowPush;
                    if (item.NodeId != firstItem.NodeId)
                    {
                        itemAllowPush = interfaceAllowDesignatedSiteRelationLogic.Exists(x => !x.IsSiteOrNode && x.DesignatedSiteId == item.NodeId);
                    }
                    // An item may be pushed if its site allows sending or its node has a relation.
                    // For example, a site that does not allow sending plus a relation for node 5
                    // gives AllowPush true for items on node 5.
                    item.Node.AllowPush = (site?.AllowSendToOtherSite ?? false) || itemAllowPush;
                }
            }

            return list;
        }

        private IPagedList<TModel> SetGlobalDepartmentData(IPagedList<TModel> list)
        {
            // Distinct department ids let one query load all departments for the page; an item
            // whose department is not found gets null.
            var departmentIds = list.Where(x => x.DepartmentId.HasValue).Select(x => x.DepartmentId.Value).Distinct().ToList();
            if (departmentIds.Any())
            {
                var departments = globalDepartmentLogic.GetMany(x => departmentIds.Contains(x.DepartmentId)).ToList();
                foreach (var item in list.Where(x => x.DepartmentId.HasValue))
                {
                    item.GlobalDepartment = departments.FirstOrDefault(x => x.DepartmentId == item.DepartmentId.Value);
                }
            }
            return list;
        }


        private TModel GetSourceModel(int contentId, List<ContentExtendField> extendFieldList)
        {
            // An id of zero or less yields a fresh model stamped with the current time; otherwise
            // the stored entity is loaded without change tracking.
            TModel model = contentId <= 0
                               ? new TModel { PublishTime = DateTime.Now }
                               : Logic.GetEntityAsNoTracking(contentId);

            contentExtendFieldLogic.InjectExtendFieldList(extendFieldList, HttpContext);
            // Extension fields are injected from the request before the stored ExtendContent is
            // parsed into them.
            model.ExtendContentObject.InitExtendContent(extendFieldList, model.ExtendContent);
            return model;
        }

        private TModel FilterModelByFieldPermission(TModel model)
        {
            return Logic.FilterModelByFieldPermission(model) as TModel;
        }

        private bool Editable(int id, out string message)
        {
            return baseContentLogicHelper.Editable<TModel>(id, out message);
        }
        private bool Deleteable(int id)
        {
            // Site administrators skip every edit, node and status check.
            var isSuperAdmin = this.siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员;
            var editable = true;
            if (isSuperAdmin)
            {
                return true;
            }
            string message = string.Empty;
            editable = Editable(id, out message);
            return Deleteable(id, editable);
        }
        private bool Deleteable(int id, bool editable)
        {
            TModel content = Logic.GetEntity(id);
            // A missing content item is refused before the status overrides are checked.
            if (content == null)
            {
                return false;
            }
            var nodeId = content.NodeId;
            // Content with no node cannot get node authorization, so authorize starts false.
            bool authorize = nodeId.HasValue && nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId.Value, "Delete");
            // The content-range check can only narrow a granted node permission.
            if (content?.NodeId != null && content.NodeId > 0)
            {
                authorize = authorize && Logic.IsPermissionContentRange(content, default(TModel));
            }

            // These status overrides apply even when node authorization or the edit check failed.
            if (content.Status == Status.Deleted && purviewHelper.SiteAuthorize(ModuleName, "BaseContent", "DeletedList"))
            {
                return true;
            }
            if (content.Status == Status.NotApprove && purviewHelper.SiteAuthorize(ModuleName, "BaseContent", "NotApproveList"))
            {
                return true;
            }
            return authorize && editable;
        }

        private int? GetCurrentDepartmentId()
        {
            // Joins department relations to administrators by id, matching the current admin's
            // name, and returns the first department found or null.
            var ret = (from a in (HttpContext.RequestServices.GetService(typeof(DispatchDepartmentAdministratorLogic)) as DispatchDepartmentAdministratorLogic)
                                         .Repository.DbContext.GlobalDepartmentRelations
                       join b in Logic.Repository.DbContext.Administrators
                       on a.AdministratorId equals b.AdministratorId
                       where b.AdministratorName == SiteContext.Current.Admin.AdministratorName
                       select new { departmentId = a.DepartmentId })
                       .FirstOrDefault();
            return ret?.departmentId;
        }
    }
}
