/*
 * Handles the posted edit form for a content item. It loads the stored record first, and that
 * record and its status drive later permission checks, status timestamps, node-change handling and
 * notifications. It rejects the request on failed permission, audit-lock, validation, site, node
 * or image-download checks. It carries server-owned fields from the stored record onto the
 * submitted model, compares a copy with history, and saves. After saving it syncs push and
 * external copies, the routing URL, audit records, virtual copies, caches, static HTML and search
 * keywords.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理基控制器
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 修改指定模型
        /// </summary>
        /// <param name="model">实体模型</param>
        /// <returns>修改视图</returns>
        [ModifyAction]
        [ValidateAntiForgeryToken]
        [HttpPost]
        [NodePermissionSetPermission("ContentId", Purview = "Edit")]
        public override ActionResult Modify(TModel model)
        {
            // Stored record before this edit; most later steps read the old values from here, not
            // from the posted model.
            var oldEntity = Logic.GetEntityAsNoTracking(model.ContentId);
            // Taken before any change, then handed to SendVirtualContent after the save.
            Status oldStatus = Logic.GetOldStatusByCurrentAdmin(oldEntity);
            var node = contentNodeLogic.GetEntity(oldEntity.NodeId.Value);
            var oldVirtualEntity = Logic.GetVirtualContent(model.ContentId); //获取虚内容原来的状态
            var oldContentStatus = oldEntity.Status;
            // CreateTime is not taken from the form: it is copied from the stored record here and
            // copied again after saving.
            model.CreateTime = oldEntity.CreateTime;
            if (!Logic.IsPermissionContentRange(model, oldEntity))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            // Example: a node with EnableModifyAfterAudit off, stored status Approve and a
            // non-super admin gets the warning; a super admin passes.
            var checkStatus = new[] { Status.Approve, Status.ApproveWait, Status.Filing };
            if (!node.EnableModifyAfterAudit && checkStatus.Contains(oldEntity.Status) && !SiteContext.Current.Admin.IsSuperAdmin)
            {
                return WarningMessage("当前管理员在该节点没有权限修改审核通过后的内容！");
            }
            // Titles arrive HTML-encoded. Angle brackets become full-width characters, so a saved
            // title can never produce live markup. "&amp;" is decoded last so that "&amp;lt;" ends
            // as the literal text "&lt;" and is not turned into a bracket.
            model.Title = model.Title.Replace("&lt;", "＜").Replace("&gt;", "＞").Replace("&amp;", "&");
            if (model.Subheading != null)
            {
                model.Subheading = model.Subheading.Replace("&lt;", "＜").Replace("&gt;", "＞").Replace("&amp;", "&");
            }
            if (model.TitleIntact != null)
            {
                model.TitleIntact = model.TitleIntact.Replace("&lt;", "＜").Replace("&gt;", "＞").Replace("&amp;", "&");
            }
            // An approved save drops any pending timed publish, both on the model and in the
            // timed-publish cache.
            if (model.IsApprove())
            {
                model.TimedPublishTime = null;
                timedPublishCacheLogic.DeleteCache(model);
                nodeUpdateCycleStatisticsLogic.UpdateNodeStatus(model.PublishTime, model.NodeId.Value);
            }

            // The timed approve-wait time always keeps its stored value, whatever the form posted.
            model.TimedApproveWaitTime = oldEntity.TimedApproveWaitTime;
            if (model.BelongSiteId == null)
            {
                model.BelongSiteId = SiteContext.Current.SiteId;
            }

            // Runs before the ModelState check, so the validation result reflects the computed
            // element counts.
            this.ComputeElementQuantity(model);
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }

            if (!CheckSiteExist(model))
            {
                return WarningMessage("外部链接地址的站点标识符不存在！");
            }

            // A null NodeId is looked up as 0, and a missing node stops the save with a warning.
            var newNode = contentNodeLogic.GetEntity(model.NodeId ?? 0);
            if (newNode == null)
            {
                return WarningMessage("保存时数据出错，节点不存在！");
            }
            // Example: VirtualNodeIds [5, 8] with target NodeId 8 is rejected; the target node
            // must not already hold a virtual copy of this content.
            if (model.VirtualNodeIds != null && model.VirtualNodeIds.Count > 0)
            {
                //如果目标节点存在虚内容，则不允许换目标节点 
                if (model.NodeId != null && model.VirtualNodeIds.Contains(model.NodeId.Value))
                {
                    return WarningMessage(model.Title + $" 不允许更换到已有虚内容的节点，目标节点：{newNode.NodeName};");
                }
            }
            //修改不是本身产生的实体（链接） && 更换节点时要判断管理员在本节点和目标节点是否有管理权限
            //(实体节点目标节点是同一个节点时据不判断)
            if (oldEntity.ActualContentId == null && oldEntity.NodeId != model.NodeId)
            {
                //管理员有没对全站权限的content-manage视图
                var nodePermissionSetAllRelationLog = nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(
                    SiteContext.Current.SiteId,
                    SiteContext.Current.Admin.AdministratorInfo.AdministratorId,
                    "Manage");
                // Without site-wide Manage rights, the admin needs Manage on both the current and
                // the target node to move the content.
                if (!nodePermissionSetAllRelationLog)
                {
                    var manageNodeIds = contentNodeLogic.GetPermissionNodeIds("Manage");
                    var nodeIds = manageNodeIds?.ToList();
                    if (!nodeIds.Contains(oldEntity.NodeId.Value))
                    {
                        return WarningMessage($"当前管理员在内容所属的节点：{node.NodeName} 无管理权限，无法更换所属节点。");
                    }

                    if (!nodeIds.Contains(model.NodeId.Value))
                    {
                        return WarningMessage($"当前管理员在目标节点：{newNode.NodeName} 无管理权限，无法更换所属节点。");
                    }
                }
                // After the node-change checks pass, the old node's cached and static HTML copies
                // of the content are removed.
                baseContentLogicHelper.DeleteContentCache(oldEntity);
                staticHtmlContentHelper.Delete(oldEntity, "改变{MoldName}所属节点");
            }
            //删除旧虚内容缓存
            baseContentLogicHelper.DeleteOldVirtualContentCache(model);
            // The mold type of the target node selects which related-content rows are captured
            // below, before the save.
            var mold = ContentMoldLogic.GetEntity(x => x.MoldId == newNode.MoldId);
            var moldType = (int)mold.MoldType;

            //获取旧关联内容
            var relatedContentRelationOlds = relatedContentRelationLogic.GetMany(x =>
                    x.ContentId == model.ContentId && x.MoldId == moldType)
                .ToList();

            BeforeChangeNode(model, newNode, true);
            // Site 1 always gets a fixed department name; other sites use the current site's name.
            model.Department = SiteContext.Current.SiteId == 1 ? "电子政务办" : siteLogic.CurrentSite().SiteName;
            model.UpdateTime = DateTime.Now;

            BeforeModelSave(model);

            // When the site is set to handle image-download errors, a failed external image
            // download in BeforeModelSave aborts the save with its message.
            var siteContentManageConfigs = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            if (siteContentManageConfigs != null && siteContentManageConfigs.DownloadImageExceptionHandle)
            {
                if (!string.IsNullOrEmpty(DownloadImageExceptionMessage))
                {
                    return WarningMessage("外链图片下载失败！", DownloadImageExceptionMessage);
                }
            }
            // Computes the final status; the branches after this read model.Status, not the posted
            // value.
            SetModifyStatus(model, newNode);
            if (model.Status == Status.PendingAudit)
            {
                var currentManagerId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
                ContentManageNotify(model, oldContentStatus, true);
                Logic.SendNoticeRemindActualAndVirtual(model, currentManagerId);
            }

            // Statuses whose numeric value is 98 or more, and NotApprove, reset the audit process
            // step.
            if ((int)model.Status >= 98 || model.Status == Status.NotApprove) //已发布，归档，定时
            {
                model.AuditProcessStepStatus = 0;
            }

            // Example: new status Approve with a stored status at or below 98 stamps
            // StatusUpdateTime; a move into NotApprove also stamps it; any other status clears it.
            if ((model.IsApprove() || model.Status == Status.ApproveWait) && (int)oldEntity.Status <= 98)
            {
                model.StatusUpdateTime = DateTime.Now;
            }
            else if (model.Status == Status.NotApprove && oldEntity.Status != Status.NotApprove)
            {
                model.StatusUpdateTime = DateTime.Now;
            }
            else if (model.Status != Status.Approve && model.Status != Status.ApproveWait
                     && model.Status != Status.NotApprove)
            {
                model.StatusUpdateTime = null;
            }
            // Counters, routing and sync directories are not editable and always keep their stored
            // values.
            model.Likes = oldEntity.Likes;
            model.Favorites = oldEntity.Favorites;
            model.CommentCount = oldEntity.CommentCount;
            model.SentToTargetNodeDirectory = oldEntity.SentToTargetNodeDirectory;
            model.SourceNodeDirectory = oldEntity.SourceNodeDirectory;
            model.ContentRouteUrl = oldEntity.ContentRouteUrl;
            // AutoSync survives only for pushed or submitted content that was already syncing and
            // whose body IsSameContent still matches; all other content stops syncing.
            if (oldEntity.SourceType == SourceType.Push || oldEntity.SourceType == SourceType.Submit)
            {
                model.AutoSync = oldEntity.AutoSync && Logic.IsSameContent(model, oldEntity);
            }
            else
            {
                model.AutoSync = false;
            }
            model.Inputter = oldEntity.Inputter;
            //如果定时发布时间不为空，那么把内容加入定时发布的缓存里。
            if (model.TimedPublishTime != null)
            {
                // A timed publish time still set at this point puts the content into the
                // timed-publish cache.
                timedPublishCacheLogic.AddCache(model);
            }

            // The comparison copy has the stored status and reset extended data, and the change
            // check runs on it before Logic.Modify is called.
            var oldModel = model.AutoMapTo<TModel, TModel>();//拿个副本
            oldModel.Status = oldEntity.Status;
            Logic.ResetExtendData(oldModel);//把拿来比较的副本回滚

            var isHistory = HistoryLogic.IsChangeData(oldModel);
            // The save comes after every field above is final; later steps act on the saved state.
            Logic.Modify(model);
            AfterModelSaved(model);

            // Passes the stored record so push targets can be synced against the previous version.
            baseContentLogicHelper.AutoSyncPushContent(model, oldEntity);

            // External site-group status is synced only when the status really changed, and only
            // for approve, approve-wait or pending audit.
            if (model.Status != oldEntity.Status)
            {
                if (model.Status == Status.Approve || model.Status == Status.ApproveWait)
                {
                    Logic.SyncExternalSiteGroupApproveStatus(model);
                }
                else if (model.Status == Status.PendingAudit)
                {
                    Logic.SyncExternalSiteGroupPendingAuditStatus(model);
                }
            }
            Logic.UpdateLinkContentPendingAudit(model);
            var nodeId = model.NodeId.Value;
            // Loads the saved row again so the route URL and static HTML use the stored data, not
            // the posted model.
            var entity = Logic.GetEntity(x => x.ContentId == model.ContentId);
            Logic.UpdateContentRouteUrl(entity);

            //缓存被修改(查看视图缓存自行刷新不用管理员手动刷新。且管理员手动刷新会导致部分栏目页禁用)
            if (model.IsApprove() || model.Status == Status.ApproveWait)
            {
                // Approved or approve-wait saves get an audit record; auto-push to collecting
                // nodes runs only when the status changed.
                Logic.AddAuditRecord(model, model.NodeId, false);
                var currentAdminInfo = SiteContext.Current.Admin.AdministratorInfo;
                if (model.Status != oldEntity.Status)
                {
                    nodeCollectRelationLogic.AutoPushContentOnContentReleased(model, Url, currentAdminInfo.AdministratorId, currentAdminInfo.AdministratorName);
                }

                // View caches of the node and the nodes it affects are cleared, so pages refresh
                // without a manual rebuild.
                contentManageViewCacheManager.ClearViewCachesByNodeId(nodeId, contentNodeLogic.GetAffectedNodes);
            }
            model.CreateTime = oldEntity.CreateTime;

            //虚内容列表 请求慢进程被回收的问题
            var virtualIds = baseContentLogicHelper.SendVirtualContent(model, oldStatus);
            // For each id from SendVirtualContent, a history entry with a creation-time change is
            // added.
            if (virtualIds.Any())
            {
                // Iterates over a copy because unapproved ids are removed from virtualIds inside
                // the loop.
                foreach (var item in virtualIds.ToArray())
                {
                    var virtualModel = Logic.GetEntity(item);
                    //虚内容的真实节点发布状态不是已发布的就移除
                    var addHistory = new THistory
                    {
                        SourceId = item,
                        Details = $"{{\"NewData\":{{\"CreateTime\":\"{DateTime.Now:yyyy-MM-dd HH:mm}\"}},\"OldData\":{{\"CreateTime\":\"null\"}}}}",
                        UserName = SiteContext.Current.Admin.AdministratorName,
                        IpAddress = IPHelper.GetClientIP(),
                        SubmitTime = DateTime.Now
                    };
                    HistoryLogic.Add(addHistory);
                    // Approved virtual copies get their cache cleared; the rest are removed so no
                    // static HTML is made for them.
                    if (virtualModel.IsApprove())
                    {
                        baseContentLogicHelper.DeleteContentCache(virtualModel);
                    }
                    else
                    {
                        virtualIds.Remove(item);
                    }
                }

                if (virtualIds.Any())
                {
                    // Only approved virtual ids remain here for the batch static-HTML add.
                    staticHtmlContentHelper.BatchAdd<TModel>(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorName, virtualIds, "添加{MoldName}到其他节点");
                }
            }

            // Related content is saved again for every virtual copy, each under its own node.
            var virtuals = Logic.GetVirtualList(model.ContentId);
            if (virtuals != null && virtuals.Any())
            {
                foreach (var item in virtuals)
                {
                    SaveRelatedContent(item.NodeId.Value, item.ContentId, item);
                }
            }
            // Cache and static HTML are refreshed when the status moved into or out of approval,
            // or when it stayed approved and the history check found changed data.
            if (Logic.IsApproveOrUnApprove(model, oldContentStatus) || (Logic.IsKeepApprove(model, oldContentStatus) && isHistory))
            {
                baseContentLogicHelper.DeleteContentCache(model);

                //如果转专栏文章，需要删除原栏目页
                if (model is Article article && !((Article)(object)oldEntity).IsExclusive && article.IsExclusive)
                {
                    // An article newly marked exclusive has its static page deleted; the Add
                    // branch is then skipped.
                    staticHtmlContentHelper.Delete(entity, "修改{MoldName}", true);
                }
                else if (Logic.IsContentAddStaticHtml(model))
                {
                    //模型保存的时候管理员在内容管理填了分页内容，也会产生静态文件
                    staticHtmlContentHelper.Add(entity, "修改{MoldName}");
                }

            }
            // Uses the related-content rows captured before the save, so caches of items that are
            // no longer linked are cleared too.
            baseContentLogicHelper.DeleteOldRelatedContentCache(model, relatedContentRelationOlds);

            //分词库
            fulltextSearchProvider.AddFullTextByKeyword(model.Keyword);
            // Keywords are added to the full-text word list, then the editor's images are
            // downloaded.
            DownUEditorImageAsync(model.ContentId, model);

            // Publish notifications go out only on a first move into Approve, not from
            // approve-wait and not when it was already approved.
            if (oldContentStatus != Status.ApproveWait && oldContentStatus != Status.Approve && model.Status == Status.Approve)
            {
                ContentManageNotify(model, oldContentStatus);
                ContentManageNotifySource(model);
            }

            // Passes the stored node id, so a node change still returns to the original node.
            return ModifySuccess(model, oldEntity.NodeId.Value);
        }
    }
}
