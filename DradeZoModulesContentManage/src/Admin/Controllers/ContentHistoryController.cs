/*
 * Admin screens for the change history of one content item. HistoryList picks a permission check
 * based on the item's status, and only if it passes does it hand off to HistoryListView.
 * HistoryListView reloads the item and fills ViewBag with metadata, extend fields and a creation
 * sentence. It then removes the creation entry from the history and rewrites the audit-step fields
 * in each remaining entry's JSON into display text. The view reads both the ViewBag values and the
 * rewritten Details.
 */
namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.Extensions.Logging;
    using Newtonsoft.Json;
    using DradeZo.Foundation.Compatible;
    using DradeZo.Foundation.Mvc;
    using DradeZo.Foundation.Security;
    using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
    using DradeZo.Modules.ContentManage.Models;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class ContentHistoryController : AdminHistoryController<ContentHistory, ContentHistoryLogic>
    {
        /// <summary>
        /// Returned by every failed permission check in HistoryList.
        /// </summary>
        protected const string NodePermissionErrorMessage = "没有相关的操作权限！";

        private readonly AuditProcessStepLogic auditProcessStepLogic;
        private readonly NodeLogic nodeLogic;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;
        private readonly ContentLogic contentLogic;
        private readonly DradeZo.Foundation.Principal.IManagerProvider managerProvider;
        private readonly DradeZo.Foundation.Principal.IUserProvider userProvider;
        private readonly PurviewHelper purviewHelper;
        private readonly NodeInformationPermissionHelper nodeInformationPermissionHelper;

        public ContentHistoryController(ContentHistoryLogic logic, AuditProcessStepLogic auditProcessStepLogic, NodeLogic nodeLogic, ContentExtendFieldLogic contentExtendFieldLogic, ContentLogic contentLogic,
            DradeZo.Foundation.Principal.IManagerProvider managerProvider, DradeZo.Foundation.Principal.IUserProvider userProvider,
            ILogger<ContentHistoryController> logger, PurviewHelper purviewHelper, NodeInformationPermissionHelper nodeInformationPermissionHelper)
            : base(logic, logger)
        {
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.nodeLogic = nodeLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            this.contentLogic = contentLogic;
            this.managerProvider = managerProvider;
            this.userProvider = userProvider;
            this.purviewHelper = purviewHelper;
            this.nodeInformationPermissionHelper = nodeInformationPermissionHelper;
        }

        [HttpGet]
        [AdminAuthorize("BaseContent", "Manage")]
        public override ActionResult HistoryList(int id)
        {
            // The node permission helper checks a list of ids, so the single id is wrapped in a
            // list.
            var ids = new List<int>();
            ids.Add(id);

            var content = this.contentLogic.GetEntity(id);

            // Both sides are lowercased, so a query value such as "MyWorkbench" matches the enum
            // name whatever its casing.
            var pageSourceTypeValue = Request.Get("pagesourcetype")?.ToLower();

            var myWorkbenchValue = Enum.GetName(typeof(PageSourceType), PageSourceType.MyWorkbench).ToLower();
            switch (content.Status)
            {
                // Deleted items need the site-level DeletedList right; node rights are not
                // consulted.
                case Status.Deleted:
                    if (!this.purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "DeletedList"))
                    {
                        return Error(NodePermissionErrorMessage);
                    }
                    break;
                case Status.NotApprove:
                    if (pageSourceTypeValue == myWorkbenchValue)
                    {
                        if (!this.nodeInformationPermissionHelper.AuthorizeByContentIds<Content>(ids, "History"))
                        {
                            return Error(NodePermissionErrorMessage);
                        }

                    }
                    else
                    {
                        // Without the site-level NotApproveList right, a caller passes only when
                        // managelisttype is exactly "ContentRejection" and they also hold
                        // node-level History permission for this item.
                        if (!this.purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "NotApproveList"))
                        {
                            var manageListType = Request.Get("managelisttype");
                            if (string.IsNullOrEmpty(manageListType) || manageListType != "ContentRejection"
                                || !this.nodeInformationPermissionHelper.AuthorizeByContentIds<Content>(ids, "History"))
                            {
                                return Error(NodePermissionErrorMessage);
                            }
                        }
                    }
                    break;
                // Every other status is checked only against node-level History permission.
                default:
                    if (!this.nodeInformationPermissionHelper.AuthorizeByContentIds<Content>(ids, "History"))
                    {
                        return Error(NodePermissionErrorMessage);
                    }
                    break;
            }
            return HistoryListView(id);
        }

        protected override ActionResult HistoryListView(int id, string viewName = "")
        {
            // The item is loaded again here because the view method receives only the id.
            var model = this.contentLogic.GetEntity(id);
            //显示创建人昵称
            var authorDisplayName = this.managerProvider.GetAdministratorNickNameByAdminName(model.Inputter, false);

            ViewBag.MetaData = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(Content));
            ViewBag.Title = model.Title;
            var node = model.NodeId.HasValue
                ? this.nodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value)
                : null;
            // With no node, the mold id comes from parsing the name of the item's runtime base
            // class as a MoldType member; a name that is not a member makes Enum.Parse throw.
            var moldId = node?.MoldId
                ?? (int)Enum.Parse(typeof(MoldType), model.GetType().BaseType?.Name);
            ViewBag.ExtendFieldList =
                this.contentExtendFieldLogic.GetMany(x => x.MoldId == moldId).ToList();
            ViewBag.ModelData = model;

            var beginText = string.Empty;
            // Since && binds tighter than ||, this reads: SourceId > 0, and either (NodeId > 0 and
            // no SourceSiteId) or SiteInterfaceId > 0, and the source is Push or Submit. Null
            // nullable values compare false against 0.
            if (model.SourceId > 0 && (model.NodeId > 0 && model.SourceSiteId == null
                || model.SiteInterfaceId > 0 && model.SiteInterfaceId != null)
                && (model.SourceType == SourceType.Push || model.SourceType == SourceType.Submit))
            {
                beginText = " " + (model.SourceType == SourceType.Push ? "推送" : "报送");
            }
            else
            {
                beginText = " 创建";
            }

            // Newest entries come first.
            var historyList = Logic.GetMany(d => d.SourceId == id).OrderByDescending(n => n.SubmitTime)
                .ToList();
            // The first entry whose raw Details text contains "CreateTime" is treated as the
            // creation record.
            var createHistory = historyList.Where(x => x.Details.Contains("CreateTime")).FirstOrDefault();
            var createTimeDisplayText = model.CreateTime.ToString("yyyy-MM-dd HH:mm");
            if (createHistory != null)
            {
                //剔除创建内容的历史
                historyList.Remove(createHistory);
                // Details must hold a "NewData" object with a CreateTime key, or the indexers
                // throw. The logged creation time then replaces the item's own CreateTime.
                var detail = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(createHistory.Details);
                var nd = detail["NewData"];
                createTimeDisplayText = nd["CreateTime"].ToString();
            }
            // A non-zero UserId means a member created the item. If that user is not found, the
            // fixed word "会员" is used in place of a nickname.
            if (model.UserId != 0)
            {
                var user = this.userProvider.GetUserByUserId(model.UserId);
                ViewBag.BeginText = (user == null ? "会员" : user.NickName) + " 于 " + createTimeDisplayText + beginText;
            }
            else
            {
                ViewBag.BeginText = authorDisplayName + " 于 " + createTimeDisplayText + beginText;
            }

            // Audit-step text is resolved only when the item's node has an audit process.
            if (node?.AuditProcessId != null)
            {
                foreach (var item in historyList)
                {
                    var detail = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(item.Details);
                    var nd = detail["NewData"];
                    var od = detail["OldData"];
                    // Only entries that logged AuditProcessStepStatus are rewritten. OldData must
                    // then also hold Status, AuditProcessStepStatus and IsNotApprove, or a lookup
                    // or cast throws.
                    if (nd.ContainsKey("AuditProcessStepStatus"))
                    {
                        var status = this.auditProcessStepLogic.GetAuditProcessStepStatusDisplayText(node.AuditProcessId.Value,
                            (Status)Enum.Parse(typeof(Status), nd["Status"].ToString()),
                            int.Parse(nd["AuditProcessStepStatus"].ToString()),
                            (bool)nd["IsNotApprove"]);
                        nd.Remove("AuditProcessStepStatus");
                        nd.Remove("IsNotApprove");

                        // A display text already stored in the entry is kept. The computed one is
                        // written only when the key is missing, null or empty.
                        if (!(nd.ContainsKey("AuditProcessStepStatusDisplayText") && nd["AuditProcessStepStatusDisplayText"] != null)
                            || string.IsNullOrEmpty(nd["AuditProcessStepStatusDisplayText"].ToString()))
                        {
                            nd["AuditProcessStepStatusDisplayText"] = status;
                        }

                        var od_status = this.auditProcessStepLogic.GetAuditProcessStepStatusDisplayText(node.AuditProcessId.Value,
                            (Status)Enum.Parse(typeof(Status), od["Status"].ToString()),
                            int.Parse(od["AuditProcessStepStatus"].ToString()),
                            (bool)od["IsNotApprove"]);
                        od.Remove("AuditProcessStepStatus");
                        od.Remove("IsNotApprove");

                        if (!(od.ContainsKey("AuditProcessStepStatusDisplayText") && od["AuditProcessStepStatusDisplayText"] != null)
                            || string.IsNullOrEmpty(od["AuditProcessStepStatusDisplayText"].ToString()))
                        {
                            od["AuditProcessStepStatusDisplayText"] = od_status;
                        }

                        // The modified dictionaries are serialized back into Details so the view
                        // sees the display text in place of the removed raw fields.
                        item.Details = JsonConvert.SerializeObject(detail);
                    }
                }
            }

            // An empty viewName falls back to the action's default view.
            return !string.IsNullOrEmpty(viewName) ? (ActionResult)View(viewName, historyList) : View(historyList);
        }
    }
}
