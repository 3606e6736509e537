/*
 * Serves the admin history page for one public-information item. HistoryList picks a permission
 * check from the item's status and the page it was opened from, then passes control to
 * HistoryListView. HistoryListView loads the item, its node and its mold's extend fields into
 * ViewBag, and builds an opening line saying who created the item, when and how. It then lists the
 * item's history records, newest first. The record that mentions CreateTime is taken out of that
 * list and supplies the creation time, and when the node has an audit process each remaining
 * record's raw audit-step fields are swapped for display text before rendering.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;


namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 栏目内容历史记录控制器
    /// </summary>
    [Area("ContentManage")]
    [LicensedModule("ContentManage")]
    public class PublicInformationHistoryController : AdminHistoryController<PublicInformationHistory, PublicInformationHistoryLogic>
    {
        /// <summary>
        /// Error text returned by every failed permission check in HistoryList.
        /// </summary>
        protected const string NodePermissionErrorMessage = "没有相关的操作权限！";

        /// <summary>
        /// Injected collaborators: HistoryList uses the two permission helpers, and HistoryListView
        /// uses the logic classes and the manager and user providers.
        /// </summary>
        private readonly AuditProcessStepLogic auditProcessStepLogic;
        private readonly NodeLogic nodeLogic;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly IManagerProvider managerProvider;
        private readonly IUserProvider userProvider;
        private readonly PurviewHelper purviewHelper;
        private readonly NodeInformationPermissionHelper nodeInformationPermissionHelper;

        public PublicInformationHistoryController(PublicInformationHistoryLogic logic
            , AuditProcessStepLogic auditProcessStepLogic
            , NodeLogic nodeLogic
            , ContentExtendFieldLogic contentExtendFieldLogic
            , PublicInformationLogic publicInformationLogic
            , IManagerProvider managerProvider
            , IUserProvider userProvider
            , Microsoft.Extensions.Logging.ILogger<PublicInformationHistoryController> logger
            , PurviewHelper purviewHelper
            , NodeInformationPermissionHelper nodeInformationPermissionHelper)
            : base(logic, logger)
        {
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.nodeLogic = nodeLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.managerProvider = managerProvider;
            this.userProvider = userProvider;
            this.purviewHelper = purviewHelper;
            this.nodeInformationPermissionHelper = nodeInformationPermissionHelper;
        }

        /// <summary>
        /// Chooses the permission rule from the item's current status and returns an error view on
        /// the first failed check; only a passing item reaches HistoryListView.
        /// </summary>
        [HttpGet]
        [AdminAuthorize("BaseContent", "Manage")]
        public override ActionResult HistoryList(int id)
        {
            // AuthorizeByContentIds takes a list, so the single id is wrapped.
            var ids = new List<int> { id };
            var entity = publicInformationLogic.GetEntity(id);
            // Both sides are lowercased, so a query value such as "MYWORKBENCH" matches
            // PageSourceType.MyWorkbench; a missing value gives null and never matches.
            var pagesourcetype = Request.Get("pagesourcetype")?.ToLower();
            var pagesourcetypework = Enum.GetName(typeof(PageSourceType), PageSourceType.MyWorkbench).ToLower();
            switch (entity.Status)
            {
                // Deleted items need only the site-level DeletedList right, with no node check.
                case Status.Deleted:
                    if (!purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "DeletedList"))
                    {
                        return Error(NodePermissionErrorMessage);
                    }
                    break;
                case Status.NotApprove:
                    // Opened from the workbench, a rejected item needs the node-level History
                    // right on this item.
                    if (pagesourcetype == pagesourcetypework)
                    {
                        if (!nodeInformationPermissionHelper.AuthorizeByContentIds<PublicInformation>(ids, "History"))
                        {
                            return Error(NodePermissionErrorMessage);
                        }
                    }
                    else
                    {
                        // Elsewhere the site NotApproveList right is enough; without it the item
                        // may only be viewed from the ContentRejection list and with the node
                        // History right.
                        if (!purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "NotApproveList"))
                        {
                            var managelisttype = Request.Get("managelisttype");
                            if (string.IsNullOrEmpty(managelisttype) || managelisttype != "ContentRejection")
                            {
                                return Error(NodePermissionErrorMessage);
                            }

                            if (!nodeInformationPermissionHelper.AuthorizeByContentIds<PublicInformation>(ids, "History"))
                            {
                                return Error(NodePermissionErrorMessage);
                            }
                        }
                    }
                    break;
                // Every other status needs the node-level History right.
                default:
                    if (!nodeInformationPermissionHelper.AuthorizeByContentIds<PublicInformation>(ids, "History"))
                    {
                        return Error(NodePermissionErrorMessage);
                    }
                    break;
            }

            return HistoryListView(id);
        }

        /// <summary>
        /// Builds the view data and the filtered, rewritten record list for the item with the given
        /// id; viewName picks a non-default view.
        /// </summary>
        protected override ActionResult HistoryListView(int id, string viewName = "")
        {
            var model = publicInformationLogic.GetEntity(id);

            var inputterName = managerProvider.GetAdministratorNickNameByAdminName(model.Inputter, false);
            ViewBag.MetaData = DradeZo.Foundation.Compatible.ModelMetadataProviders.Current.GetMetadataForType(null, typeof(PublicInformation));
            ViewBag.Title = model.Title;
            // The mold id comes from the node. With no node, the name of the entity's runtime base
            // type is parsed as a MoldType member, so that name must match one.
            var node = model.NodeId.HasValue ? nodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value) : null;
            var moldId = node?.MoldId ?? (int)Enum.Parse(typeof(MoldType), model.GetType().BaseType?.Name);
            ViewBag.ExtendFieldList = contentExtendFieldLogic.GetMany(x => x.MoldId == moldId).ToList();
            ViewBag.ModelData = model;

            var name = string.Empty;
            // The suffix is " 推送" or " 报送" only for an item with a source id that came from a node
            // with no source site, or through a site interface, as a Push or Submit. Otherwise it
            // reads " 创建".
            if (model.SourceId > 0 && ((model.NodeId > 0 && model.SourceSiteId == null) || model.SiteInterfaceId > 0) && (model.SourceType == SourceType.Push || model.SourceType == SourceType.Submit))
            {
                name = " " + (model.SourceType == SourceType.Push ? "推送" : "报送");
            }
            else
            {
                name = " 创建";
            }

            // Records are tied to the item through SourceId and ordered by SubmitTime, newest
            // first.
            var list = Logic.GetMany(d => d.SourceId == id)
                .OrderByDescending(n => n.SubmitTime).ToList();
            // This is a substring test on the raw Details JSON, and because of the ordering it
            // finds the newest matching record.
            var createHistory = list.Where(x => x.Details.Contains("CreateTime")).FirstOrDefault();

            var createTimeText = model.CreateTime.ToString("yyyy-MM-dd HH:mm");
            if (createHistory != null)
            {
                // The creation record is dropped from the list. Its NewData.CreateTime is shown as
                // stored instead of the item's own formatted time.
                list.Remove(createHistory);
                var detail = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(createHistory.Details);
                var newData = detail["NewData"];
                createTimeText = newData["CreateTime"].ToString();
            }
            // A non-zero UserId marks a member-created item. The member's nickname is used, or the
            // UserManage module display name (default "会员") when the user is not found; otherwise
            // the inputter's nickname is used.
            if (model.UserId != 0)
            {
                var user = userProvider.GetUserByUserId(model.UserId);
                ViewBag.BeginText = (user != null ? user.NickName : DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员") ?? "") + " 于 " + createTimeText + name;
            }
            else
            {
                ViewBag.BeginText = inputterName + " 于 " + createTimeText + name;
            }

            // Step status numbers only make sense within an audit process, so records are
            // rewritten only when the node has one.
            if (node?.AuditProcessId != null)
            {
                foreach (var history in list)
                {
                    var detail = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(history.Details);
                    var newData = detail["NewData"];
                    var oldData = detail["OldData"];
                    if (newData.ContainsKey("AuditProcessStepStatus"))
                    {
                        // Status, step number and IsNotApprove from NewData are turned into
                        // display text. The raw keys are removed, and display text already stored
                        // and non-empty is kept.
                        var newDataTxt = auditProcessStepLogic.GetAuditProcessStepStatusDisplayText(node.AuditProcessId.Value, (Status)Enum.Parse(typeof(Status), newData["Status"].ToString()), int.Parse(newData["AuditProcessStepStatus"].ToString()), (bool)newData["IsNotApprove"]);
                        newData.Remove("AuditProcessStepStatus");
                        newData.Remove("IsNotApprove");
                        if (!(newData.ContainsKey("AuditProcessStepStatusDisplayText") && newData["AuditProcessStepStatusDisplayText"] != null) || string.IsNullOrEmpty(newData["AuditProcessStepStatusDisplayText"].ToString()))
                        {
                            newData["AuditProcessStepStatusDisplayText"] = newDataTxt;
                        }

                        // OldData goes through the same steps and is expected to carry the same
                        // three keys whenever NewData has AuditProcessStepStatus.
                        var oldDataTxt = auditProcessStepLogic.GetAuditProcessStepStatusDisplayText(node.AuditProcessId.Value, (Status)Enum.Parse(typeof(Status), oldData["Status"].ToString()), int.Parse(oldData["AuditProcessStepStatus"].ToString()), (bool)oldData["IsNotApprove"]);
                        oldData.Remove("AuditProcessStepStatus");
                        oldData.Remove("IsNotApprove");
                        if (!(oldData.ContainsKey("AuditProcessStepStatusDisplayText") && oldData["AuditProcessStepStatusDisplayText"] != null) || string.IsNullOrEmpty(oldData["AuditProcessStepStatusDisplayText"].ToString()))
                        {
                            oldData["AuditProcessStepStatusDisplayText"] = oldDataTxt;
                        }

                        // The rewritten dictionaries are serialized back into Details so the view
                        // reads display text; this method does not save the records.
                        history.Details = JsonConvert.SerializeObject(detail);
                    }
                }
            }

            return string.IsNullOrEmpty(viewName) ? View(list) : View(viewName, list);
        }

    }
}
