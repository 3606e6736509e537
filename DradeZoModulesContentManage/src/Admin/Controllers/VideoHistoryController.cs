/*
 * Serves the admin change-history page for one video. HistoryList decides from the video's status,
 * the request's page source and list type whether the caller may see it, then hands off to
 * HistoryListView. That method loads the video, its node and extend fields into ViewBag and builds
 * the opening "who created it and when" line. It then turns raw audit step fields in each history
 * entry into display text before the newest-first list goes to the view.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// Admin controller for video history records; the permission checks and view data below
    /// replace the generic history behaviour of its base.
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
	/// <summary>
	/// 视频历史控制器
	/// 视频历史控制器
	/// </summary>
    public class VideoHistoryController : AdminHistoryController<VideoHistory, VideoHistoryLogic>
    {
        /// <summary>
        /// Error text returned by every failed permission check in HistoryList.
        /// </summary>
        protected const string NodePermissionErrorMessage = "没有相关的操作权限！";
        private readonly AuditProcessStepLogic auditProcessStepLogic;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;
        private readonly NodeLogic nodeLogic;
        private readonly VideoLogic videoLogic;
        private readonly IManagerProvider managerProvider;
        private readonly IUserProvider userProvider;
        private readonly PurviewHelper purviewHelper;
        private readonly NodeInformationPermissionHelper nodeInformationPermissionHelper;

        public VideoHistoryController(VideoHistoryLogic logic, 
			AuditProcessStepLogic auditProcessStepLogic, 
			ContentExtendFieldLogic contentExtendFieldLogic, 
			NodeLogic nodeLogic, 
			VideoLogic videoLogic, 
			IManagerProvider managerProvider, 
			IUserProvider userProvider, 
			ILogger<VideoHistoryController> logger, 
			PurviewHelper purviewHelper, 
			NodeInformationPermissionHelper nodeInformationPermissionHelper)
            : base(logic,(ILogger<AdminHistoryController<VideoHistory, VideoHistoryLogic>>)logger)
        {
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            this.nodeLogic = nodeLogic;
            this.videoLogic = videoLogic;
            this.managerProvider = managerProvider;
            this.userProvider = userProvider;
            this.purviewHelper = purviewHelper;
            this.nodeInformationPermissionHelper = nodeInformationPermissionHelper;
        }

        #region HistoryList Actions

        [HttpGet]
        [AdminAuthorize("BaseContent", "Manage")]
        public override ActionResult HistoryList(int id)
        {
            // The node permission helper checks a list of content ids, so the single id is wrapped
            // in one.
            var ids = new List<int>();
            ids.Add(id);

            var modeldata = videoLogic.GetEntity(id);
            #region 权限判断            
            // Both sides are lowercased, so "MyWorkbench" or "myworkbench" selects the workbench
            // branch. A missing query value gives null and never matches.
            var pagesourcetype=Request.Get("pagesourcetype")?.ToLower();
            var workbenchsourcevalue = Enum.GetName(typeof(PageSourceType), PageSourceType.MyWorkbench).ToLower();
            switch (modeldata.Status)
            {
                // Deleted videos are gated only by the site-level DeletedList right, not by node
                // permissions.
                case Status.Deleted:
                    if (!purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "DeletedList"))
                    {
                        return Error(NodePermissionErrorMessage);
                    }
                    break;
                // A video opened from the workbench is checked by node-level History permission.
                // Otherwise, a holder of the site NotApproveList right passes only when
                // managelisttype is exactly "ContentRejection", and anyone else falls back to the
                // node-level check.
                case Status.NotApprove:
                    if (pagesourcetype == workbenchsourcevalue)
                    {
                        if (!nodeInformationPermissionHelper.AuthorizeByContentIds<Video>(ids, "History"))
                        {
                            return Error(NodePermissionErrorMessage);
                        }
                        break;
                    }
                    else
                    {
                        if (purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "NotApproveList"))
                        {
                            var managelisttype = Request.Get("managelisttype");
                            if (string.IsNullOrEmpty(managelisttype) || managelisttype != "ContentRejection")
                            {
                                return Error(NodePermissionErrorMessage);
                            }

                        }
                        else if (!nodeInformationPermissionHelper.AuthorizeByContentIds<Video>(ids, "History"))
                        {
                            return Error(NodePermissionErrorMessage);
                        }
                        break;
                    }
                // Every other status uses node-level History permission on this video's content
                // id.
                default:
                    if (!nodeInformationPermissionHelper.AuthorizeByContentIds<Video>(ids, "History"))
                    {
                        return Error(NodePermissionErrorMessage);
                    }
                    break;
            }
            #endregion

            return HistoryListView(id);
        }

        /// <summary>
        /// An empty viewName renders the default view; any other value names the view that receives
        /// the same history list.
        /// </summary>
        protected override ActionResult HistoryListView(int id, string viewName = "")
        {
            var model = videoLogic.GetEntity(id);
            var createUserNickName = managerProvider.GetAdministratorNickNameByAdminName(model.Inputter, false);

            var metaData = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(Video));
            ViewBag.MetaData = metaData;
            ViewBag.Title = model.Title;

            // A video without a NodeId has no node. Its mold id then comes from parsing the name
            // of the entity's runtime base type as a MoldType member, and the audit rewriting
            // further down is skipped.
            var node = model.NodeId != null ? nodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value) : null;
            var moldId = node?.MoldId ?? (int)Enum.Parse(typeof(MoldType), model.GetType().BaseType?.Name);
            ViewBag.ExtendFieldList = contentExtendFieldLogic.GetMany(x => x.MoldId == moldId).ToList();
            ViewBag.ModelData = model;

            var addState = string.Empty;
            // The word after the time says how the video arrived. With SourceId 5, NodeId 3, no
            // SourceSiteId and SourceType Push it reads " 推送", and with Submit " 报送". If any
            // condition fails it reads " 创建".
            if (model.SourceId > 0 && ((model.NodeId > 0 && model.SourceSiteId == null) || (model.SiteInterfaceId != null && model.SiteInterfaceId > 0)) && (model.SourceType == SourceType.Push || model.SourceType == SourceType.Submit))
            {
                addState = " " + (model.SourceType == SourceType.Push ? "推送" : "报送");
            }
            else
            {
                addState = " 创建";
            }



            // History entries are matched by SourceId against the video id and sorted newest
            // first.
            var list = Logic.GetMany(d => d.SourceId == id).OrderByDescending(n => n.SubmitTime).ToList();
            // The newest entry whose Details mention CreateTime is removed from the list. Its
            // NewData.CreateTime replaces the video's own CreateTime in the opening line, so that
            // entry is shown as the creation time rather than as a change.
            var vcCreateModel = list.Where(x => x.Details.Contains("CreateTime")).FirstOrDefault();
            var createtime = model.CreateTime.ToString("yyyy-MM-dd HH:mm");
            if (vcCreateModel != null)
            {
                list.Remove(vcCreateModel);
                var vcdetailsdata = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(vcCreateModel.Details);
                var vcnewdata = vcdetailsdata["NewData"];
                createtime = vcnewdata["CreateTime"].ToString();
            }
            //用户组历史中显化AdminInformation.user(用户)
            if (model.UserId != 0)
            {
                var user = userProvider.GetUserByUserId(model.UserId);

                // If the user id resolves, the user's nickname is shown. Otherwise the text comes
                // from ModuleDisplayName for UserManage, or an empty string if that returns null.
                var userNickName = user != null ? user.NickName : DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员") ?? "";
                ViewBag.BeginText = userNickName + " 于 " + createtime + addState;
            }
            else
            {
                // Without a front-end user, the opening line uses the administrator nickname
                // looked up from Inputter.
                ViewBag.BeginText = createUserNickName + " 于 " + createtime + addState;
            }

            // Audit step fields are translated only when the video's node has an audit process;
            // otherwise entries reach the view as stored.
            if (node?.AuditProcessId != null)
            {
                foreach (var historyData in list)
                {
                    var historyDetailsData = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(historyData.Details);
                    var newData = historyDetailsData["NewData"];
                    var oldData = historyDetailsData["OldData"];
                        //判断历史中是否有包含的信息
                    if (newData.ContainsKey("AuditProcessStepStatus"))
                    {
                        //这里不要显示出“审核步骤状态”字段只要显示出ToolTip文本即可
                        var newStatusDisplayText = auditProcessStepLogic.GetAuditProcessStepStatusDisplayText(node.AuditProcessId.Value,
                            (Status)Enum.Parse(typeof(Status), newData["Status"].ToString()),
                            int.Parse(newData["AuditProcessStepStatus"].ToString()),
                            (bool)newData["IsNotApprove"]);
                        // After the display text is computed, the raw step number and rejection
                        // flag are no longer needed by the view.
                        newData.Remove("AuditProcessStepStatus");
                        newData.Remove("IsNotApprove");
                        // A display text already stored in the entry wins. The computed one is
                        // written only when the key is missing, null or empty.
                        if (!(newData.ContainsKey("AuditProcessStepStatusDisplayText") && newData["AuditProcessStepStatusDisplayText"] != null) || string.IsNullOrEmpty(newData["AuditProcessStepStatusDisplayText"].ToString()))
                        {
                            newData["AuditProcessStepStatusDisplayText"] = newStatusDisplayText;
                        }

                        // OldData is read without key checks, so it must carry the same Status,
                        // AuditProcessStepStatus and IsNotApprove keys as NewData.
                        var oldStatusDisplayText = auditProcessStepLogic.GetAuditProcessStepStatusDisplayText(node.AuditProcessId.Value,
                           (Status)Enum.Parse(typeof(Status), oldData["Status"].ToString()),
                           int.Parse(oldData["AuditProcessStepStatus"].ToString()),
                           (bool)oldData["IsNotApprove"]);
                        oldData.Remove("AuditProcessStepStatus");
                        oldData.Remove("IsNotApprove");
                        if (!(oldData.ContainsKey("AuditProcessStepStatusDisplayText") && oldData["AuditProcessStepStatusDisplayText"] != null) || string.IsNullOrEmpty(oldData["AuditProcessStepStatusDisplayText"].ToString()))
                        {
                            oldData["AuditProcessStepStatusDisplayText"] = oldStatusDisplayText;
                        }

                        // The rewritten dictionaries are serialized back into Details on the
                        // in-memory entity, so the view sees the translated fields.
                        historyData.Details = JsonConvert.SerializeObject(historyDetailsData);
                    }
                }
            }

            return string.IsNullOrEmpty(viewName) ? View(list) : View(viewName, list);
        }

        #endregion HistoryList Actions
    }
}
