/*
 * Prepares the content edit form before it is rendered by adjusting which fields show, filling
 * dropdowns and setting view data from the item's node. Field visibility depends first on whether
 * the item is a link and then on whether it references other content, with the later rules
 * winning. The department dropdown is built from every site department for super admins and site
 * administrators, and otherwise from the admin's own departments. The preselected department comes
 * from the model, its department id, or, for new items, the admin's or node's department. If the
 * node is not found, the method returns before node-based view data is set.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using DradeZo.Foundation;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        protected override void OnEditExecuting(TModel model)
        {
            var linkUrl = Request.Get("islink");
            // The item counts as a link when the islink query value converts to true or the model
            // already has a LinkUrl. Convert.ToBoolean throws FormatException for a non-empty
            // value other than "true" or "false", ignoring case.
            var isLink = !string.IsNullOrEmpty(linkUrl)
                ? Convert.ToBoolean(linkUrl) || !string.IsNullOrEmpty(model.LinkUrl)
                : !string.IsNullOrEmpty(model.LinkUrl);
            if (isLink)
            {
                InjectPropertyDynamicMetadata(n => n.Hits, new DynamicPropertySetting { ShowForEdit = false });
                InjectPropertyDynamicMetadata(n => n.ContentViewPath, new DynamicPropertySetting
                {
                    ShowForEdit = false
                });
            }
            else
            {
                InjectPropertyDynamicMetadata(n => n.Hits, new DynamicPropertySetting { ShowForEdit = true });
                InjectPropertyDynamicMetadata(n => n.ContentViewPath, new DynamicPropertySetting { ShowForEdit = true });
            }

            var dispatchDepartmentLogic = this.dispatchDepartmentLogic;
            // This block runs after the link block, so an item that references other content shows
            // Hits and ContentViewPath even when it is a link.
            if (model.ActualContentId > 0)
            {
                InjectPropertyDynamicMetadata(c => c.ContentViewPath, new DynamicPropertySetting { ShowForEdit = true });
                InjectPropertyDynamicMetadata(c => c.Hits, new DynamicPropertySetting { ShowForEdit = true });
                InjectPropertyDynamicMetadata(c => c.PublishTime, new DynamicPropertySetting { ShowForEdit = true });
                InjectPropertyDynamicMetadata(c => c.Intro, new DynamicPropertySetting { ShowForEdit = false });
                InjectPropertyDynamicMetadata(c => c.ExtendContent, new DynamicPropertySetting { ShowForEdit = true });
                InjectPropertyDynamicMetadata(c => c.Title, new DynamicPropertySetting { ShowForEdit = true });
                InjectPropertyDynamicMetadata(c => c.NodeId, new DynamicPropertySetting { Hidden = true });
                InjectPropertyDynamicMetadata(c => c.DepartmentId, new DynamicPropertySetting { ShowForEdit = false });
            }

            InjectPropertyDynamicMetadata(c => c.SubmissionTime, new DynamicPropertySetting { Hidden = true });
            // The current admin's departments, possibly null, are reused for the restricted
            // dropdown and for the default department of new items.
            var globalDepartment = dispatchDepartmentLogic.GetCurrentDepartments()?.ToList();
            if (SiteContext.Current.Admin.IsSuperAdmin || siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
            {
                var departments = dispatchDepartmentLogic.GetCurrentSiteGlobalDepartment().ToList();
                // The model's saved department is added when it is enabled and not already listed,
                // so an existing selection still appears in the dropdown.
                var departmentEntity = dispatchDepartmentLogic.GetEntity(pi =>
                pi.DepartmentId == model.DepartmentId && pi.Enabled);
                if (departmentEntity != null && !departments.Contains(departmentEntity))
                {
                    departments.Add(departmentEntity);
                }

                InjectDataSource(sc => sc.DepartmentId, departments.BuildList(pi => pi.DepartmentName, v => v.DepartmentId));
            }
            else
            {
                // For example, an admin in departments 3 and 5 editing an item saved under
                // department 8 gets the ids {3, 5, 8}.
                var departmentIds = globalDepartment?.Select(d => d.DepartmentId).ToList();
                if (model.DepartmentId!=null && !departmentIds.Contains((int)model.DepartmentId))
                {
                    departmentIds.Add((int)model.DepartmentId);
                }
                var departments = dispatchDepartmentLogic.GetCurrentSiteGlobalDepartment(c => departmentIds.Contains(c.DepartmentId)).ToList();
                InjectDataSource(c => c.DepartmentId, departments.BuildList(pi => pi.DepartmentName, v => v.DepartmentId));
            }

            // The cast needs NodeId to have a value.
            var node = contentNodeLogic.GetEntity((int)model.NodeId);

            if (node == null)
            {
                return;
            }

            // Upload rules and node permissions are keyed by the node, so they are set only once
            // the node has been loaded.
            SetUploadRuleToViewData("NodeIdentifier", node.Identifier.ToString(CultureInfo.InvariantCulture));
            SetUploadRuleToViewData("NodeId", model.NodeId.Value.ToString(CultureInfo.InvariantCulture));
            InjectNodePermission(model.NodeId.Value);

            InjectDataSource(x => x.PublicationForm, Logic.GetSelectListItemByDataSource(ContentManageConfig.Instance.PublicationFormSources, model.PublicationForm));
            InjectDataSource(x => x.SecretMatters, Logic.GetSelectListItemByDataSource(ContentManageConfig.Instance.SecretMattersSources, model.SecretMatters));

            var currentGlobalDepartment = new GlobalDepartment();

            // Precedence: the loaded navigation property, then a positive DepartmentId, then, only
            // for unsaved items with ContentId at most 0, a default.
            if (model.GlobalDepartment != null)
            {
                currentGlobalDepartment = model.GlobalDepartment;
            }
            else if (model.DepartmentId is { } departmentId && departmentId > 0)
            {
                currentGlobalDepartment = dispatchDepartmentLogic.GetEntity(departmentId);
            }
            else if (model.ContentId <= 0)
            {
                // A restricted admin starting a new item defaults to their first department.
                // Others default to the node's department, loaded by id when the navigation
                // property is null.
                if (!SiteContext.Current.Admin.IsSuperAdmin && SiteManager.SiteAuthorize() != SiteUserIdentity.网站管理员
                    && globalDepartment != null && globalDepartment.Any())
                {
                    currentGlobalDepartment = globalDepartment.FirstOrDefault();
                }
                else
                {
                    currentGlobalDepartment = node.Department ?? (node.DepartmentId.HasValue ? dispatchDepartmentLogic.GetEntity(node.DepartmentId.Value) : null);
                }
            }

            // The department id and its tree names reach the view only for a positive department
            // id.
            if (currentGlobalDepartment != null && currentGlobalDepartment.DepartmentId > 0)
            {
                ViewBag.NodeDepartment = currentGlobalDepartment.DepartmentId;
                ViewBag.DepartmentTreeNames = GetDepartmentTreeNames(currentGlobalDepartment, "");
            }

            // The model type's name must match a MoldType member, or Enum.Parse throws
            // ArgumentException.
            var type = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
            if (type == MoldType.PublicInformation)
            {
                InjectPropertyDynamicMetadata("DepartmentId", new DynamicPropertySetting { IsRequired = true });
            }

            // An unset PublishTime is prefilled with the current local time.
            if (model.PublishTime == default)
            {
                model.PublishTime = DateTime.Now;
            }
            // Items without a department pass 0 to the view.
            ViewBag.PushSiteNodeList = model.DepartmentId == null ? 0 : model.DepartmentId;
            ViewBag.NodeName = node.NodeName;
            // This requires the node to have a MoldId.
            ViewBag.MoldId = node.MoldId.Value;
        }
    }
}
