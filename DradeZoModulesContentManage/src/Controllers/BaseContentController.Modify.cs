/*
 * Handles a signed-in user's editing of content they contributed, inside the generic content
 * controller. The GET Modify checks contribute permission and ownership, then copies the stored
 * item into a new instance. It prepares extend fields for the node's mold and renders a template
 * chosen from the model type. The POST Modify repeats those checks and limits which status changes
 * are allowed. It cleans encoded title text, may auto-approve, filters fields by permission,
 * validates and saves, and sends a notification when the item moves into pending audit. ChangeNode
 * works out whether moving to another node needs a different mold's submission page, and if so
 * puts the serialized model into session under a new key.
 */
using AutoMapper;
using System;
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Newtonsoft.Json;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Data;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.AspNetCore.Routing;
using DradeZo.Foundation.MediatR;
using DradeZo.Modules.Administration.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>
    /// 功能：内容控制器
    /// </summary>
    /// <typeparam name="TModel">内容类型</typeparam>
    /// <typeparam name="TService">逻辑类型</typeparam>
    public partial class BaseContentController<TModel, TService, TLogic> : FrontController
        where TModel : class, IContent, new()
        where TService : ContentBaseService<TModel>
        where TLogic : BaseContentLogic<TModel>
    {
        [HttpGet]
        [UserLoginAuthentication]
        public virtual ActionResult Modify(int id)
        {
            // A missing contribute permission and content owned by someone else both return
            // NotFound, so the response looks the same in either case.
            if (!contentBaseService.CheckUserContributePermission())
            {
                return NotFound();
            }
            TModel currentContent = ContentBaseLogic.GetEntity(id);
            if (currentContent == null || currentContent.UserId != userProvider.GetCurrentUserId())
            {
                return NotFound();
            }

            // pos and pageIndex come from the request and default to MySubmission and 1. They are
            // handed to the view as they are.
            ViewBag.Pos = Request.Get("pos") ?? "MySubmission";
            ViewBag.PageId = Request.Get("pageIndex") ?? "1";

            ViewBag.ModelName = typeof(TModel).Name;
            ViewBag.ManagePath = SecurityConfig.Instance.ManagePath;
            ViewBag.DisplayStatus = ContentBaseLogic.GetStatusDisplayText(currentContent);
            // This reads the same pos key as ViewBag.Pos but uses a different default,
            // MySubmissionList.
            ViewBag.NodeIdentifier = Request.Get("pos") ?? "MySubmissionList";
            ViewBag.Enable = HasEditPermission(currentContent);
            ViewBag.EditState = EditState.Modify;

            //克隆一个实例并将 currentContent 复制到克隆后的实例中
            TModel item = new TModel();
            // A TModel-to-TModel map copies the mapped members of currentContent into a new
            // instance, so later changes such as extend-content initialisation land on item and
            // not on the object GetEntity returned. The configuration is rebuilt on every request.
            var mapperConfiguration = new MapperConfiguration(cfg => cfg.CreateMap<TModel, TModel>());
            var mapper = mapperConfiguration.CreateMapper();
            item = mapper.Map(currentContent, item);

            // This assumes the content has a NodeId and its node has a MoldId, because .Value is
            // read on both without a check.
            var node = nodeLogic.GetEntity(currentContent.NodeId!.Value);

            #region 扩展字段数据处理

            var extendFieldBaseService = contentManageExtendFieldService;
            var extendFields = extendFieldBaseService.GetContentExtendFields(node.MoldId!.Value).ToList();
            ViewBag.extendFields = extendFields;
            // Extend-field injection and ExtendContent initialisation run only when the mold
            // defines at least one field.
            if (extendFields.Any())
            {
                extendFieldBaseService.InjectExtendFieldList(extendFields);
                item.ExtendContentObject.InitExtendContent(extendFields, item.ExtendContent);
                extendFieldBaseService.InjectExtendFieldAttributeList(ViewData, extendFields);
            }
            #endregion

            // For a model type named Article, the path is "_Common/ContentManage/Article/我的投稿-"
            // plus the display name plus "编辑页.cshtml".
            return TemplateView("_Common/ContentManage/" + typeof(TModel).Name + @"/我的投稿-" + GetModelDisplayName(typeof(TModel)) + @"编辑页.cshtml", item, true);
        }

        /// <summary>
        /// 修改内容
        /// </summary>
        /// <param name="model">当前生成的模型对象</param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ModifyAction]
        [UserLoginAuthentication]
        public virtual ActionResult Modify(TModel model, string pos = "MySubmissionList")
        {
            if (!contentBaseService.CheckUserContributePermission())
            {
                return NotFound();
            }

            // Ownership is checked against the stored record's UserId, not against anything in the
            // posted model.
            var currentContent = ContentBaseLogic.GetEntity(model.ContentId);
            if (currentContent == null || currentContent.UserId != userProvider.GetCurrentUserId())
            {
                return NotFound();
            }
            // pos is filtered before it is placed into the alert script and used to pick the list
            // action.
            pos = pos.FilterUrlXss();

            #region 增加权限控制

            // Both the stored status and the requested status must be Draft, 0 or NotApprove, and
            // edit permission must also hold. For example, stored Approve with requested Draft is
            // rejected.
            if (((currentContent.Status == Status.Draft || currentContent.Status == 0 || currentContent.Status == Status.NotApprove)
                 && (model.Status == Status.Draft || model.Status == 0 || model.Status == Status.NotApprove)) == false
                || HasEditPermission(currentContent) == false)
            {
                // A script is written to the response and a list result is still returned. The
                // comparison ignores case, and any pos other than mysubmissionlist leads to
                // MyDraftList.
                Response.WriteAsync("<script>alert('您无权限执行此操作!');window.location.href='/user/" + typeof(TModel).Name + "/" + pos + "';</script>");
                return pos.ToLower() == @"mysubmissionlist" ? MySubmissionList(null) : (ActionResult)MyDraftList(null);
            }

            #endregion 增加权限控制

            // Encoded angle brackets become full-width characters instead of being decoded to <
            // and >, and &amp; becomes a plain ampersand. The order matters: "&amp;lt;" is left
            // alone by the first two replacements and ends up as "&lt;", not "＜".
            model.Title = model.Title?.Replace("&lt;", "＜").Replace("&gt;", "＞").Replace("&amp;", "&");
            if (model.Subheading != null)
            {
                model.Subheading = model.Subheading.Replace("&lt;", "＜").Replace("&gt;", "＞").Replace("&amp;", "&");
            }
            if (model.TitleIntact != null)
            {
                model.TitleIntact = model.TitleIntact.Replace("&lt;", "＜").Replace("&gt;", "＞").Replace("&amp;", "&");
            }

            #region 如果节点允许自动审核将状态改为已通过

            // This uses the posted NodeId. A status of 0 becomes Approve, with a timestamp, when
            // either the node or the current user allows auto-approval.
            var node = nodeService.GetEntity(n => n.NodeId == model.NodeId.Value);
            if ((int)model.Status == 0 && (node.UserContributeAutoApprove || userProvider.CheckUserContributeAutoApprove(userProvider.GetCurrentUserId())))
            {
                model.Status = Status.Approve;
                model.StatusUpdateTime = DateTime.Now;
            }

            #endregion 如果节点允许自动审核将状态改为已通过

            #region 过滤

            // Filtering runs after the auto-approve step and before ModelState is checked.
            FilterModelByFieldPermission(model);

            #endregion 过滤

            if (!ModelState.IsValid)
            {
                //不加上这段话，当JS验证出现问题时会无法定位到错误所在，并弹出对话框
                return ValidationErrorResult();
            }

            model.UpdateTime = DateTime.Now;
            model.AutoSync = false;
            // SubmissionTime and the notification apply only when the status actually changes to
            // PendingAudit. Saves that leave the status unchanged skip both.
            if (model.Status != currentContent.Status && model.Status == Status.PendingAudit)
            {
                // The submission check uses the stored node, not the posted NodeId.
                var curNode = nodeService.GetEntity(currentContent.NodeId!.Value);
                if (CheckUserGroupSubmission(curNode) == false)
                {
                    Response.WriteAsync("<script>alert('该节点已关闭投稿功能，无法投稿!');window.location.href='/user/" + typeof(TModel).Name + "/" + pos + "';</script>");
                    return pos.ToLower() == @"mysubmissionlist" ? MySubmissionList(null) : (ActionResult)MyDraftList(null);
                }

                model.SubmissionTime = DateTime.Now;
                ContentBaseLogic.Modify(model);
                ContentManageNotify(model, true);
            }
            else
            {
                ContentBaseLogic.Modify(model);
            }

            //跳回指定的页面
            string tempPos = this.Request.Get("pos");
            // The redirect reads the raw pos from the request, not the filtered parameter.
            // MySubmission gets the content id and every other target gets pageIndex.
            return tempPos == @"MySubmission" ? this.RedirectToAction(tempPos, new { id = model.ContentId }) : this.RedirectToAction(tempPos, new { pageIndex = this.Request.Get("pageIndex") });
        }

        /// <summary>
        /// 更改节点
        /// </summary>
        /// <param name="model">当前生成的模型对象</param>
        /// <param name="newNodeId">新节点Id</param>
        [ExcludeActionLog]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        [HttpPost]
        public ActionResult ChangeNode(TModel model, int newNodeId = 0)
        {
            Node oldNode = null;
            Node newNode = null;
            // The Node navigation property is cleared, and the old node is loaded only when the
            // posted NodeId is positive.
            if (model.NodeId != null && model.NodeId > 0)
            {
                model.Node = null;
                oldNode = nodeLogic.GetEntity(n => n.NodeId == model.NodeId);
                FilterModelByFieldPermission(model);
            }
            if (newNodeId > 0)
            {
                model.NodeId = newNodeId;
                newNode = nodeLogic.GetEntity(n => n.NodeId == model.NodeId);
                model.Node = newNode;
            }
            // If both nodes share a mold, or neither lookup ran (for example NodeId is null and
            // newNodeId is 0, so both are null), an empty string is returned.
            if (oldNode?.MoldId == newNode?.MoldId)
            {
                /**
                 * 如果移动到另一个模型的节点，则返回新页面的url，
                 * 如果移动到同一个模型的节点，则返回空页面
                 */
                return Json(new OutputData<string>(string.Empty));
            }

            // The "N" format gives 32 hex digits with no hyphens. The session key also includes
            // the type name and type GUID, and the same key is sent in the returned URL.
            string key = Guid.NewGuid().ToString("N");
            string dataKey = string.Format("Power::{0}::{1}::{2}", typeof(TModel).Name, typeof(TModel).GUID, key);
            string url = Url.Action("OnlineSubmission", new { key = key, isInternal = true, nodeId = newNodeId });
            // Ignoring reference loops stops serialization from failing if the attached Node
            // refers back to objects already being written.
            var jsonSetting = new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore };
            HttpContext.Session.SetString(dataKey, JsonConvert.SerializeObject(model, jsonSetting));
            return Json(new OutputData<string>(url));
        }
    }
}
