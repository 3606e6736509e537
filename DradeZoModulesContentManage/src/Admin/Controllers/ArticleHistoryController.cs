/*
 * Serves the admin history page of an article. HistoryList checks permissions according to the
 * article's status and where the request came from, then hands over to HistoryListView, which
 * builds the view data. HistoryListView loads the article, its node and extend fields, and
 * composes a "created by … at …" line. It returns the article's history records newest first, with
 * the record that holds the creation time taken out of the list and used for that line. When the
 * node has an audit process, each record's raw audit step fields are replaced by a display text
 * inside its serialized details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;


namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class ArticleHistoryController : AdminHistoryController<ArticleHistory, ArticleHistoryLogic>
    {
        /// <summary>
        /// Message returned by every failed permission check in HistoryList.
        /// </summary>
        protected const string NodePermissionErrorMessage = "没有相关的操作权限！";
        readonly AuditProcessStepLogic auditProcessStepLogic;
        readonly NodeLogic nodeLogic;
        readonly ArticleLogic articleLogic;
        readonly ContentExtendFieldLogic contentExtendFieldLogic;
        readonly IManagerProvider managerProvider;
        readonly IUserProvider userProvider;
        readonly PurviewHelper purviewHelper;
        readonly NodeInformationPermissionHelper nodeInformationPermissionHelper;

        /// <summary>
        /// The history logic and logger go to the base controller, which exposes the logic as Logic
        /// for the history query in HistoryListView.
        /// </summary>
        public ArticleHistoryController(ArticleLogic articleLogic, ArticleHistoryLogic logic,
            AuditProcessStepLogic auditProcessStepLogic, NodeLogic nodeLogic
            , ContentExtendFieldLogic contentExtendFieldLogic, IManagerProvider managerProvider, IUserProvider userProvider,
            ILogger<ArticleHistoryController> logger, PurviewHelper purviewHelper, NodeInformationPermissionHelper nodeInformationPermissionHelper)
            : base(logic, logger)
        {

            this.articleLogic = articleLogic;
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.nodeLogic = nodeLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            this.managerProvider = managerProvider;
            this.userProvider = userProvider;
            this.purviewHelper = purviewHelper;
            this.nodeInformationPermissionHelper = nodeInformationPermissionHelper;
        }

        /// <summary>
        /// The attribute only requires the general BaseContent/Manage right; the status-specific
        /// checks below narrow access further.
        /// </summary>
        [AdminAuthorize("BaseContent", "Manage")]
        [HttpGet]
        public override ActionResult HistoryList(int id)
        {
            // AuthorizeByContentIds takes a list, so the single article id is wrapped in one.
            List<int> ids = new List<int>();
            ids.Add(id);
            var info = articleLogic.GetEntity(id);
            // Both sides are lower-cased, so the pagesourcetype query value matches the
            // MyWorkbench name regardless of case.
            string pageSource = Request.Get("pagesourcetype")?.ToLower();
            string myPageSource = Enum.GetName(typeof(PageSourceType), PageSourceType.MyWorkbench).ToLower();
            switch (info.Status)
            {
                // Deleted articles are checked only against the site-level DeletedList right, not
                // against node permissions.
                case Status.Deleted:
                    if (!this.purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "DeletedList"))
                    {
                        return Error(NodePermissionErrorMessage);
                    }
                    break;
                case Status.NotApprove:
                    // From the user's own workbench, a rejected article needs node-level History
                    // permission.
                    if (pageSource == myPageSource)
                    {
                        if (!nodeInformationPermissionHelper.AuthorizeByContentIds<Article>(ids, "History"))
                        {
                            return Error(NodePermissionErrorMessage);
                        }
                    }
                    else
                    {
                        // Holding the site-level NotApproveList right admits the request only when
                        // managelisttype is exactly "ContentRejection"; any other value or an
                        // absent one is refused. Without that right, node-level History permission
                        // is checked instead.
                        if (this.purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "NotApproveList"))
                        {
                            var managelisttype = Request.Get("managelisttype");
                            if (string.IsNullOrEmpty(managelisttype) || managelisttype != "ContentRejection")
                            {
                                return Error(NodePermissionErrorMessage);
                            }
                        }
                        else if (!nodeInformationPermissionHelper.AuthorizeByContentIds<Article>(ids, "History"))
                        {
                            return Error(NodePermissionErrorMessage);
                        }

                    }
                    break;
                // All other statuses need node-level History permission on the article.
                default:
                    if (!nodeInformationPermissionHelper.AuthorizeByContentIds<Article>(ids, "History"))
                    {
                        return Error(NodePermissionErrorMessage);
                    }
                    break;
            }

            return HistoryListView(id);
        }

        protected override ActionResult HistoryListView(int id, string viewName = "")
        {
            var model = this.articleLogic.GetEntity(id);
            // The inputter's admin nickname is only used in the final fallback for the begin text.
            var sign = this.managerProvider.GetAdministratorNickNameByAdminName(model.Inputter, false);

            ViewBag.MetaData = ModelMetadataProviders.Current.GetMetadataForType(null, typeof(Article));
            ViewBag.Title = model.Title;

            var node = model.NodeId != null ? nodeLogic.GetEntity(x => x.NodeId == (model.NodeId.Value)) : null;

            // The mold comes from the node when there is one. Otherwise the name of the model's
            // runtime base type is parsed as a MoldType member, so that name must match a MoldType
            // member.
            var moldId = (int)((MoldType?)node?.MoldId ?? (MoldType)Enum.Parse(typeof(MoldType), model.GetType().BaseType?.Name));
            //基本信息扩展字段
            ViewBag.ExtendFieldList = contentExtendFieldLogic.GetMany(x => x.MoldId == moldId).ToList();
            ViewBag.ModelData = model;

            string createText = string.Empty;
            // A "push" or "submit" label is used only for a copied article (SourceId > 0) that is
            // either on a node without a source site or came through a site interface, and whose
            // SourceType is Push or Submit. For example, SourceId 5, NodeId 3, SourceSiteId null
            // and SourceType Push gives " 推送". Everything else reads as created.
            if (model.SourceId > 0 && ((model.NodeId > 0 && model.SourceSiteId == null) || model.SiteInterfaceId > 0) && (model.SourceType == SourceType.Push || model.SourceType == SourceType.Submit))
            {
                createText = " " + (model.SourceType == SourceType.Push ? "推送" : "报送");
            }
            else
            {
                createText = " 创建";
            }

            // The records are sorted newest first by SubmitTime.
            var articleHistorys = Logic.GetMany(d => d.SourceId == id).OrderByDescending(n => n.SubmitTime).ToList();

            // This is a substring test on the raw JSON text. The first match in descending order
            // is the newest record that mentions CreateTime.
            var createHstory = articleHistorys.Where(x => x.Details.Contains("CreateTime")).FirstOrDefault();
            string createTime = model.CreateTime.ToString("yyyy-MM-dd HH:mm");
            if (createHstory != null)
            {
                // That record is removed from the list so it appears only in the begin text, not
                // as a list entry.
                articleHistorys.Remove(createHstory);
                var res = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(createHstory.Details);
                var newData = res["NewData"];
                // The stored value replaces the entity's formatted CreateTime as given, without
                // reformatting.
                createTime = newData["CreateTime"].ToString();
            }

            if (model.UserId != 0)
            {
                var user = this.userProvider.GetUserByUserId(model.UserId);
                // A member who no longer exists is shown by the user-management module's display
                // name, or by an empty string.
                string userNickName = user != null ? user.NickName : DynamicSettingModelProperty.ModuleDisplayName("UserManage", "会员") ?? "";
                ViewBag.BeginText = userNickName + " 于 " + createTime + createText;
            }
            else if (model.ExternalSiteId.HasValue && model.ExternalSiteId > 0)
            {
                ViewBag.BeginText = model.Inputter + " 于 " + createTime + createText;
            }
            else
            {
                ViewBag.BeginText = sign + " 于 " + createTime + createText;
            }

            //审核流程Id是否不为空
            if (node?.AuditProcessId != null)
            {
                //审核历史列表替换状态值为审核阶段状态
                foreach (var item in articleHistorys)
                {
                    // Details is expected to hold NewData and OldData objects. A missing key here
                    // or below throws rather than skipping the record.
                    var res = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, object>>>(item.Details);
                    var newData = res["NewData"];
                    var oldData = res["OldData"];
                    if (newData.ContainsKey("AuditProcessStepStatus"))
                    {
                        // Status, AuditProcessStepStatus and IsNotApprove together select the
                        // step's display text. IsNotApprove is cast directly, so it must
                        // deserialize as a boolean.
                        var displayText = auditProcessStepLogic.GetAuditProcessStepStatusDisplayText(node.AuditProcessId.Value, (Status)Enum.Parse(typeof(Status), newData["Status"].ToString()), int.Parse(newData["AuditProcessStepStatus"].ToString()), (bool)newData["IsNotApprove"]);

                        newData.Remove("AuditProcessStepStatus");
                        newData.Remove("IsNotApprove");
                        // An existing display text is kept. The computed one is written only when
                        // the key is missing, null or empty.
                        if (!(newData.ContainsKey("AuditProcessStepStatusDisplayText") && newData["AuditProcessStepStatusDisplayText"] != null) || string.IsNullOrEmpty(newData["AuditProcessStepStatusDisplayText"].ToString()))
                        {
                            newData["AuditProcessStepStatusDisplayText"] = displayText;
                        }

                        // OldData must carry the same three fields whenever NewData has
                        // AuditProcessStepStatus.
                        var oldDisplayText = auditProcessStepLogic.GetAuditProcessStepStatusDisplayText(node.AuditProcessId.Value, (Status)Enum.Parse(typeof(Status), oldData["Status"].ToString()), int.Parse(oldData["AuditProcessStepStatus"].ToString()), (bool)oldData["IsNotApprove"]);
                        oldData.Remove("AuditProcessStepStatus");
                        oldData.Remove("IsNotApprove");
                        if (!(oldData.ContainsKey("AuditProcessStepStatusDisplayText") && oldData["AuditProcessStepStatusDisplayText"] != null) || string.IsNullOrEmpty(oldData["AuditProcessStepStatusDisplayText"].ToString()))
                        {
                            oldData["AuditProcessStepStatusDisplayText"] = oldDisplayText;
                        }
                        // The rewritten dictionaries are serialized back into Details so the view
                        // renders display texts instead of raw step values.
                        item.Details = JsonConvert.SerializeObject(res);
                    }
                }
            }
            // An explicit view name overrides the default view. Both receive the reordered and
            // rewritten history list.
            return !string.IsNullOrEmpty(viewName) ? View(viewName, articleHistorys) : View(articleHistorys);
        }
    }
}
