/*
 * Approves and publishes a batch of content items in one admin POST. The requested ids are
 * narrowed in three stages: the filter helper, items whose node is open, and items whose status is
 * at least ApproveWait. Each stage returns an error if nothing is left. The remaining items then
 * get history recorded, view caches cleared, index updates queued and timed-publish history saved.
 * Linked copies and the items themselves are set to Approve with their timed-publish fields
 * cleared, and static pages are queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理器控制器基类
    /// </summary>
    // ReSharper disable once UnusedTypeParameter
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic>
        where TModel : class, IContent, new()
        where THistory : Foundation.History.BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 批准并发布内容
        /// </summary>
        [NodePermissionSetPermission("ids", Purview = "Audit")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult BatchApproveAndRelease(ICollection<int> ids)
        {
            var releaseIds = new List<int>();
            // FilterReleaseIds fills releaseIds from the requested ids, so only the ids it keeps
            // go on to the later checks.
            FilterReleaseIds(releaseIds, ids);

            // An empty request also ends here, with the permission error.
            if (releaseIds.Any() == false)
            {
                return ErrorMessage("您无权限执行此操作！");
            }

            // 开启的节点
            var openids = Logic.GetMany(m => releaseIds.Contains(m.ContentId) && (int)m.Node.NodeStatus == (int)NodeStatus.Open).Select(m => m.ContentId).ToList();
            // Items under a node that is not open are dropped silently when at least one other
            // item passes.
            if (openids.Any() == false)
            {
                return ErrorMessage("节点未开启，无权执行此操作");
            }

            //已经是批准状态的文章   
            var contents = Logic.GetMany(m => openids.Contains(m.ContentId) && (int)m.Status >= (int)Status.ApproveWait).ToList();
            // Status is compared as an int, so every status ranked at or above ApproveWait passes.
            if (contents.Any() == false)
            {
                return ErrorMessage("只有终审通过待发布的内容才能批量发布！");
            }

            // This is a deferred query over the in-memory list and is enumerated again at each use
            // below. It stays stable because contents is not modified after this point.
            var contentids = contents.Select(m => m.ContentId);

            //文章批量发布
            UpdateHistory(contents, (int)Status.Approve);

            //清除栏目访问缓存
            contentManageViewCacheManager.ClearViewCachesByNodeIds(contents.Select(x => x.NodeId.Value), contentNodeLogic.GetAffectedNodes);

            // Index update instructions are queued for all approved ids under this logic's index
            // provider name.
            indexInstructionProvider.BatchAddUpdateInstruction(this.Logic.GetIndexContentProviderName(), contentids.ToArray());

            //定时发布文章历史记录保存
            TimedPublishHistory(contents);

            //批量修改定时发布的链接关系
            Logic.BatchUpdate(m => contentids.Contains(m.ActualContentId.Value) && m.SourceId == 0 && m.NodeId != null,
                m => new TModel { Status = Status.Approve, TimedPublishTime = null, AutoSync = false, ExternalSyncStatus = default(ExternalSyncStatus) });

            //批量修改定时发布的源文章状态
            var linkIds = Logic.Repository.GetMany(m => contentids.Contains(m.ActualContentId.Value) && m.SourceId == 0 && m.NodeId != null).Select(c => c.ContentId);
            // The linkIds predicate is the same as the earlier update's and does not test Status,
            // so it finds the same rows that were just updated.
            timedPublishCacheLogic.BatchDeleteCache(linkIds, typeof(TModel).Name);
            // The source items are updated only after their linked copies and those copies' cache
            // entries are handled.
            BatchUpdate(m => contentids.Contains(m.ContentId),
                m => new TModel { Status = Status.Approve, AutoSync = false, TimedPublishTime = null, ExternalSyncStatus = default(ExternalSyncStatus) });
            timedPublishCacheLogic.BatchDeleteCache(contentids, typeof(TModel).Name);


            //前台文章详细页面内容推荐等缓存清除
            baseContentLogicHelper.DeleteContentCache<TModel>(contentids.ToArray());

            //生成视图
            staticHtmlContentHelper.BatchAdd<TModel>(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorName, contentids.ToList(), "批量发布{MoldName}");

            return SuccessMessage("已批量将发布状态设置成已发布！");
        }
    }
}
