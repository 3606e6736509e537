/*
 * Serves the admin history page for a photo item. HistoryList picks a permission rule from the
 * item's status and request parameters, then HistoryListView loads the item and its history
 * records for the view. The view step builds an opening "who created it, when, how" line and
 * removes the creation record from the list. For items in a node with an audit process, it also
 * rewrites raw audit step codes in each record's JSON details into display text.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 图片管理-历史记录控制器
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class PhotoHistoryController :
        AdminHistoryController<PhotoHistory, PhotoHistoryLogic>
    {
        #region 字段

        private readonly AuditProcessStepLogic auditProcessStepLogic;

        private readonly NodeLogic nodeLogic;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;
        private readonly PhotoLogic photoLogic;

        private readonly IManagerProvider managerProvider;
        private readonly IUserProvider userProvider;
        private readonly PurviewHelper purviewHelper;
        private readonly NodeInformationPermissionHelper nodeInformationPermissionHelper;
        /// <summary>
        /// Error text returned by every permission failure in HistoryList.
        /// </summary>
        protected const string NodePermissionErrorMessage = "没有相关的操作权限！";

        #endregion

        #region 构造器

        /// <summary>
        /// 图片管理-历史记录控制器构造器
        /// </summary>
        /// <param name="logic"></param>
        /// <param name="auditProcessStepLogic"></param>
        /// <param name="nodeLogic"></param>
        /// <param name="contentExtendFieldLogic"></param>
        /// <param name="photoLogic"></param>
        /// <param name="managerProvider"></param>
        /// <param name="userProvider"></param>
        /// <param name="logger"></param>
        /// <param name="purviewHelper"></param>
        /// <param name="nodeInformationPermissionHelper"></param>
        public PhotoHistoryController(
            PhotoHistoryLogic logic,
            AuditProcessStepLogic auditProcessStepLogic,
            NodeLogic nodeLogic,
            ContentExtendFieldLogic contentExtendFieldLogic,
            PhotoLogic photoLogic,
            IManagerProvider managerProvider,
            IUserProvider userProvider,
            ILogger<PhotoHistoryController> logger,
            PurviewHelper purviewHelper,
            NodeInformationPermissionHelper nodeInformationPermissionHelper)
            : base(logic, logger)
        {
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.nodeLogic = nodeLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            this.photoLogic = photoLogic;
            this.managerProvider = managerProvider;
            this.userProvider = userProvider;
            this.purviewHelper = purviewHelper;
            this.nodeInformationPermissionHelper = nodeInformationPermissionHelper;
        }

        #endregion

        //
        // GET: /PhotoHistory/
        [HttpGet]
        [AdminAuthorize("BaseContent", "Manage")]
        public override ActionResult HistoryList(int id)
        {
            // The permission helper takes a list of content ids, so the single id is wrapped in a
            // one-item list.
            List<int> idList = new List<int>();
            idList.Add(id);
            var entity = photoLogic.GetEntity(id);

            //判断我的工作台操作权限
            string pageSourceType = Request.Get("pagesourcetype")?.ToLower();//取工作台的标头
            // Lower-cased MyWorkbench name, compared with the lower-cased pagesourcetype value so
            // the match ignores case; a missing parameter gives null and never matches.
            string strType = System.Enum.GetName(typeof(PageSourceType), (int)PageSourceType.MyWorkbench).ToLower();
            // Deleted items need only the site-level recycle-bin right.
            if (entity.Status == Status.Deleted)
            {
                //回收站
                if (!purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "DeletedList"))
                {
                    return Error(NodePermissionErrorMessage);
                }
            }
            else if (entity.Status == Status.NotApprove)
            {
                //退稿箱
                if (pageSourceType == strType)
                {

                    // Coming from the workbench, a rejected item is checked per content for the
                    // History permission.
                    if (!nodeInformationPermissionHelper.AuthorizeByContentIds<Models.Photo>(idList, "History"))
                        return Error(NodePermissionErrorMessage);
                }
                else
                {
                    // Without the site-level rejection-list right, access is still granted when
                    // managelisttype is exactly "ContentRejection" and the per-content History
                    // check passes; any other combination is refused.
                    if (!purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "NotApproveList"))
                    {
                        string strListType = Request.Get("managelisttype");
                        if (string.IsNullOrEmpty(strListType) || strListType != "ContentRejection"
                            || !nodeInformationPermissionHelper.AuthorizeByContentIds<Models.Photo>(idList, "History"))
                        {
                            return Error(NodePermissionErrorMessage);
                        }
                    }
                }
            }
            else
            {
                // Items in any other status need the per-content History permission.
                if (!nodeInformationPermissionHelper.AuthorizeByContentIds<Models.Photo>(idList, "History"))
                {
                    return Error(NodePermissionErrorMessage);
                }
            }
            // An empty view name makes the view step render the default view.
            return HistoryListView(id, "");
        }

        protected override ActionResult HistoryListView(int id, string viewName = "")
        {
            var model = photoLogic.GetEntity(id);

            // Nickname of the admin who entered the item, used as the creator when no member user
            // is attached.
            var inputter = managerProvider.GetAdministratorNickNameByAdminName(model.Inputter);

            ViewBag.MetaData = DradeZo.Foundation.Compatible.ModelMetadataProviders.Current.GetMetadataForType(null, typeof(Photo));
            ViewBag.Title = model.Title;

            var node = model.NodeId.HasValue ? nodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value) : null;
            // With no node, the mold id comes from parsing the name of the item's runtime base
            // type as a MoldType member, so that name must match a member or Enum.Parse throws.
            var moldId = node?.MoldId ?? (int)(MoldType)System.Enum.Parse(typeof(MoldType), model.GetType().BaseType?.Name);
            // Extension field definitions for that mold, passed to the view.
            ViewBag.ExtendFieldList = contentExtendFieldLogic.GetMany(x => x.MoldId == moldId).ToList();
            ViewBag.ModelData = model;

            string caoZuo = string.Empty;

            // Counts as pushed or submitted only with a positive source id, a positive node,
            // source site or site interface id, and a Push or Submit source type; a null NodeId
            // compares as false.
            bool flag = (model.SourceId > 0 && (model.NodeId > 0 || model.SourceSiteId > 0 || model.SiteInterfaceId > 0) &&
                         (model.SourceType == SourceType.Push || model.SourceType == SourceType.Submit)) ? true : false;

            if (flag)
            {
                caoZuo = " " + (model.SourceType == SourceType.Push ? "推送" : "报送"); //目标稿件创建记录(推送/提交记录)
            }
            else
            {
                caoZuo = " 创建";
            }

            // All history records of this item, newest submit time first.
            var histories = Logic.GetMany(d => d.SourceId == id).OrderByDescending(n => n.SubmitTime).ToList();//PhotoHistory
            // In that order this is the newest record whose details mention CreateTime; it feeds
            // the opening line instead of appearing as a list entry.
            var CreateHistory = histories.Where(x => x.Details.Contains("CreateTime")).FirstOrDefault();

            // Fallback creation time, formatted to the minute, used when no such record exists.
            string jsonCreateTime = model.CreateTime.ToString("yyyy-MM-dd HH:mm");
            if (CreateHistory != null)
            {
                histories.Remove(CreateHistory);
                // Details hold NewData and OldData objects; NewData.CreateTime is used as stored,
                // without reformatting.
                var detailValue = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(CreateHistory.Details);
                var newValue = detailValue["NewData"];
                jsonCreateTime = newValue["CreateTime"].ToString();
            }

            // A non-zero UserId marks a member-submitted item: the member's nickname is used, or
            // the literal 会员 when the lookup returns null.
            if (model.UserId != 0)
            {
                var User = userProvider.GetUserByUserId(model.UserId);
                ViewBag.BeginText = (User == null ? "会员" : User.NickName) + " 于 " + jsonCreateTime + caoZuo;

            }
            else
            {
                // Example: admin nickname A on an item pushed from elsewhere gives "A 于 <time>
                // 推送".
                ViewBag.BeginText = inputter + " 于 " + jsonCreateTime + caoZuo;
            }

            //处理审核流程
            if (node?.AuditProcessId != null)
            {
                // Only records whose NewData has AuditProcessStepStatus are rewritten; the step
                // code and IsNotApprove flag are removed from both NewData and OldData.
                var logic = auditProcessStepLogic;
                foreach (var history in histories)
                {
                    var details = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(history.Details);
                    var newValue = details["NewData"];
                    var oldValue = details["OldData"];
                    if (newValue.ContainsKey("AuditProcessStepStatus"))
                    {
                        // Text comes from the node's audit process, the Status enum name, step
                        // number and rejection flag; OldData is read the same way, without key
                        // checks.
                        var newDisplayText = logic.GetAuditProcessStepStatusDisplayText(node.AuditProcessId.Value, System.Enum.Parse<Status>(newValue["Status"].ToString()), int.Parse(newValue["AuditProcessStepStatus"].ToString()), (bool)newValue["IsNotApprove"]);
                        newValue.Remove("AuditProcessStepStatus");
                        newValue.Remove("IsNotApprove");
                        // A non-empty display text already in the record is kept; the computed one
                        // is written only when the key is absent, null or empty.
                        if (!(newValue.ContainsKey("AuditProcessStepStatusDisplayText") && newValue["AuditProcessStepStatusDisplayText"] != null) || string.IsNullOrEmpty(newValue["AuditProcessStepStatusDisplayText"].ToString()))
                        {
                            newValue["AuditProcessStepStatusDisplayText"] = newDisplayText;
                        }
                        var olaDisplayText = logic.GetAuditProcessStepStatusDisplayText(node.AuditProcessId.Value, System.Enum.Parse<Status>(oldValue["Status"].ToString()), int.Parse(oldValue["AuditProcessStepStatus"].ToString()), (bool)oldValue["IsNotApprove"]);
                        oldValue.Remove("AuditProcessStepStatus");
                        oldValue.Remove("IsNotApprove");
                        if (!(oldValue.ContainsKey("AuditProcessStepStatusDisplayText") && oldValue["AuditProcessStepStatusDisplayText"] != null) || string.IsNullOrEmpty(oldValue["AuditProcessStepStatusDisplayText"].ToString()))
                        {
                            oldValue["AuditProcessStepStatusDisplayText"] = olaDisplayText;
                        }
                        // Re-serialized so the view receives the rewritten JSON.
                        history.Details = JsonConvert.SerializeObject(details);
                    }
                }
            }



            // Renders the named view when one is given, otherwise the default view, with the
            // remaining records as the model.
            return !string.IsNullOrEmpty(viewName) ? View(viewName, histories) : View(histories);
        }

    }
}
