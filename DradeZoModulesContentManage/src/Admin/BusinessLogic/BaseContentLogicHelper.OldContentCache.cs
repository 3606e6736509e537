/*
 * Clears cached content after an item is edited, leaves virtual nodes, or goes back from approved
 * to pending. The old related-content links are compared with the relations still stored for the
 * item, and only the links that disappeared trigger cache deletion for every content type.
 * Approved virtual copies in nodes the item no longer lists have their caches cleared and, when a
 * request context exists, are batch-deleted as static pages. Moving an approved item back to
 * pending first saves the model, then queues removal from the index and clears the view, content
 * and timed-publish caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogicHelper : IInjectedService
    {
        // 删除旧的相关内容缓存
        public void DeleteOldRelatedContentCache<T>(T model, List<RelatedContentRelation> oldRelatedContentRelations) where T : class, IContent, new()
        {
            //删除修改内容的旧的相关内容缓存
            if (oldRelatedContentRelations.Any())
            {
                //删除修改内容作为关联内容时相关其他项的含引用相关内容缓存
                //删除修改前的内容作为关联内容时相关其他项的删除
                var deleteRelatedContentRelations = oldRelatedContentRelations;
                //仅当关联项作为关联内容时才删除
                var node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId);
                // Assumes the node exists. The mold's MoldType is cast to int to match the MoldId
                // stored on relations.
                var mold = contentMoldLogicHelper.GetEntity(x => x.MoldId == node.MoldId);
                var relations = relatedContentRelationLogic.GetMany(x => x.RelateContentId.HasValue && x.ContentId == model.ContentId
                                                                    && x.MoldId == (int) mold.MoldType);
                // With no current relations, every old relation is treated as gone. Otherwise only
                // those missing under the comparer are kept, so old {A,B} with current {B} leaves
                // {A}.
                if (relations.Any())
                {
                    //删除在修改操作后已不再是关联项
                    deleteRelatedContentRelations = oldRelatedContentRelations.Except(relations.ToList(), relatedContentRelationEqualityComparer).ToList();
                }

                if (deleteRelatedContentRelations.Any())
                {
                    // The same relation list goes to each of the six content types with both flags
                    // set to true.
                    DeleteRelatedContentCacheByRelation<Article>(deleteRelatedContentRelations, true, true);
                    DeleteRelatedContentCacheByRelation<Content>(deleteRelatedContentRelations, true, true);
                    DeleteRelatedContentCacheByRelation<Photo>(deleteRelatedContentRelations, true, true);
                    DeleteRelatedContentCacheByRelation<Video>(deleteRelatedContentRelations, true, true);
                    DeleteRelatedContentCacheByRelation<PublicInformation>(deleteRelatedContentRelations, true, true);
                    DeleteRelatedContentCacheByRelation<Archive>(deleteRelatedContentRelations, true, true);
                }
            }
        }

        // 删除内容缓存
        public void DeleteContentCache<T>(ICollection<int> ids) where T : class, IContent, new()
        {
            // Each id is cleared on its own through the single-id overload.
            foreach (var id in ids)
            {
                DeleteContentCache<T>(id);
            }
        }

        // 删除内容缓存
        public void DeleteContentCache<T>(T model) where T : class,
            IContent, new()
        {
            // A null model is ignored.
            if (model != null)
            {
                DeleteContentCache<T>(model.ContentId);
            }
        }

        // 删除旧的虚拟内容缓存
        public void DeleteOldVirtualContentCache<T>(T model) where T : class, IContent, new()
        {
            var baseContentLogic = GetBaseContentLogic<T>();
            // Gets the virtual node ids currently recorded for this content.
            var removeVirtualNodeIds = baseContentLogic.GetVirtualNodeId(model.ContentId);
            if (removeVirtualNodeIds.Any())
            {
                // If the model lists no virtual nodes, all recorded ones are removed. For example,
                // recorded {3,5,7} with model {5} leaves {3,7}.
                if (model.VirtualNodeIds != null && model.VirtualNodeIds.Any())
                {
                    removeVirtualNodeIds = removeVirtualNodeIds.Except(model.VirtualNodeIds)?.ToList();
                }

                if (removeVirtualNodeIds.Any())
                {
                    // Virtual copies point back to the real item through ActualContentId.
                    var virtualContents = baseContentLogic.Repository.GetMany(x => x.ActualContentId == model.ContentId
                                                                                   && removeVirtualNodeIds!.Contains(x.NodeId.Value)).ToList();

                    //删除缓存
                    foreach (var virtualContent in virtualContents.ToArray())
                    {
                        // The loop walks an array snapshot, so removing from the list inside it is
                        // allowed. Unapproved copies are dropped so only approved ones reach the
                        // batch delete.
                        if (virtualContent.IsApprove())
                        {
                            DeleteContentCache<T>(virtualContent);
                        }
                        else
                        {
                            virtualContents.Remove(virtualContent);
                        }
                    }

                    // The site id and administrator name come from SiteContext, so this step runs
                    // only when a request context is present.
                    if (SiteContext.Current.Context != null && virtualContents.Any())
                    {
                        //虚拟内容直接删除并创建结果信息  
                        staticHtmlContentHelper.BatchDelete<T>(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorName, virtualContents.Select(x => x.ContentId).ToList(), "删除虚{MoldName}");
                    }
                }
            }
        }

        // 批量设置内容为待审状态
        public void BatchSetApproveWait<T>(T model) where T : class, IContent, new()
        {
            var baseContentLogic = GetBaseContentLogic<T>();

            // This is evaluated before the status check. NodeId.Value assumes that a non-null
            // model has a node.
            var hasNodeApprovePermission = model != null && contentNodeLogic.HasNodeApprovePermission(model.NodeId.Value);
            // Applies only to approved items with ActualContentId above zero, when the user has
            // node approval permission, is a super admin or is a site administrator.
            if (model != null && model.IsApprove() && model.ActualContentId > 0
                                   && (hasNodeApprovePermission || SiteContext.Current.Admin.IsSuperAdmin || siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员))//由审核通过状态变成待审状态
            {
                // The timed publish time and AutoSync are cleared before Modify saves the pending
                // status.
                model.TimedPublishTime = null;
                model.Status = Status.ApproveWait;
                model.AutoSync = false;
                baseContentLogic.Modify(model);
                // The index deletion is queued under this content type's index provider name.
                indexInstructionProvider.AddDeleteInstruction(baseContentLogic.GetIndexContentProviderName(), model.ContentId);
                contentManageViewCacheManager.ClearViewCachesByNodeId(model.NodeId.Value, contentNodeLogic.GetAffectedNodes);

                //删除缓存
                DeleteContentCache(model);
                // The timed-publish cache is removed after the content cache.
                timedPublishCacheLogic.DeleteCache<T>(model);
            }
        }
    }
}
