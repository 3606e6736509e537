/*
 * Handles the create form and the "save as new item" posts for content admin controllers.
 * GetMoldTypeByNodeId turns a node into its content mold type as text. Create builds the create
 * form, can restore an item kept in the session when the user switches node, runs the edit and
 * create hooks, then picks the create view from the node's mold. SaveAsNewItem and
 * SaveAsNewItemByDraft prepare a posted model with a status, strip push attributes and pass it to
 * the Create POST action.
 */
using System;
using System.Text;
using System.Web;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理页面父控制器
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 根据栏目获取栏目对应的内容类型id
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        [HttpGet]
        public string GetMoldTypeByNodeId(int nodeId)
        {
            Node node = contentNodeLogic.GetEntity(nodeId);
            // Only content nodes have a mold, so any other node type yields null.
            if (node.NodeType != NodeType.Content)
            {
                return null;
            }
            return ContentMoldLogic.GetEntity(c => c.MoldId == node.MoldId).MoldType.ToString();
        }

        /// <summary>
        /// 创建时获取编辑状态
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        [NodePermissionSetPermission("SuperordinateId", Purview = "Edit", IsCategoryId = true)]
        public override ActionResult Create()
        {
            ViewData["managePath"] = SecurityConfig.Instance.ManagePath;
            ViewBag.EditState = EditState.Create;
            int nodeId = SuperordinateId;  //页面所在栏目id
            TModel model = new TModel();
            string isChangeNode = Request.Get("isChangeNode");
            string cacheKey = Request.Get("cacheKey");
            // Convert.ToBoolean accepts only "true" or "false" (any case), so other non-empty
            // values throw; the restore also needs a cacheKey that has a session entry.
            if (!string.IsNullOrEmpty(isChangeNode) && Convert.ToBoolean(isChangeNode))
            {
                if (!string.IsNullOrEmpty(cacheKey))
                {
                    var oldItemStr = HttpContext.Session.GetString(cacheKey);
                    if (oldItemStr != null)
                    {
                        TModel oldItem = Logic.ConvertObject<TModel>(oldItemStr, true);
                        if (oldItem != null)
                        {
                            // The node is loaded before NodeId is cleared, so its id can be put
                            // back after BeforeChangeNode runs with a zero NodeId.
                            Node node = contentNodeLogic.GetEntity(oldItem.NodeId.Value);
                            oldItem.NodeId = 0;
                            BeforeChangeNode(oldItem, node, true);
                            oldItem.NodeId = node.NodeId;
                            model = oldItem;
                            ViewBag.IsChangeNode = true;
                        }
                    }
                }
            }
            // Runs after any restore, so both restored and fresh models get the page's node id.
            ModelTypeData.SetSuperordinateIdValue(model, nodeId);
            OnEditExecuting(model);
            OnCreateExecuting(model);
            ViewBag.ControllerName = "BaseContent";
            bool islink = Convert.ToBoolean(Request.Get("islink"));
            // The edit and create hooks run first and may already set PageTitle; only then is a
            // default title built.
            if (ViewBag.PageTitle == null)
            {
                string ModelDisplayName = GetModelDisplayName();
                // For a link item the display name gets the word for "link" prepended.
                ModelDisplayName = islink ? "链接" + ModelDisplayName : ModelDisplayName;
                ViewBag.ModelDisplayName = ModelDisplayName;
                ViewBag.PageTitle = GetCreatePageTitle(ModelDisplayName);
            }
            // NodeId.Value throws if the model still has no node id at this point.
            var contentNode = contentNodeLogic.GetEntity(model.NodeId.Value);
            // Site 1 gets a fixed department name; every other site uses its own site name.
            model.Department = SiteContext.Current.SiteId == 1 ? "电子政务办" : siteLogic.CurrentSite().SiteName;
            // The mold is null when the node is missing or has no mold, and its view path is then
            // passed on as null.
            ContentMold mold = contentNode?.MoldId != null ? ContentMoldLogic.GetEntity(contentNode.MoldId.Value) : null;
            return GetViewResult(mold?.CreateViewPath, "Create", model, nodeId);
        }

        /// <summary>
        /// 保存到新数据
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public ActionResult SaveAsNewItem(TModel model)
        {
            // This action saves the copy as pending audit; the draft action below uses Draft.
            HandSaveAsNewItemModel(model, Status.PendingAudit);
            model = Logic.CleanPushAttribute(model);
            var result = Create(model);
            // A missing flag counts as "false"; lowering the text first makes "TRUE" match as
            // well.
            string showPageSide = Request.Query("showPageSide") ?? "false";
            if (string.Equals(showPageSide?.ToLower(), "true", StringComparison.Ordinal))
            {
                if (result is MessageResult message)
                {

                    string pagesourcetype = Request.Query("pagesourcetype");
                    // ContentId is read after Create has run, so the message's URL opens the
                    // Details page of the new item and keeps the side panel and page source
                    // settings.
                    message.Url = Url.AdminAction("Details", new { id = model.ContentId, pagesourcetype, showPageSide }, true);
                }
            }
            return result;
        }

        /// <summary>
        /// 保存到新数据为草稿状态
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public ActionResult SaveAsNewItemByDraft(TModel model)
        {
            HandSaveAsNewItemModel(model, Status.Draft);
            model = Logic.CleanPushAttribute(model);
            // Unlike SaveAsNewItem, the draft save returns Create's result unchanged, with no side
            // panel redirect.
            return Create(model);
        }
    }
}
