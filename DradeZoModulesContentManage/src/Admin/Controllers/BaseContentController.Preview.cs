/*
 * Handles the admin preview of a content item. It checks the posted node id and the user's rights,
 * then loads the node's mold and extension fields. Items with a link URL open their content URL
 * directly. Otherwise the model is filtered, stored as temporary preview data under a token, and a
 * script opens the site's content page with that token in a new window.
 */
using System;
using System.Linq;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 所有内容类型控制器的基类(如资讯、评论等)。
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 预览内容
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        [ExcludeActionLog]
        public virtual ActionResult Preview(TModel model)
        {
            // Rejecting a missing or non-positive node id here makes the later lookups by NodeId
            // meaningful.
            if (model == null || model.NodeId == null || model.NodeId <= 0)
                return WarningMessage("预览出错，请刷新页面或等待页面加载完成之后再预览！");

            // NodeId is already known to be non-null, so the SuperordinateId fallback is not
            // reached here.
            int nodeId = model.NodeId ?? SuperordinateId;
            bool authorizeByDetail = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Details");

            //如果当前后台用户拥有未审核内容授权，则不受节点权限的约束
            if (model.Status != Status.NotApprove && !authorizeByDetail)
            {
                //没有预览权限
                return ErrorMessage(NodePermissionErrorMessage);
            }
            // Not-approved items are gated by the site-level NotApproveList right instead of the
            // node's Details right.
            if (model.Status == Status.NotApprove && !purviewHelper.SiteAuthorize(ModuleName, "BaseContent", "NotApproveList"))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            // The null-forgiving operator means the code relies on a node existing for this id.
            Node node = contentNodeLogic.GetEntity(c => c.NodeId == model.NodeId)!;
            // With no mold on the node this is null, and the mold segment of the jump URL becomes
            // empty.
            var contentMold = node.MoldId != null ? ContentMoldLogic.GetEntity(node.MoldId.Value) : null;
            var extendFields = contentExtendFieldLogic.GetMany(x => x.MoldId == node.MoldId).ToList();
            model.ExtendContent = ExtendContentBinder.ExtendContentBind(extendFields);

            if (!String.IsNullOrEmpty(model.LinkUrl))
            {
                string url = contentRouteUrlHelperExtend.ContentUrl(model);
                // Encoding the URL keeps any quote inside it from ending the string literal in the
                // generated script.
                return JavaScript("window.open('" + JavaScriptEncoder.Default.Encode(url ?? string.Empty) + "');");
            }

            //过滤掉没有权限的自定义字段，防止没有权限的自定义字段被预览出来
            FilterModelByFieldPermission(model);
            // Field filtering and this clearing both happen before the model is stored, so they
            // shape the cached preview data.
            model.GlobalDepartment = null;
            //临时缓存需要显示的内容
            string token = temporaryPreviewDataLogic.AddPreviewData(model);

            model.Node = node;
            const string import = "~/contentmanage/";
            // A site URL of "/site/" gives "/site/contentmanage/", because TrimEnd prevents a
            // doubled slash.
            var tag = import.Replace("~/", siteHelperBusiness.GetSiteUrl(node.SiteId).TrimEnd('/') + "/");
            // For a mold type named Article, node 5 and content 12, this yields
            // ".../contentmanage/article/index?nodeid=5&contentid=12&pageid=1&...&token=<token>".
            string jumpUrl = Url.Content(tag + contentMold?.MoldType.ToString().ToLower() + "/index?nodeid=" + model.NodeId + "&contentid=" + model.ContentId + "&pageid=1&ispreview=true&istemporarypreviewdata=true&token=" + token);
            return JavaScript("window.open('" + JavaScriptEncoder.Default.Encode(jumpUrl ?? string.Empty) + "');");
        }

        /// <summary>
        /// 副页头位置的提示页面。
        /// </summary>
        /// <returns></returns>        
        public ActionResult EmptyDetails()
        {
            return View("~/Admin/Views/Empty/Empty.cshtml");
        }

    }
}
