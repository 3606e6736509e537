/*
 * Builds the admin list page for content of type TModel in the recycle-bin, draft or rejected
 * state; the grid rows themselves are not queried here, because the view receives only an empty
 * TModel. The node filter comes from the query string or the nodeId argument, and is then used to
 * load site, node and content-model data into ViewBag. A status switch picks the page title and
 * adjusts grid columns through InjectPropertyDynamicMetadata, partly depending on whether the page
 * was opened from the workbench or from content management. Node permissions, audit-step data, the
 * department filter and the current URL are injected last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.History;
using DradeZo.Foundation.MediatR;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 审核,退稿状态列表
        /// </summary>                                    
        /// <param name="nodeId">所属栏目id</param>    
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public ActionResult ManageStatusList(Status status, int? nodeId, PageSourceType? pageSourceType, ManageListType? manageListType)
        {
            // The model's class name must match a MoldType member; for example, a model class
            // named Article yields MoldType.Article, and a name with no matching member makes
            // Enum.Parse throw.
            var moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
            // A "superordinateid" query value overrides the nodeId argument, and Int32.Parse
            // throws if that value is not numeric.
            string nodeUrlId = Request.Query("superordinateid");
            if (!string.IsNullOrEmpty(nodeUrlId))
            {
                nodeId = Int32.Parse(nodeUrlId);
            }
            // Zero means no node, so the code below lists all nodes and skips the node-specific
            // block.
            if (nodeId == 0)
            {
                nodeId = null;
            }

            #region 读取数据
            var Site = siteLogic.GetEntity(s => s.SiteId == SiteContext.Current.SiteId);
            var contentMoldLogic = ContentMoldLogic;
            ViewBag.SiteName = Site.SiteName;
            ViewBag.Status = status;
            // When no source is given, the source falls back to MyWorkbench but the integer stays
            // 0; an explicit source stores its enum integer instead.
            var pageSourceTypeInt = 0;
            if (!pageSourceType.HasValue)
            {
                pageSourceType = PageSourceType.MyWorkbench;
                ViewBag.PageSourceType = pageSourceType.ToString();
            }
            else
            {
                ViewBag.PageSourceType = pageSourceType.ToString();
                pageSourceTypeInt = Convert.ToInt32(pageSourceType);
            }

            ViewBag.ManageListType = manageListType;
            ViewBag.PageSourceTypeInt = pageSourceTypeInt;
            // Defaults to 0 and is replaced only when a positive nodeId is present.
            ViewBag.NodeId = 0;
            // Holds the route's controller name, not the moldType parsed above.
            ViewBag.MoldType = ControllerContext.RouteData.Values["controller"];
            // Without a node every node is scanned; otherwise only the children of nodeId are
            // scanned, and from those only non-archived nodes with a MoldId contribute content
            // models.
            var nodeList = !nodeId.HasValue ? contentNodeLogic.GetAllNodeList() : contentNodeLogic.GetChildNodeList((int)nodeId);
            var moldIds = nodeList.Where(n => n.MoldId != null && !n.Archived).Select(x => x.MoldId);
            var contentMoldList = contentMoldLogic.GetMany(x => moldIds.Contains(x.MoldId)).ToList();//内容模型链表

            // Distinct is needed because several nodes can point to models of the same MoldType.
            ViewBag.MoldList = contentMoldList.Select(c => c.MoldType).Distinct();//当前栏目支持的内容模型链表
            // Fills the NodeId filter with the site's nodes of this model type, scoped by nodeId
            // when one is set.
            var nodeSetList = contentNodeLogic.GetTreeListItemsBySiteIdAndMoldType(SiteContext.Current.SiteId, moldType, nodeId);
            InjectDataSource<int?>(s => s.NodeId, nodeSetList);
            Node currentNode;
            // Used further down to keep nodes the admin has no permission for out of the node
            // path.
            var permissionNodeIds = contentNodeLogic.GetNodeIds();
            #endregion 读取数据

            #region 传值
            // Only these three statuses set a page title; any other status reaches the view
            // without one.
            switch (status)
            {
                case Status.Deleted:
                    ViewBag.PageTitle = ViewBag.StatusName = "回收站";
                    // The update-time column is sortable only in the content-management recycle
                    // bin.
                    if (pageSourceType == PageSourceType.ContentManage)
                        InjectPropertyDynamicMetadata(n => n.UpdateTime, new DynamicPropertySetting().AdditionalValue("GridColumn.Sortable", true));
                    break;
                case Status.Draft:
                    ViewBag.PageTitle = ViewBag.StatusName = "草稿箱";
                    // Workbench drafts belong to the current user, so the department, inputter and
                    // hit columns are hidden.
                    if (pageSourceType == PageSourceType.MyWorkbench)
                    {
                        InjectPropertyDynamicMetadata(n => n.GlobalDepartment, new DynamicPropertySetting().AdditionalValue("GridColumn.Hidden", true));
                        InjectPropertyDynamicMetadata(n => n.Inputter, new DynamicPropertySetting().AdditionalValue("GridColumn.Hidden", true));
                        InjectPropertyDynamicMetadata(n => n.Hits, new DynamicPropertySetting().AdditionalValue("GridColumn.Hidden", true));
                    }
                    break;
                case Status.NotApprove:
                    if (pageSourceType == PageSourceType.MyWorkbench)
                    {
                        ViewBag.SiteInfo = BuildSiteList();
                        ViewBag.PageTitle = ViewBag.StatusName = "被退回的稿件";

                        //受到列隐藏的影响，不能在当前页面中布局该列，这里调整为隐藏，然后在消息提醒中显示每个站点自己的退稿数量
                        InjectPropertyDynamicMetadata(n => n.BelongSiteId, new DynamicPropertySetting().AdditionalValue("GridColumn.Hidden", true));
                        InjectPropertyDynamicMetadata(n => n.Hits, new DynamicPropertySetting().AdditionalValue("GridColumn.Hidden", true));
                        // Each of the six Exists checks covers one content model and looks for
                        // non-archived, rejected items on the current site that the current admin
                        // entered.
                        var currentSiteId = SiteContext.Current.SiteId;
                        var articleTranUnApproveExist = articleLogic.Exists(x => x.Status == Status.NotApprove && x.BelongSiteId == currentSiteId && x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
                        var photoTranUnApproveExist = photoLogic.Exists(x => x.Status == Status.NotApprove && x.BelongSiteId == currentSiteId && x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
                        var videoTranUnApproveExist = videoLogic.Exists(x => x.Status == Status.NotApprove && x.BelongSiteId == currentSiteId && x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false); ;
                        var commonList = contentLogic.Exists(x => x.Status == Status.NotApprove && x.BelongSiteId == currentSiteId && x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
                        var publicInformationTranUnApproveExist = publicInformationLogic.Exists(x => x.Status == Status.NotApprove && x.BelongSiteId == currentSiteId && x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
                        var downLoadList = archiveLogic.Exists(x => x.Status == Status.NotApprove && x.BelongSiteId == currentSiteId && x.Inputter == SiteContext.Current.Admin.AdministratorName && x.Archived == false);
                        // Keyed by MoldType name, so the view can flag which model types still
                        // have rejected items for this user.
                        Dictionary<string, bool> moldNotApproveTipList = new Dictionary<string, bool>
                        {
                            {MoldType.Article.ToString(), articleTranUnApproveExist},
                            {MoldType.Photo.ToString(), photoTranUnApproveExist},
                            {MoldType.Video.ToString(), videoTranUnApproveExist},
                            {MoldType.Content.ToString(), commonList},
                            {MoldType.PublicInformation.ToString(), publicInformationTranUnApproveExist},
                            {MoldType.Archive.ToString(), downLoadList}
                        };
                        ViewBag.MoldNotApproveTipList = moldNotApproveTipList;

                    }
                    else
                    {
                        ViewBag.PageTitle = ViewBag.StatusName = "退稿箱";
                    }
                    // Runs for both rejected-list variants: the status update time is relabelled
                    // as the rejection time and placed at column order 8.
                    InjectPropertyDynamicMetadata(n => n.StatusUpdateTime, new DynamicPropertySetting().AdditionalValue("Column.Label", "退稿时间").AdditionalValue("Column.Order", 8));
                    break;
            }

            #endregion
            // Negative ids fall through to the SuperordinateId branch.
            if (nodeId.HasValue && nodeId > 0)
            {
                ViewBag.NodeId = nodeId;
                currentNode = contentNodeLogic.GetEntity((int)nodeId);
                ViewBag.NodeName = currentNode.NodeName;
                // Nested-set ancestry: a node (Left 4, Right 9) matches itself and an ancestor (1,
                // 20), and ordering by Left gives the path from the root down to the current node,
                // limited to permitted nodes.
                ViewBag.NodeList = contentNodeLogic.GetMany(x => x.Left <= currentNode.Left && x.Right >= currentNode.Right
                                                && permissionNodeIds.Contains(x.NodeId)).OrderBy(o => o.Left).ToList();
                InjectNodePermission((int)nodeId);
            }
            else
            {
                // Without a node filter, permissions come from the controller's SuperordinateId
                // when it is positive.
                if (SuperordinateId > 0)
                {
                    InjectNodePermission(SuperordinateId);
                }
            }

            InjectAuditProcessStepDataToManage();

            ViewBag.ModelDisplayName = GetModelDisplayName(typeof(TModel));

            // The department filter lists the current site's global departments, showing each name
            // with its id as the value.
            InjectDataSource<int?>(s => s.DepartmentId, dispatchDepartmentLogic.GetCurrentSiteGlobalDepartment().BuildList(pi => pi.DepartmentName, v => v.DepartmentId));
            // Stored as the lowercased string form of the setting.
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();

            #region 站点要求显示加载的地址

            SetCurrentUrlViewBag();

            #endregion 站点要求显示加载的地址

            InjectFormatter("titleTagFormatter");
            // An empty model gives the view its metadata and column setup; the rows are not
            // fetched by this action.
            return View(new TModel());
        }
    }
}
