using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.PetitionPush;
using DradeZo.Foundation.Security;
using System.Web;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 所有需要分类的内容控制器的基类
    /// 如文章管理、图片管理、软件管理
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class,IContent, new()
        where TLogic:BaseContentLogic<TModel>        
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, Data.ContentManageDbContext>
    {
        /// <summary>
        /// 返回知识库检索的View
        /// </summary>
        /// <returns></returns>
        [NotSiteConstraintDataPurviewAttribute, AllowAnyRoleAttribute, HttpGet]
        public ActionResult KnowledgeRepositoryRetrieval()
        {
            // A missing value counts as false. Any value other than true or false (case ignored)
            // makes bool.Parse throw.
            ViewBag.ShowNodeData = bool.Parse(Request.Get("ShowNodeData") ?? "false");
            ViewBag.IsContainSearchItem = knowledgeRepositorySearchProvider.ContainSearchItem();
            if (ViewBag.ShowNodeData)
            {
                string superordinateId = Request.Get("superordinateId");
                ViewBag.NodeId = superordinateId;
                ViewBag.MoldId = Request.Get("moldId");
            }

            ViewBag.Keyword = Request.Get("keyword") ?? string.Empty;
            return View(new KnowledgeRepositorySelectedViewModel());
        }

        /// <summary>
        /// 通过知识库返回关联文章的API
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public JsonNetResult GetRelatedContent()
        {
            // A missing id converts to 0, and a non-numeric id throws a FormatException.
            int moldId = Convert.ToInt32(Request.Get("moldId"));
            int contentId = Convert.ToInt32(Request.Get("contentId"));
            var model = relatedContentRelationLogic.GetRelatedContent(moldId, contentId);
            return JsonNet(model);
        }

        /// <summary>
        /// 验证是否有删除文档编辑权限
        /// </summary>
        /// <param name="contentId">文档编号</param>
        /// <param name="nodeId">栏目编号</param>
        /// <returns></returns>
        [NotSiteConstraintDataPurviewAttribute,HttpGet]
        public bool DeleteContentPermission(int contentId, int nodeId)
        {
            // Only an existing item with a nonzero ActualContentId in this category that is past
            // Draft needs the category delete right. Drafts and items not found are always
            // deletable.
            var item = Logic.GetEntityAsNoTracking(c => c.ActualContentId > 0 && c.ActualContentId == contentId && c.NodeId == nodeId);
            if (item != null && (item.Status != Status.Draft))
            {
                return contentNodeLogic.GetDeletePermission(nodeId);
            }
            return true;
        }

        /// <summary>
        /// 获取新建文档时栏目树形结构
        /// </summary>
        [NotSiteConstraintDataPurviewAttribute, DisableValidateAntiForgeryToken]
        public JsonResult GetCreateTreeListItems()
        {
            string strNodeId = Request.Query("superordinateid");
            // Stays 0 when superordinateid is absent, and then the entry whose TreeParentNodeId is
            // 0 is the one checked.
            int nodeId = 0;
            if(!string.IsNullOrEmpty(strNodeId))
            {
                nodeId = int.Parse(strNodeId);
            }
            Node node = contentNodeLogic.GetEntity(nodeId);
            ContentMold mold = (node != null && node.MoldId != null) ? ContentMoldLogic.GetEntity(node.MoldId.Value) : null;
            // With no section, or a section with no mold, the model type gives the tree, as on the
            // create page.
            MoldType moldType = mold != null ? mold.MoldType : (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);

            // Single and Link category types are left out of the tree offered for new items.
            List<NodeType> typeToExclude = new List<NodeType> { NodeType.Single, NodeType.Link };
            var data = nodeLogicHelper.GetTreeMoldNodesForContentAddMoveCopyToNode(SiteContext.Current.SiteId, moldType, true, "Edit", typeToExclude).ToList();
            data = AddRootNode(data);
            var checkedNode = data.Where(x => x.TreeParentNodeId == nodeId).FirstOrDefault();//优先选中的节点
            if (checkedNode != null)
            {
                checkedNode.Checked = true;
            }

            return Json(data);
        }

        /// <summary>
        /// 获取修改文档时栏目树形结构
        /// </summary>
        [NotSiteConstraintDataPurviewAttribute, DisableValidateAntiForgeryToken]
        public JsonResult GetModifyTreeListItems()
        {
            string strNodeId = Request.Query("superordinateid");
            string strContentId = Request.Query("id");
            int nodeId = 0;
            Node node = null;
            ContentMold mold = null;
            // A content id takes precedence over superordinateid, and the item's own category
            // becomes the preselected node. A superordinateid of "0" is treated as absent.
            if (!string.IsNullOrEmpty(strContentId))
            {
                int contentId = int.Parse(strContentId);
                TModel contentModel = Logic.GetEntity(contentId);
                node = contentNodeLogic.GetEntity(contentModel.NodeId.Value);
                nodeId = node.NodeId;
                mold = node.MoldId != null ? ContentMoldLogic.GetEntity(node.MoldId.Value) : null;
            }
            else if (!string.IsNullOrEmpty(strNodeId) && strNodeId != "0")
            {
                nodeId = int.Parse(strNodeId);
                node = contentNodeLogic.GetEntity(nodeId);
                mold = (node != null && node.MoldId != null) ? ContentMoldLogic.GetEntity(node.MoldId.Value) : null;
            }
            // With no mold the model type gives the tree, as on the modify page.
            MoldType moldType = mold != null ? mold.MoldType : (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
            var data = nodeLogicHelper.GetTreeMoldNodesForContentAddMoveCopyToNode(SiteContext.Current.SiteId, moldType, true, "Edit", null, node != null ? node.NodeId.ToString() : null).ToList();
            var checkedNode = data.Where(x => x.TreeParentNodeId == nodeId).FirstOrDefault();//优先选中的节点
            if (checkedNode != null)
            {
                checkedNode.Checked = true;
            }

            return Json(data);
        }

        /// <summary>
        /// 验证是否有文档编辑权限
        /// </summary>
        /// <param name="nodeId">栏目编号</param>
        /// <returns></returns>
        [NotSiteConstraintDataPurviewAttribute, HttpGet]
        public bool EditContentPermission(int nodeId)
        {
            return contentNodeLogic.GetEditPermission(nodeId);
        }
        
        /// <summary>
        /// 通过的审核流程
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AuditProcessApprove(int id,bool isRelease=false)
        {
            // A false result is shown as the audit status having changed in the meantime, and the
            // user is asked to reload. With isRelease the item gets final approval and is
            // published.
            if (AuditProcessPermission(id, isRelease))
            {
                if (isRelease)
                {
                    return SuccessMessage("已将审核状态设置为终审通过并发布！");
                }
                else
                {
                    return SuccessMessage("审核通过！");
                }
            }
            else
            {
                return WarningMessage("审核状态已发生改变，请刷新页面后重试！",string.Empty);
            }
        }

        /// <summary>
        /// 在列表详情页面通过的审核流程
        /// </summary>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AuditProcessApproveOnDetails(int id, bool isRelease = false)
        {
            if (AuditProcessPermission(id, isRelease))
            {
                // The Details redirect keeps id, pagesourcetype and showPageSide, so the page
                // reopens in the same layout. showPageSide defaults to "false".
                string showPageSide = Request.Query("showPageSide") ?? "false";
                string pagesourcetype = Request.Get("pagesourcetype");
                if (isRelease)
                {
                    return SuccessMessage("已将审核状态设置为终审通过并发布！", Url.AdminAction("Details", new { id, pagesourcetype, showPageSide }), true);
                }
                else
                {
                    return SuccessMessage("审核通过！", Url.AdminAction("Details", new { id, pagesourcetype, showPageSide }), true);
                }
            }
            else
            {
                return WarningMessage("审核状态已发生改变，请刷新页面后重试！", string.Empty);
            }
        }

        /// <summary>
        /// 未通过审核流程的Details
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult AuditProcessNotApproveDetails(int id)
        {
            TModel model = Logic.GetEntity(id);
            // The category range check runs before any audit data is read, so users outside the
            // range see only the error message.
            if (!Logic.IsPermissionContentRange(model))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            // When no step status is found, ViewBag.HtmlCode is not set and the view gets no
            // return options.
            var stepStatus = auditProcessStepLogic.GetAuditProcessStepStatus(model.NodeId.Value);
            if (stepStatus != null)
            {
                Node node = contentNodeLogic.GetEntity(model.NodeId.Value);
                var stepList = auditProcessStepLogic.GetMany(x => x.AuditProcessId == node.AuditProcessId.Value);
                // Keeps the steps at or below the highest current status, in reverse of the order
                // stepList holds them, so the options are built from the last of those steps back
                // to the first.
                var retreatStepList = stepList.Where(a => a.AuditProcessStepStatus <= stepStatus.Max()).Reverse();
                string htmlCode = string.Empty;
                foreach (var item in retreatStepList)
                {
                    // Status 0 has no lower step to return to, so it gets no option.
                    if (item.AuditProcessStepStatus == 0) continue;
                    // The label names the nearest earlier step in stepList with a lower status,
                    // while the option value is the item's own status. Example: with steps 0, 1, 2
                    // in that order, the option for step 2 has value 2 and shows the name of step
                    // 1.
                    string retreatContentTxt = stepList.Last(x => x.AuditProcessStepStatus < item.AuditProcessStepStatus).AuditProcessStepName;
                    htmlCode += "<option id=\"step" + item.AuditProcessStepStatus.ToString() + "\" value=\"" + item.AuditProcessStepStatus.ToString() + "\">退回" + retreatContentTxt + "</option>";
                }
                ViewBag.HtmlCode = htmlCode;
            }
            ViewBag.ContentId = id;
            return View();
        }
    }
}
