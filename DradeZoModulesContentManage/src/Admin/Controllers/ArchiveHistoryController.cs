/*
 * Serves the admin history page for one archive content item. HistoryList first checks permissions
 * according to the item's Status, then hands off to HistoryListView. HistoryListView loads the
 * item and its node and picks the extend fields for the node's mold type. It builds the "who
 * created it and when" header text, then lists the item's history entries. When the node has an
 * audit process, each entry's raw audit step status in its JSON Details is rewritten as display
 * text before the entries reach the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Principal;
using DradeZo.Modules.Administration;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.Controllers;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class ArchiveHistoryController : AdminHistoryController<ArchiveHistory, ArchiveHistoryLogic>
    {
        // 权限错误信息  
        protected const string NodePermissionErrorMessage = "没有相关的操作权限！";

        /// <summary>
        /// Turns raw audit step status values from history Details into display text; it is only
        /// used when the node has an audit process.
        /// </summary>
        private readonly AuditProcessStepLogic auditProcessStepLogic;

        private readonly NodeLogic nodeLogic;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;
        private readonly ArchiveLogic archiveLogic;
        private readonly IManagerProvider managerProvider;
        private readonly IUserProvider userProvider;
        private readonly PurviewHelper purviewHelper;

        /// <summary>
        /// Performs the per-content "History" permission check used by most branches of
        /// HistoryList.
        /// </summary>
        private readonly NodeInformationPermissionHelper nodeInformationPermissionHelper;
        public ArchiveHistoryController(ArchiveHistoryLogic logic, AuditProcessStepLogic auditProcessStepLogic, NodeLogic nodeLogic, ContentExtendFieldLogic contentExtendFieldLogic, ArchiveLogic archiveLogic, IManagerProvider managerProvider, IUserProvider userProvider, ILogger<ArchiveHistoryController> logger, PurviewHelper purviewHelper, NodeInformationPermissionHelper nodeInformationPermissionHelper)
            : base(logic, logger)
        {
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.nodeLogic = nodeLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            this.archiveLogic = archiveLogic;
            this.managerProvider = managerProvider;
            this.userProvider = userProvider;
            this.purviewHelper = purviewHelper;
            this.nodeInformationPermissionHelper = nodeInformationPermissionHelper;
        }
        /// <summary>
        /// The access rule depends on the item's Status. Deleted items need the site-level
        /// DeletedList permission. Pending items (NotApprove) have their own rules below. Any other
        /// status needs node-level "History" permission on this content id. Each failed check
        /// returns the same permission error, and only a passing check reaches the view.
        /// </summary>
        [HttpGet, AdminAuthorize("BaseContent", "Manage")]
        public override ActionResult HistoryList(int id)
        {
            // AuthorizeByContentIds takes a list of ids, so the single id is wrapped in a
            // one-element list.
            var model = new List<int>();
            model.Add(id);
            var entity = archiveLogic.GetEntity(id);
            // Both sides are lower-cased, so a query value such as "MyWorkbench" or "myworkbench"
            // matches the enum name either way.
            string pageSourceType = this.Request.Get("pagesourcetype")?.ToLower();
            string pageSourceTypeMyWorkbench = Enum.GetName(typeof(PageSourceType), PageSourceType.MyWorkbench).ToLower();
            switch (entity.Status)
            {
                case Status.Deleted:
                    if (!purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "DeletedList"))
                    {
                        return Error(NodePermissionErrorMessage);
                    }
                    break;
                case Status.NotApprove: //待审核
                    // 如果是从我的工作台进入
                    if (pageSourceType == pageSourceTypeMyWorkbench)
                    {
                        if (!nodeInformationPermissionHelper.AuthorizeByContentIds<Archive>(model, "History"))
                        {
                            return Error(NodePermissionErrorMessage);
                        }

                    }
                    else
                    {
                        // 如果有审核权限
                        if (purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "NotApproveList"))
                        {
                            // With the site NotApproveList permission, the request passes only
                            // when managelisttype is exactly "ContentRejection"; a missing or
                            // different value is refused.
                            string managelisttype = this.Request.Get("managelisttype");
                            if (string.IsNullOrEmpty(managelisttype) || managelisttype != "ContentRejection")
                            {
                                return Error(NodePermissionErrorMessage);
                            }
                        }
                        else if (!nodeInformationPermissionHelper.AuthorizeByContentIds<Archive>(model, "History"))
                        {
                            return Error(NodePermissionErrorMessage);
                        }
                    }
                    break;
                default:
                    if (!nodeInformationPermissionHelper.AuthorizeByContentIds<Archive>(model, "History"))
                    {
                        return Error(NodePermissionErrorMessage);
                    }
                    break;
            }
            return HistoryListView(id);
        }

        /// <summary>
        /// Builds the view data (metadata, title, extend fields, header text) and returns the
        /// item's history entries, newest first. A non-empty viewName renders that named view
        /// instead of the default one.
        /// </summary>
        protected override ActionResult HistoryListView(int id, string viewName = "")
        {
            var model = archiveLogic.GetEntity(id);

            // Looks up the nickname for the Inputter admin name; it is used for the header when
            // the item has no member UserId.
            string adminNickName = managerProvider.GetAdministratorNickNameByAdminName(model.Inputter, false);

            ViewBag.MetaData = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(Archive));
            ViewBag.Title = model.Title;

            Node node = model.NodeId == null
                ? null
                : nodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);

            // A node with a MoldId decides the mold. Otherwise the name of the model's runtime
            // base type is parsed as a MoldType member, so that name must match a member or
            // Enum.Parse throws.
            MoldType moldId = node?.MoldId == null
                ? (MoldType)Enum.Parse(typeof(MoldType), model.GetType().BaseType?.Name)
                : (MoldType)node.MoldId.GetValueOrDefault();

            ViewBag.ExtendFieldList =
                contentExtendFieldLogic.GetMany(x => x.MoldId == (int)moldId).ToList();
            ViewBag.ModelData = model;
            string txt = string.Empty;
            // The header says push or submit only when all of these hold: the item has a source
            // id, it comes from a local node with no source site or through a site interface, and
            // its SourceType is Push or Submit. Every other case reads as created.
            if (model.SourceId > 0 && ((model.NodeId > 0 && model.SourceSiteId == null) || model.SiteInterfaceId > 0) && (model.SourceType == SourceType.Push || model.SourceType == SourceType.Submit))
            {
                txt = " " + (model.SourceType == SourceType.Push ? "推送" : "报送");
            }
            else
            {
                txt = " 创建";
            }
            // History entries are matched by SourceId equal to the archive id and sorted by
            // SubmitTime descending, so the first match found later is the newest.
            List<ArchiveHistory> listVerilog = Logic.GetMany(d => d.SourceId == id).OrderByDescending(n => n.SubmitTime)
            .ToList();

            // The newest entry whose Details mention CreateTime is taken out of the list. Its
            // NewData CreateTime replaces the model's own formatted creation time in the header.
            // This assumes Details is a JSON object with a NewData object holding CreateTime.
            var infoVerilogCreate =
                  listVerilog.Where(x => x.Details.Contains("CreateTime")).FirstOrDefault();
            string createTime = model.CreateTime.ToString("yyyy-MM-dd HH:mm");
            if (infoVerilogCreate != null)
            {
                listVerilog.Remove(infoVerilogCreate);
                var arrayVerilogCreate = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(infoVerilogCreate.Details);
                var detailsVerilogCreate = arrayVerilogCreate["NewData"];
                createTime = detailsVerilogCreate["CreateTime"].ToString();
            }
            // A non-zero UserId means a member created the item. An unknown member falls back to
            // the member module's display name, or an empty string if that has none.
            if (model.UserId != 0)
            {
                IUser user = userProvider.GetUserById(model.UserId);
                string nickName = user != null
                    ? user.NickName
                    : DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员") ?? "";
                ViewBag.BeginText = nickName + " 于 " + createTime + txt;
            }
            else
            {
                ViewBag.BeginText = adminNickName + " 于 " + createTime + txt;
            }

            // Entries are only rewritten when the item's node has an audit process, because the
            // display text is looked up per process.
            if (node?.AuditProcessId.HasValue ?? false)
            {
                foreach (var item in listVerilog)
                {
                    var arrayVerilog = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(item.Details);
                    var newDatailsVerilog = arrayVerilog["NewData"];
                    var oldDatailsVerilog = arrayVerilog["OldData"];

                    // An entry is rewritten only when NewData has AuditProcessStepStatus. OldData
                    // is then expected to carry the same Status, AuditProcessStepStatus and
                    // IsNotApprove keys.
                    if (newDatailsVerilog.ContainsKey("AuditProcessStepStatus"))
                    {
                        string newStatusText = auditProcessStepLogic.GetAuditProcessStepStatusDisplayText(node.AuditProcessId.Value, (Status)Enum.Parse(typeof(Status), newDatailsVerilog["Status"].ToString()), int.Parse(newDatailsVerilog["AuditProcessStepStatus"].ToString()), (bool)newDatailsVerilog["IsNotApprove"]);
                        newDatailsVerilog.Remove("AuditProcessStepStatus");
                        newDatailsVerilog.Remove("IsNotApprove");
                        // A display text already stored with a non-empty value is kept; the
                        // computed text only fills a missing, null or empty one. The raw keys are
                        // removed either way.
                        if (!(newDatailsVerilog.ContainsKey("AuditProcessStepStatusDisplayText") && newDatailsVerilog["AuditProcessStepStatusDisplayText"] != null) || string.IsNullOrEmpty(newDatailsVerilog["AuditProcessStepStatusDisplayText"].ToString()))
                        {
                            newDatailsVerilog["AuditProcessStepStatusDisplayText"] = newStatusText;
                        }

                        string oldStatusText = auditProcessStepLogic.GetAuditProcessStepStatusDisplayText(node.AuditProcessId.Value, (Status)Enum.Parse(typeof(Status), oldDatailsVerilog["Status"].ToString()), int.Parse(oldDatailsVerilog["AuditProcessStepStatus"].ToString()), (bool)oldDatailsVerilog["IsNotApprove"]);
                        oldDatailsVerilog.Remove("AuditProcessStepStatus");
                        oldDatailsVerilog.Remove("IsNotApprove");
                        if (!(oldDatailsVerilog.ContainsKey("AuditProcessStepStatusDisplayText") && oldDatailsVerilog["AuditProcessStepStatusDisplayText"] != null) || string.IsNullOrEmpty(oldDatailsVerilog["AuditProcessStepStatusDisplayText"].ToString()))
                        {
                            oldDatailsVerilog["AuditProcessStepStatusDisplayText"] = oldStatusText;
                        }
                        // Writing the modified dictionaries back into Details lets the view read
                        // the rewritten JSON.
                        item.Details = JsonConvert.SerializeObject(arrayVerilog);
                    }
                }
            }
            ActionResult result;
            if (!string.IsNullOrEmpty(viewName))
            {
                result = View(viewName, listVerilog);
            }
            else
            {
                result = View(listVerilog);
            }
            return result;
        }
    }
}
