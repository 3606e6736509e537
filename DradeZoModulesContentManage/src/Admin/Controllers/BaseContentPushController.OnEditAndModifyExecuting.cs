/*
 * Prepares the edit and modify forms for a submitted content item in the admin area.
 * OnEditExecuting sets which fields show, based on whether ActualContentId is set. It also fills
 * the department, publication-form and secret-matters dropdowns, and narrows the department
 * choices by the current admin's role. OnModifyExecuting copies request values, permissions and
 * model status into ViewBag. It then loads the node tree for the current site, using the mold of
 * the item's existing node or, without one, the mold named after the model type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 基础投稿控制器
    /// </summary>
    /// <typeparam name="TModel"> 投稿实体类型 </typeparam>
    /// <typeparam name="TLogic"> 投稿实体逻辑类型 </typeparam>
    /// <typeparam name="TBaseContentLogic"> 文章实体逻辑类型 </typeparam>
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, Models.IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        #region 扩展方法
        /// <summary>
        /// 编辑之前执行
        /// </summary>
        /// <param name="model"> 添加实体 </param>
        protected override void OnEditExecuting(TModel model)
        {
            // A positive ActualContentId shows the view path, hits, publish time, extended content
            // and title, and hides intro, department and node. Zero or negative leaves the default
            // field metadata unchanged.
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
            // Submission time is hidden whatever the ActualContentId value.
            InjectPropertyDynamicMetadata(c => c.SubmissionTime, new DynamicPropertySetting { Hidden = true });
            // Super admins and site administrators may pick any department of the current site;
            // all other users fall to the narrower branch below.
            if (SiteContext.Current.Admin.IsSuperAdmin || siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
            {
                // The predicate also admits the model's current department, so a saved value stays
                // selectable even if it belongs to another site.
                InjectDataSource(s => s.DepartmentId, dispatchDepartmentLogic.GetCurrentSiteGlobalDepartment(c => c.SiteId == SiteContext.Current.SiteId || c.DepartmentId == model.DepartmentId).BuildTreeSetList(c => c.DepartmentName, d => d.DepartmentId));
            }
            else
            {
                // Ids are gathered into a list first so the predicate below can test membership
                // with Contains.
                var departmentIds = dispatchDepartmentLogic.GetCurrentDepartments().Select(d => d.DepartmentId).ToList();
                // A department qualifies only if it is on the current site and among the user's
                // own departments, unless it is the model's saved department.
                InjectDataSource(s => s.DepartmentId, dispatchDepartmentLogic.GetCurrentSiteGlobalDepartment(c => (c.SiteId == SiteContext.Current.SiteId && departmentIds.Contains(c.DepartmentId)) || c.DepartmentId == model.DepartmentId).BuildTreeSetList(c => c.DepartmentName, d => d.DepartmentId));
            }
            // The option lists come from configuration and are built together with the model's
            // current value.
            InjectDataSource(x => x.PublicationForm, Logic.GetSelectListItemByDataSource(ContentManageConfig.Instance.PublicationFormSources, model.PublicationForm));
            InjectDataSource(x => x.SecretMatters, Logic.GetSelectListItemByDataSource(ContentManageConfig.Instance.SecretMattersSources, model.SecretMatters));
        }

        /// <summary>
        ///  执行之前执行该方法
        /// </summary>
        /// <param name="model"> 执行前的实体 </param>
        protected override void OnModifyExecuting(TModel model)
        {
            //取用来区分该模块类型
            int siteId = SiteContext.Current.SiteId;
            // The raw pagesourcetype query value reaches the view unchanged, with no validation.
            string pageSourceType = Request.Get("pagesourcetype");
            ViewBag.PageSourceType = pageSourceType;
            ViewBag.PushPermission = purviewHelper.SiteAuthorize(ModuleName, "BaseContentPush", "*");
            ViewBag.SiteInterfaceList = Logic.IsHaveDataExchangeInterfaceList();
            // True only when the current site id is exactly 1.
            ViewBag.DefaultSiteId = SiteContext.Current.SiteId == 1;
            ViewBag.Status = model.Status;
            var types = new List<NodeType> { NodeType.Single, NodeType.Link };
            // Enum.Parse needs TModel's class name to match a MoldType member name; otherwise it
            // throws ArgumentException.
            var sourceType = (int)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
            // Without a NodeId no lookup runs and node stays null.
            var node = model.NodeId == null ? null : contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
            // A found node's MoldId takes precedence over sourceType. The tree is limited to
            // Single and Link node types.
            InjectDataSource(s => s.NodeId, contentNodeLogic.GetTreeMoldNodesBySiteIdAndMoldId(siteId, node != null ? node.MoldId.Value : sourceType, true, "Edit", types));
        }
        #endregion
    }
}
