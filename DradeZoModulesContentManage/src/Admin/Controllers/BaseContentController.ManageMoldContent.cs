/*
 * Prepares and renders the admin list page for one content model type. It first settles which
 * content mold applies: an explicit moldId wins, then the mold of nodeId, and otherwise the
 * moldType query value, defaulting to Article. It then fills ViewBag with titles, site and node
 * data, filter options and permission flags. It registers select-list data sources for several
 * IContent properties through lambdas built at run time, so the same code serves every TModel.
 * Finally it returns the shared "Manage" view with an empty TModel.
 */
using System.Linq.Expressions;
using AutoMapper;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Reflection;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.ContentManage.Data;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 栏目内容的抽象管理控制器
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> :
                        AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 管理内容页
        /// </summary>
        [HttpGet]
        [NotSiteConstraintDataPurview]
        public virtual ActionResult ManageMoldContent(int? moldType, int? moldId, int? nodeId)
        {
            // Read once and reused for the node tree lookups and the site name below.
            int siteId = SiteContext.Current.SiteId;

            ContentMold contentMold = null;
            // Used only when no mold is found and no moldType is given.
            MoldType currentMoldType = MoldType.Article;

            // moldId takes precedence over nodeId, so passing both ignores the node when picking
            // the mold.
            if (moldId.HasValue)
            {
                contentMold = ContentMoldLogic.GetEntity(x => x.MoldId == moldId.Value);
            }
            else if (nodeId.HasValue)
            {
                contentMold = contentNodeLogic.GetEntity(x => x.NodeId == nodeId.Value).Mold;
            }


            // A resolved mold's own type overrides the moldType argument. For example, moldType=2
            // with a moldId whose mold has a different type yields the mold's type. A bare
            // moldType is cast straight to the enum without a range check.
            if (contentMold != null)
            {
                currentMoldType = contentMold.MoldType;
            }
            else if (moldType.HasValue)
            {
                currentMoldType = (MoldType)moldType.Value;
            }


            #region ModelDisplayName 主要用于前台页面静态化

            // Titles are set only if nothing earlier in the request set PageTitle. With a mold,
            // its name is used. Otherwise the enum's display name plus the suffix "管理" is used.
            if (ViewBag.PageTitle == null)
            {
                if (contentMold != null)
                {
                    this.ViewBag.ModelDisplayName = contentMold.MoldName;
                    this.ViewBag.PageTitle = GetManagePageTitle();
                }
                else
                {
                    string typeName = typeof(MoldType).GetDisplayName(currentMoldType.ToString());
                    this.ViewBag.ModelDisplayName = typeName;
                    this.ViewBag.PageTitle = typeName + "管理";
                }
            }


            #endregion

            // Each data source is keyed by a lambda s => s.Property, built from the IContent
            // getter by reflection. This lets it bind to the matching TModel property whatever
            // concrete type TModel is. A fresh parameter is created for each lambda.
            ParameterExpression parameter;

            //top part field
            parameter = Expression.Parameter(typeof(TModel), "s");
            this.InjectDataSource(Expression.Lambda<Func<TModel, int?>>(Expression.Property(parameter, typeof(IContent).GetMethod("get_DepartmentId")), parameter),
                dispatchDepartmentLogic.GetCurrentSiteGlobalDepartment(g => g.Enabled).BuildTreeSetList(pi => pi.DepartmentName, v => v.DepartmentId));

            // The node tree is narrowed to the given mold when moldId is present, and otherwise to
            // the resolved mold type. The nodeId is passed through in both cases.
            if (moldId.HasValue)
            {
                parameter = Expression.Parameter(typeof(TModel), "s");
                this.InjectDataSource(Expression.Lambda<Func<TModel, int?>>(Expression.Property(parameter, typeof(IContent).GetMethod("get_NodeId")), parameter),
                    contentNodeLogic.GetTreeListItemsBySiteIdAndMoldId(siteId, contentMold.MoldId, nodeId));
            }
            else
            {
                parameter = Expression.Parameter(typeof(TModel), "s");
                this.InjectDataSource(Expression.Lambda<Func<TModel, int?>>(Expression.Property(parameter, typeof(IContent).GetMethod("get_NodeId")), parameter),
                  contentNodeLogic.GetTreeListItemsBySiteIdAndMoldType(siteId, currentMoldType, nodeId));
            }



            parameter = Expression.Parameter(typeof(TModel), "s");

            // The status filter offers three fixed options whose values are the strings "99", "1"
            // and "0".
            this.InjectDataSource(Expression.Lambda<Func<TModel, Status>>(Expression.Property(parameter, typeof(IContent).GetMethod("get_Status")), parameter),
               new List<SelectListItem>
           {
               new SelectListItem{ Text="审核通过",Value="99" },
               new SelectListItem{ Text="审核中",Value="1" },
               new SelectListItem{ Text="待审核",Value="0" }
           });

            parameter = Expression.Parameter(typeof(TModel), "s");
            // The push filter offers five fixed options valued "0" to "4", bound to the
            // PushToWeibo property.
            this.InjectDataSource(Expression.Lambda<Func<TModel, bool>>(Expression.Property(parameter, typeof(IContent).GetMethod("get_PushToWeibo")), parameter),
                new List<SelectListItem>
           {
               new SelectListItem{ Text="已推送到下级站点",Value="0"},
               new SelectListItem{ Text="已报送到上级站点",Value="1" },
               new SelectListItem{ Text="已推送到微博",Value="2" },
               new SelectListItem{ Text="已推送到微信",Value="3" },
               new SelectListItem{ Text="已推送到头条号",Value="4" }
           });

            Site site = siteLogic.GetEntity(s => s.SiteId == siteId);
            this.ViewBag.SiteName = site.SiteName;

            this.ViewBag.pageSourceType = Request.Get("pagesourcetype");
            this.ViewBag.MoldId = moldId;
            this.ViewBag.SiteId = siteId;
            // These are defaults. NodeId 0, hidden actions and a visible node column are
            // overwritten below only when a positive nodeId is given.
            this.ViewBag.NodeId = 0;
            this.ViewBag.ShowActions = false;
            this.ViewBag.HiddenNodeColumn = false;
            this.ViewBag.CurrentMoldType = currentMoldType;
            // This holds the controller name from the route, not the enum. The enum value is
            // carried separately in CurrentMoldType.
            this.ViewBag.MoldType = ControllerContext.RouteData.Values["controller"];

            Node currentNode = null;

            // For a positive nodeId, row actions are shown only for Content nodes. The node column
            // is hidden when the node has no children. The node name replaces any earlier page
            // title, and permissions are injected for that node. MoldList becomes the distinct
            // mold types of the child nodes that carry a mold.
            if (nodeId.HasValue && nodeId.Value > 0)
            {
                currentNode = contentNodeLogic.GetEntity(x => x.NodeId == nodeId.Value);
                if (currentNode != null && currentNode.NodeType == NodeType.Content)
                {
                    this.ViewBag.ShowActions = true;
                }

                this.ViewBag.NodeId = nodeId.Value;

                Node curNode = contentNodeLogic.GetEntity(x => x.NodeId == nodeId.Value);
                this.ViewBag.HiddenNodeColumn = contentNodeLogic.GetChildrenNodes(nodeId.Value).Any() == false;
                this.ViewBag.PageTitle = curNode.NodeName;
                InjectNodePermission(nodeId.Value);
                var moldIds = contentNodeLogic.GetChildNodeList(nodeId.Value).Where(n => n.MoldId.HasValue).Select(x => x.MoldId);

                var moldList = ContentMoldLogic.GetMany(x => moldIds.Contains(x.MoldId)).ToList();
                this.ViewBag.MoldList = moldList.Select(c => c.MoldType).Distinct();
            }
            else
            {
                // Without a node, permissions come from SuperordinateId. MoldList covers the
                // distinct types of every mold used by any node.
                InjectNodePermission(SuperordinateId);

                var moldIds = contentNodeLogic.GetMany(n => n.MoldId != null).Select(x => x.MoldId);
                var moldList = ContentMoldLogic.GetMany(x => moldIds.Contains(x.MoldId)).ToList();
                this.ViewBag.MoldList = moldList.Select(c => c.MoldType).Distinct();

            }

            //推送页面定制过滤项
            string pushmanage = Request.Get("pushmanage");
            // Only the exact value "pushManage" switches on the push-management layout; any other
            // value, or none, takes the else branch.
            if (pushmanage == "pushManage")
            {
                this.ViewBag.pushManage = pushmanage;
                this.ViewBag.filterparams = Request.Get("filterparams");
                string moldTypeListString = Request.Get("moldtypeList");
                this.ViewBag.moldTypeListString = moldTypeListString;
                if (!string.IsNullOrEmpty(moldTypeListString))
                {
                    // Empty entries are dropped, so "Article," gives just Article. A name that is
                    // not a MoldType member makes Enum.Parse throw. Because the query is lazy,
                    // that happens when the view enumerates MoldList.
                    IEnumerable<MoldType> typesList = moldTypeListString.Split(',').Where(x => !string.IsNullOrEmpty(x)).Select(s => ((MoldType)Enum.Parse(typeof(MoldType), s)));
                    this.ViewBag.MoldList = typesList;
                }
                // On the push page, CreateTime becomes a grid filter. StatusUpdateTime is unhidden
                // and labelled "采用时间", placed at column order 8 and made filterable.
                this.InjectPropertyDynamicMetadata(n => n.CreateTime, new DynamicPropertySetting().AdditionalValue("GridFilter.IsGridFilter", true));
                this.InjectPropertyDynamicMetadata(n => n.StatusUpdateTime, new DynamicPropertySetting { DisplayName = "采用时间", Hidden = false });
                this.InjectPropertyDynamicMetadata(n => n.StatusUpdateTime, new DynamicPropertySetting()
                   .AdditionalValue("Column.Label", "采用时间")
                   .AdditionalValue("Column.Order", 8)
                   .AdditionalValue("GridFilter.IsGridFilter", true)
                   .AdditionalValue("Filter.Label", "采用时间"));
            }
            else
            {
                // Set to an empty string rather than left unset so the view can compare it safely.
                this.ViewBag.pushManage = string.Empty;
            }

            InjectFormatter("titleTagAndSideDetailFormatter");

            // This is false when no node was loaded, because the null-conditional yields null and
            // null does not equal Link.
            this.ViewBag.IsNodeType = (currentNode?.NodeType == NodeType.Link);

            #region 日常JS设置项

            // Converted to lower-case text for use in page script.
            this.ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();

            #endregion


            #region 推送 权限检查（同时PushPermission也表示该当前用户是否拥有该模块的推送权限）

            InjectAuditProcessStepDataToManage();
            // The user needs site authorization for "BaseContentPush" on this module with the "*"
            // scope.
            this.ViewBag.PushPermission = purviewHelper.SiteAuthorize(ModuleName, "BaseContentPush", "*");

            //判断当前栏目是否绑定了数据交换接口，确保设置合理
            this.ViewBag.SiteInterfaceList = Logic.IsHaveDataExchangeInterfaceList();


            //只有是全站点的时候才显示“推送到下一级站点”
            this.ViewBag.DefaultSiteId = SiteContext.Current.SiteId == 1;

            parameter = Expression.Parameter(typeof(TModel), "s");

            // PushSource choices come from the sites configured for data exchange pushing.
            this.InjectDataSource(Expression.Lambda<Func<TModel, string>>(Expression.Property(parameter, typeof(IContent).GetMethod("get_PushSource")), parameter),
                 dataExchangeInterfaceLogic.GetPushSitesSelectListItems());

            //如果关联了流程为那么判断最后一级流程，是否有管理员关联的审核权限
            if (currentNode?.AuditProcessId != null)
            {
                //操作权限：
                //最后一级审核员可见(专人审核权限) 1 并且(同时拥有内容采编裁定模块，栏目的审核权限)2  
                //专人绑定员工审核 3或者专人绑定部门3 （可以同时存在1+2+3 等于优先员工再是部门）
                //上级必须是这个关系
                this.ViewBag.ShowPendingAuditWait = (auditProcessStepLogic.HasLastApprovePermission(nodeId ?? 0) && 
                                    nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId ?? 0, "Audit"))
                                    || SiteContext.Current.Admin.IsSuperAdmin;
            }
            else
            {
                // Without an audit process on the node, or without any node, only the node's
                // "Audit" permission is checked; a missing nodeId is treated as 0. With a process,
                // the user must also hold last-step approval rights. Super admins see pending
                // audits in both cases.
                this.ViewBag.ShowPendingAuditWait = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId ?? 0, "Audit")
                                    || SiteContext.Current.Admin.IsSuperAdmin;
            }



            #endregion



            #region  平台敏感信息处理
            // Passed through unchanged so the view can decide whether to filter sensitive
            // information.
            this.ViewBag.PlatformSensitiveInformationFiltering = SecurityConfig.Instance.SensitiveInformationFiltering;
            #endregion

            // Runs after all other ViewBag settings, just before the view is returned.
            SetCurrentUrlViewBag();

            // The empty model gives the shared view the type metadata it needs. Rows are not
            // loaded here.
            return View("Manage", new TModel());
        }
    }
}
