/*
 * Handles the admin POST that creates a content item. It first checks the content-range
 * permission, then turns encoded angle brackets in the titles into full-width characters and fills
 * in the owning site and department. Next it resolves the target node and branches on the
 * requested status. Items being published or sent for audit need audit permission and may be
 * diverted to pending audit. They are then saved and followed by virtual-content sync, index
 * instructions, cache clearing, audit history, identifier collection, auto-push and notifications.
 * All other statuses get a shorter save-and-notify path, and either branch returns a failed save
 * result unchanged.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 后台基内容控制器
    /// </summary>
    /// <typeparam name="TModel">泛型模板，基内容类，比如Advice,PublicInformation</typeparam>
    /// <typeparam name="TLogic">泛型模板，基逻辑，比如AdviceLogic,PublicInformationLogic</typeparam>
    /// <typeparam name="THistory">泛型模板，内容历史类，比如PublicInformationHistory</typeparam>
    /// <typeparam name="THistoryLogic">泛型模板，内容历史逻辑，比如PublicInformationHistoryLogic</typeparam>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> :
        AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 新建
        /// </summary>
        /// <returns></returns>
        [NotSiteConstraintDataPurview]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Create(TModel model)
        {
            // The range check runs before the model is modified, so a rejected request leaves the
            // posted values untouched.
            if (!Logic.IsPermissionContentRange(model, default))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }

            // The Title is assumed non-null here, unlike Subheading and TitleIntact. Encoded angle
            // brackets become full-width ＜ and ＞, so "a &lt;b&gt;" is stored as "a ＜b＞" and is
            // never turned back into markup.
            model.Title = model.Title.Replace("&lt;", "＜").Replace("&gt;", "＞").Replace("&amp;", "&");
            // Subheading and TitleIntact are optional, so they are only normalized when present.
            if (model.Subheading != null)
            {
                model.Subheading = model.Subheading.Replace("&lt;", "＜").Replace("&gt;", "＞").Replace("&amp;", "&");
            }
            if (model.TitleIntact != null)
            {
                model.TitleIntact = model.TitleIntact.Replace("&lt;", "＜").Replace("&gt;", "＞").Replace("&amp;", "&");
            }

            ComputeElementQuantity(model);
            var currentSite = siteLogic.CurrentSite();
            // Ownership always comes from the current site context, never from the posted form.
            // SourceSiteId is cleared, so a new item is stored as originating here.
            model.SourceSiteId = null;
            model.BelongSiteId = SiteContext.Current.SiteId;
            // When the context site id is 1, the department is a fixed string; for any other site
            // it is the current site's name.
            model.Department = SiteContext.Current.SiteId == 1 ? "电子政务办" : currentSite.SiteName;

            // A failed CheckSiteExist stops creation with a warning before any node lookup or save
            // happens.
            if (!CheckSiteExist(model))
            {
                return WarningMessage("外部链接地址的站点标识符不存在！");
            }

            //节点
            var node = contentNodeLogic.GetEntity(c => c.NodeId == (model.NodeId ?? SuperordinateId));
            // The node is looked up by the posted NodeId, falling back to SuperordinateId. When
            // the form gave no NodeId and the fallback node exists, its id is copied onto the
            // model.
            if (model.NodeId == null && node != null)
            {
                model.NodeId = node.NodeId;
            }

            if (model is PublicInformation publicInformation)
            {
                Logic.SetPublicInformationIdentifier(model, node, currentSite);
            }

            // Keywords are registered for full-text search before the save. This happens even if a
            // later check or the save itself fails.
            fulltextSearchProvider.AddFullTextByKeyword(model.Keyword);

            var operatorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
            // A publish request or a send-for-audit request takes this branch; every other status,
            // draft included, goes to the else branch.
            if (model.IsApprove() || model.Status == Status.ApproveWait)//发布和送审
            {
                model.StatusUpdateTime = DateTime.Now;
                // Audit permission is checked against SuperordinateId, not against the node
                // resolved above.
                var auth = nodeInformationPermissionHelper.AuthorizeByNodeId(SuperordinateId, "Audit");
                if (!auth)
                {
                    return ErrorMessage(NodePermissionErrorMessage);
                }
                var auditProcess = node.AuditProcessId != null
                    ? auditProcessLogic.GetEntity(node.AuditProcessId.Value)
                    : null;
                // Diversion applies only when the user is neither a site administrator nor a super
                // admin and the node has an audit process.
                if (siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员 &&
                    !SiteContext.Current.Admin.IsSuperAdmin && auditProcess != null)//不是系统超级管理员和总站超级管理员
                {
                    // Both cases end as PendingAudit; only the flag given to AuditProcess differs.
                    // For example, a publish request from an ordinary editor becomes PendingAudit
                    // with true, while a send-for-audit request passes false.
                    if (model.Status == Status.ApproveWait)
                    {
                        model.Status = Status.PendingAudit;//待审
                        Logic.AuditProcess(model, false);
                    }
                    else //发布
                    {
                        model.Status = Status.PendingAudit;
                        Logic.AuditProcess(model, true);
                    }
                }

                if (model.IsApprove())
                {
                    // Only items still approved after the audit diversion update the node's
                    // update-cycle statistics, using their PublishTime.
                    nodeUpdateCycleStatisticsLogic.UpdateNodeStatus(model.PublishTime, node.NodeId);
                }

                // BeforeModelCreateSave is a hook that runs just before the base save. A
                // non-Success MessageResult is returned as is, so nothing after it runs.
                BeforeModelCreateSave(model);
                var result = BaseCreate(model);
                if (((MessageResult)result).MessageType != MessageType.Success)
                {
                    return result;
                }

                // The saved entity is reloaded by ContentId so that the later steps work on the
                // stored state.
                var currentmodel = Logic.GetEntity(model.ContentId);
                if (model.TimedPublishTime.HasValue)
                {
                    timedPublishCacheLogic.AddCache(model);
                }

                //为虚拟内容设置状态
                var virtualmodels = Logic.GetVirtualList(currentmodel.ContentId);
                if (virtualmodels != null && virtualmodels.Any())
                {
                    foreach (var virtualmodel in virtualmodels)
                    {
                        // Each virtual copy takes the submitted and pushed flags from an untracked
                        // load of its own ContentId. It is then passed to distribution and
                        // collection under its own node.
                        var actualmodel = Logic.GetEntityAsNoTracking(virtualmodel.ContentId);
                        virtualmodel.IsSubmited = actualmodel.IsSubmited;
                        virtualmodel.IsPushed = actualmodel.IsPushed;
                        //内容分发、收集
                        SaveRelatedContent(virtualmodel.NodeId.Value, virtualmodel.ContentId, virtualmodel);
                    }
                }

                // Indexing and the later checks use the actual model resolved by GetActualModel
                // rather than the reloaded entity.
                currentmodel = Logic.GetActualModel(currentmodel);
                if (currentmodel.IsApprove())//如果在审核时直接设置发布，需要设置全文索引
                {
                    indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), currentmodel.ContentId);
                }

                var currentNodeId = currentmodel.NodeId.Value;

                //删除缓存
                baseContentLogicHelper.DeleteContentCache(currentmodel);

                //添加提交、审核历史
                Logic.AddAuditRecord(currentmodel, currentmodel.NodeId, false);

                //清除相关栏目视图缓存
                contentManageViewCacheManager.ClearViewCachesByNodeId(currentNodeId,
                    contentNodeLogic.GetAffectedNodes);

                //按标识符采集，有些栏目已经设置发布策略为按标识符采集，但是该标识符的内容还没添加。这些内容的
                //节点的列表是采集到的，因为在查询采集的源节点没有内容，所以不能采集。现在当内容添加后，重新查询
                //采集的源节点的内容列表，这就是需要调用的方法。
                baseContentLogicTModel.SetContentIdentifierLogic(model, node, currentSite);

                // Auto-push happens when the status's numeric value reaches the site's
                // AutoPushStatus threshold, except for Filing.
                if ((int)currentmodel.Status >= currentSite.AutoPushStatus && currentmodel.Status != Status.Filing)
                {
                    nodeCollectRelationLogic.AutoPushContentOnContentReleased(currentmodel, Url, SiteContext.Current.Admin.AdministratorInfo.AdministratorId, SiteContext.Current.Admin.AdministratorInfo.AdministratorName);
                }

                if (currentmodel.Status >= Status.PendingAudit && currentmodel.Status < Status.Approve) //只有待审、审核中状态才发送通知
                {
                    // The second argument is true only for PendingAudit.
                    Logic.ContentManageNotify(currentmodel, currentmodel.Status == Status.PendingAudit, Url);
                }
                return result;
            }
            else
            {
                // This branch uses the same save hook and early return, but skips audit
                // permission, virtual sync, indexing and cache clearing.
                BeforeModelCreateSave(model);
                var result = BaseCreate(model);
                if (((MessageResult)result).MessageType != MessageType.Success)
                {
                    return result;
                }

                if (model.TimedPublishTime.HasValue)
                {
                    timedPublishCacheLogic.AddCache(model);
                }


                // This branch calls SetContentIdentifierLogic on Logic, whereas the audit branch
                // calls it on baseContentLogicTModel.
                Logic.SetContentIdentifierLogic(model, node, currentSite);

                //提醒实际和虚拟内容
                var currentmodel = Logic.GetActualModel(model);
                // Drafts send no notices. Any other status notifies content management and reminds
                // both actual and virtual content, with the current administrator as operator.
                if (currentmodel.Status != Status.Draft)
                {
                    Logic.ContentManageNotify(currentmodel, currentmodel.Status == Status.PendingAudit, Url);

                    Logic.SendNoticeRemindActualAndVirtual(currentmodel, operatorId, false, "", "", null);
                }
                return result;
            }
        }
    }
}
