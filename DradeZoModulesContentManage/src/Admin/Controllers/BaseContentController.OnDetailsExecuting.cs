using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> :
        AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
            where TModel : class, IContent, new()
            where TLogic : BaseContentLogic<TModel>
            where THistory : BaseHistory, new()
            where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        #region 详情页设置

        /// <summary>
        /// Prepares the admin detail view of one content item: field visibility, extension fields,
        /// departments, permissions, rejection notes, audit labels, push options and the sections
        /// that show the item. Requires model.NodeId to have a value.
        /// </summary>
        protected override void OnDetailsExecuting(TModel model)
        {
            var node = contentNodeLogic.GetEntity(model.NodeId.Value);

            // A non-empty "islink" query value turns link mode on when it parses as true; when it
            // parses as false, a non-empty LinkUrl still turns it on. A value that is not "true"
            // or "false" makes Convert.ToBoolean throw.
            bool isOuterLinks = !string.IsNullOrEmpty(Request.Get("islink")) ? (Convert.ToBoolean(Request.Get("islink")) || !string.IsNullOrEmpty(model.LinkUrl)) : !string.IsNullOrEmpty(model.LinkUrl);
            bool isFriendlyLink = !string.IsNullOrEmpty(Request.Get("isfriendlylink")) ? Convert.ToBoolean(Request.Get("isfriendlylink")) : false;
            // Hit count and view path are hidden for outer links and shown otherwise.
            if (isOuterLinks)
            {
                InjectPropertyDynamicMetadata(n => n.Hits, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.ContentViewPath, new DynamicPropertySetting { ShowForDisplay = false });
            }
            else
            {
                InjectPropertyDynamicMetadata(n => n.Hits, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.ContentViewPath, new DynamicPropertySetting { ShowForDisplay = true });
            }

            var list = contentExtendFieldLogic.GetMany(x => x.MoldId == node.MoldId);
            contentExtendFieldLogic.InjectExtendFieldList(list, HttpContext);

            model.ExtendContentObject.InitExtendContent(list, model.ExtendContent);

            InjectDataSource("ExtendFieldList", list);

            InjectDataSource(s => s.DepartmentId, dispatchDepartmentLogic.GetCurrentSiteGlobalDepartment().BuildList(pi => pi.DepartmentName, v => v.DepartmentId));

            InjectNodePermission(model.NodeId.Value);

            model.ContentCollectionTrackList = Logic.GetContentCollectionTrack(model.ContentId);

            // The track list is hidden only for link items that have no tracks. Non-link items
            // always show it, even when it is empty.
            if (model.LinkUrl != null && !model.ContentCollectionTrackList.Any())
            {
                InjectPropertyDynamicMetadata(n => n.ContentCollectionTrackList, new DynamicPropertySetting { ShowForDisplay = false });
            }

            model.ContentAuditProcessNotApproveOpinionList = Logic.GetContentAuditProcessNotApproveOpinionList(model);

            if (model.LinkUrl != null && !model.ContentAuditProcessNotApproveOpinionList.Any())
            {
                InjectPropertyDynamicMetadata(n => n.ContentAuditProcessNotApproveOpinionList, new DynamicPropertySetting { ShowForDisplay = false });
            }

            model.ContentNotApproveOpinionList = Logic.GetContentNotApproveOpinionList(model);

            if (model.LinkUrl != null && !model.ContentNotApproveOpinionList.Any())
            {
                InjectPropertyDynamicMetadata(n => n.ContentNotApproveOpinionList, new DynamicPropertySetting { ShowForDisplay = false });
            }

            // Shows the inputter's nickname when the stored name matches an administrator account,
            // and keeps the raw name otherwise.
            Administrator administratorEntity = administratorLogic.GetEntity(a => a.AdministratorName == model.Inputter);

            if (administratorEntity != null)
            {
                model.Inputter = administratorEntity.NickName;
            }

            var aduitName = string.Empty;
            // mold stays null when the node has no mold type.
            var mold = node.MoldId.HasValue ? ContentMoldLogic.GetEntity(node.MoldId.Value) : null;

            ViewBag.AuditProcessStepStatus = auditProcessStepLogic.GetAuditProcessStepStatus(model.NodeId.Value);

            ViewBag.ShowEditBtn = Editable(model.ContentId, out aduitName);

            ViewBag.ShowDeleteBtn = Deleteable(model.ContentId);

            ViewBag.ContentDisplayStatus = Logic.GetStatusDisplayText(model);

            ViewBag.NodeId = model.NodeId;

            ViewBag.MoldId = mold?.MoldId;

            ViewBag.MoldType = mold?.MoldType.ToString();

            ViewBag.PushPermission = purviewHelper.SiteAuthorize(ModuleName, "BaseContentPush", "*");

            ViewBag.SiteInterfaceList = Logic.IsHaveDataExchangeInterfaceList();

            // True only when the current site has id 1.
            ViewBag.DefaultSiteId = SiteContext.Current.SiteId == 1;

            InjectAuditProcessStepDataToManage();

            // Deleted and rejected items hide the status field. For those states, the timestamp
            // label below carries the meaning instead.
            if (model.Status == Status.Deleted || model.Status == Status.NotApprove)
            {
                InjectPropertyDynamicMetadata(n => n.Status, new DynamicPropertySetting { ShowForDisplay = false });
            }

            // The branch order matters. NotApprove is tested first, so any state at or above
            // AwaitingReview is labelled as audit time before the Deleted check is reached. States
            // below AwaitingReview other than Deleted hide the timestamp.
            if (model.StatusUpdateTime.HasValue)
            {
                if (model.Status == Status.NotApprove)
                {
                    InjectPropertyDynamicMetadata(n => n.StatusUpdateTime, new DynamicPropertySetting { DisplayName = "退稿时间" });
                }
                else if (model.Status >= Status.PendingAudit)
                {
                    InjectPropertyDynamicMetadata(n => n.StatusUpdateTime, new DynamicPropertySetting { DisplayName = "审核时间" });
                }
                else if (model.Status == Status.Deleted)
                {
                    InjectPropertyDynamicMetadata(n => n.StatusUpdateTime, new DynamicPropertySetting { DisplayName = "删除时间" });
                }
                else
                {
                    InjectPropertyDynamicMetadata(n => n.StatusUpdateTime, new DynamicPropertySetting { Hidden = true, ShowForDisplay = false });
                }
            }
            else
            {
                InjectPropertyDynamicMetadata(n => n.StatusUpdateTime, new DynamicPropertySetting { Hidden = true, ShowForDisplay = false });
            }

            // ActualContent is set only when the entity is found. The lookup can also return null,
            // and the node list below then treats the item as an original.
            if (model.ActualContentId.HasValue && model.ActualContentId > 0)
            {
                var actualContent = Logic.GetEntity(model.ActualContentId.Value);
                if (actualContent != null)
                {
                    model.ActualContent = actualContent;
                }
                model.IsEditableActualContent = baseContentLogicHelper.Editable<TModel>(model.ActualContentId.Value);
            }
            // mold is null when the node has no MoldId, and the model type then stands in, as on the
            // modify page. The ViewBag values above use mold?. instead.
            SetPushedContents(model, mold != null ? mold.MoldType : (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name));

            // With an audit process, the "pending audit" control needs both last-approve
            // permission and the node's Audit right. Without one, the Audit right alone is enough.
            // Super admins always see it.
            if (node.AuditProcessId != null)
            {
                ViewBag.ShowPendingAuditWait = (auditProcessStepLogic.HasLastApprovePermission(node.NodeId) && nodeInformationPermissionHelper.AuthorizeByNodeId(node.NodeId, "Audit")) || SiteContext.Current.Admin.IsSuperAdmin;
            }
            else
            {
                ViewBag.ShowPendingAuditWait = nodeInformationPermissionHelper.AuthorizeByNodeId(node.NodeId, "Audit") || SiteContext.Current.Admin.IsSuperAdmin;
            }
            ViewBag.PlatformSensitiveInformationFiltering = SecurityConfig.Instance.SensitiveInformationFiltering;

            SetReturnUrlViewBag();

            // Push is allowed if the node's site permits sending to other sites, or if a non-site
            // relation designates this node id. The non-short-circuit | evaluates both operands.
            var allowGolobDis = interfaceAllowDesignatedSiteRelationLogic.Exists(x => !x.IsSiteOrNode && x.DesignatedSiteId == node.NodeId);
            var global = siteLogic.GetEntity(n => n.SiteId == node.SiteId);
            node.AllowPush = (global?.AllowSendToOtherSite ?? false) | allowGolobDis;
            Dictionary<string, string> nodeNameDic = new Dictionary<string, string>();
            if (model.ActualContentId != null && model.ActualContentId > 0 && model.ActualContent != null)
            {
                // Dictionary.Add throws on a duplicate key, so two entries resolving to the same
                // node directory would fail here. When this item references an actual content,
                // this item's node is marked "textRed" and the actual content's node "textBold".
                nodeNameDic.Add(contentNodeLogic.GetSourceNodeDirectory(model.NodeId.GetValueOrDefault()), "textRed");
                nodeNameDic.Add(contentNodeLogic.GetSourceNodeDirectory(model.ActualContent.NodeId.GetValueOrDefault()), "textBold");
                var vircos = Logic.GetVirtualContent(model.ActualContent.ContentId);
                var venmos = vircos.Where(n => n.Status != Status.Deleted).ToList();
                foreach (var item in venmos)
                {
                    // Only the non-deleted virtual copies of the actual content are listed, and
                    // each is marked "textRed".
                    nodeNameDic.Add(contentNodeLogic.GetSourceNodeDirectory(item.NodeId.GetValueOrDefault()), "textRed");
                }
            }
            else
            {
                // For an original item, its own node is bold and the nodes of its virtual copies
                // carry no style. Duplicate directories would also throw here.
                nodeNameDic.Add(contentNodeLogic.GetSourceNodeDirectory(model.NodeId.GetValueOrDefault()), "textBold");
                var virco = Logic.GetVirtualContent(model.ContentId);
                foreach (var item in virco)
                {
                    nodeNameDic.Add(contentNodeLogic.GetSourceNodeDirectory(item.NodeId.GetValueOrDefault()), string.Empty);
                }

            }

            ViewBag.NodeNameList = nodeNameDic;

            ViewBag.CreateTimeName = Logic.GetCreateTimeName(model);
        }

        #endregion
    }
}
