/*
 * Builds the per-node permission and status flags a content admin view reads from ViewBag, loads a
 * content item's node, and picks a custom or default view. It also decides whether the current
 * user may move content from one Status to another. Each per-node flag is computed by asking the
 * node permission helper or the node logic with the same node id. The view chooser fills the site
 * and node ids into a custom view name and falls back to the default view when no engine can
 * locate that name.
 */
using System;
using System.Linq.Expressions;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Mvc;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : Foundation.History.BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        private void InjectNodePermission(int nodeId)
        {
            // Each flag is a separate call, so the views can show or hide actions one by one.
            ViewBag.IsAuthorizeAudit = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Audit");
            ViewBag.IsAuthorizeDelete = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Delete");
            ViewBag.IsAuthorizeDetails = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Details");
            ViewBag.IsAuthorizeEdit = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Edit");
            ViewBag.IsAuthorizeSetTag = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Tag");
            ViewBag.IsAuthorizeSetScore = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Score");
            ViewBag.IsAuthorizeRecycle = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Recycle");
            ViewBag.IsAuthorizeHistory = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "History");
            ViewBag.IsAuthorizeManage = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Manage");
            ViewBag.IsAuditProcess = contentNodeLogic.AuthorizeByNodeId(nodeId);
            ViewBag.IsAuthorizeComment = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Comment");

            // Release is granted to a super admin, to the SiteUserIdentity.网站管理员 identity, or to
            // anyone holding approve permission on the node. Evaluation stops at the first true
            // check.
            ViewBag.IsAuthorizeRelease =
                SiteContext.Current.Admin.IsSuperAdmin
                || siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员
                || contentNodeLogic.HasNodeApprovePermission(nodeId);


            // Audit step state, archive flag and node status are loaded so the view can reflect
            // where the node stands in its workflow.
            ViewBag.AuditProcessStepStatus = auditProcessStepLogic.GetAuditProcessStepStatus(nodeId);
            ViewBag.NodeArchived = contentNodeLogic.ArchivedByNodeId(nodeId);
            ViewBag.NodeStatus = contentNodeLogic.NodeStatusByNodeId(nodeId);

            // These two flags are site-wide module permissions and do not depend on the node id.
            ViewBag.IsAuthorizeDeletedList = purviewHelper.SiteAuthorize(ModuleName, "BaseContent", "DeletedList");
            ViewBag.IsAuthorizeNotApproveList = purviewHelper.SiteAuthorize(ModuleName, "BaseContent", "NotApproveList");
        }

        private int? GetRelatedNodeId(int id)
        {
            TModel model = baseContentLogicTModel.GetEntity(id);
            // The node id is nullable, so callers must handle content that has no node.
            return model.NodeId;
        }

        private ViewResult GetViewResult(string customViewName, string defaultViewName, TModel model, int nodeId)
        {
            if (!String.IsNullOrEmpty(customViewName))
            {
                var siteId = SiteContext.Current.SiteId;
                // Placeholders are filled before lookup. For example, "Custom_{SiteId}_{NodeId}"
                // with site 3 and node 12 becomes "Custom_3_12".
                customViewName = customViewName.Replace("{SiteId}", siteId.ToString()).Replace("{NodeId}", nodeId.ToString());
                var result = View(customViewName, model);
                var serviceProvider = serviceScopeFactory.CreateScope().ServiceProvider;
                var compositeViewEngine = serviceProvider.GetService<Microsoft.AspNetCore.Mvc.ViewEngines.ICompositeViewEngine>();

                // The name is tried first as a direct view path. If that finds nothing, it is
                // searched by name within the controller context as a main page.
                var viewResult = compositeViewEngine.GetView(String.Empty, customViewName, false);
                if (viewResult.View == null)
                {
                    viewResult = compositeViewEngine.FindView(ControllerContext, customViewName, true);
                }
                if (viewResult.View != null)
                {
                    // The result built before the lookup is returned only once some engine has
                    // located the view. Otherwise control falls through to the default view.
                    return result;
                }
            }
            return View(defaultViewName, model);
        }

        private bool AuthorizeStateByNodeId(int nodeId, Status status, Status modifiedStatus)
        {
            // The SiteUserIdentity.网站管理员 identity skips every check below. For other users, each
            // rule can only deny, and the method allows the change if none of them fires.
            if (siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员)
            {
                // Moving back to Draft from a status ordered below it normally requires Edit.
                // Without Edit, it is allowed only from NotApprove when the user has the
                // NotApproveList site permission.
                if (modifiedStatus == Status.Draft && status < modifiedStatus && !nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Edit"))
                {
                    if (status == Status.NotApprove && purviewHelper.SiteAuthorize(ModuleName, "BaseContent", "NotApproveList"))
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                // Moving down to Draft from a later status requires Audit.
                if (modifiedStatus == Status.Draft && status > modifiedStatus && !nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Audit"))
                    return false;
                // Moving down to Approve or ApproveWait from a later status requires Recycle.
                if ((modifiedStatus == Status.Approve || modifiedStatus == Status.ApproveWait) && status > modifiedStatus && !nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Recycle")
                    )
                    return false;
                // Any audit-outcome target requires Audit, whatever the starting status.
                if ((modifiedStatus == Status.Audit || modifiedStatus == Status.Approve || modifiedStatus == Status.ApproveWait || modifiedStatus == Status.NotApprove) && !nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Audit"))
                    return false;
                if ((modifiedStatus == Status.Deleted) && !nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Delete"))
                    return false;
                // Filing is guarded by the Recycle permission, not by a filing-specific one.
                if ((modifiedStatus == Status.Filing) && !nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Recycle"))
                    return false;
            }

            return true;
        }
    }
}
