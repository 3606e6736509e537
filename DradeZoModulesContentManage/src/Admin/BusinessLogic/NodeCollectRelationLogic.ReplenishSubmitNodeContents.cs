/*
 * Re-submits the approved content already sitting in a collected node so it goes out again through
 * auto-push. The method first checks that the node is a content node with a mold and at least one
 * collector, and that collect relations point at it. It then resolves the push targets once and
 * loads the node's approved, non-archived items of the mold's type as IContent. Each item is
 * handed to BaseContentPushLogicHelper on a background task inside its own service scope. The
 * method returns nothing and does not wait for the push, so callers cannot tell when the items
 * have been submitted.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using System.Threading.Tasks;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeCollectRelationLogic : CachedBaseLogic<NodeCollectRelation, GenericCachedRepository<NodeCollectRelation, ContentManageDbContext>>
    {
        /// <summary>
        /// Does nothing and returns silently unless every condition in the nested checks holds; the
        /// administrator and site values are passed unchanged to every submit call.
        /// </summary>
        public void ReplenishSubmitNodeContents(int nodeId, int administratorId, string administratorName, int currentSiteId)
        {

            var node = nodeLogic.GetEntity(nodeId);
            // NodeCollectedByCount must be positive, so a node with a count of 0 is skipped before
            // any relation or content query runs.
            if (node != null && node.NodeType == NodeType.Content && node.MoldId.HasValue && node.NodeCollectedByCount > 0)
            {
                var contentMold = contentMoldLogic.GetEntity(node.MoldId.Value);
                if (contentMold != null)
                {
                    // Serves as a gate: when no relation row has this node as CollectNodeId, no
                    // content is loaded or pushed.
                    var collectReltaionList = GetMany(r => r.CollectNodeId == nodeId).ToList();
                    if (collectReltaionList.Any())
                    {
                        //  获取自动推送目标站ID
                        PushTargetInfoModel pushTargetModel = GetPushTargetInfoForCollectNode(nodeId, null);
                        // Filled by the switch from the logic class that matches the mold type,
                        // giving one list the loop can treat uniformly.
                        List<IContent> pendingCollectContents = null;
                        // Every branch applies the same filter: the item must have a NodeId equal
                        // to nodeId, a BelongSiteId, Approve status and Archived false, and is
                        // then cast to IContent.
                        switch (contentMold.MoldType)
                        {
                            case MoldType.Article:
                                pendingCollectContents = articleLogic.GetMany(a => a.NodeId.HasValue && a.NodeId == nodeId && a.BelongSiteId.HasValue && a.Status == Status.Approve && !a.Archived).Select(a => (IContent)a).ToList();
                                break;
                            case MoldType.Content:
                                pendingCollectContents = contentLogic.GetMany(c => c.NodeId.HasValue && c.NodeId == nodeId && c.BelongSiteId.HasValue && c.Status == Status.Approve && !c.Archived).Select(c => (IContent)c).ToList();
                                break;
                            case MoldType.Photo:
                                pendingCollectContents = photoLogic.GetMany(p => p.NodeId.HasValue && p.NodeId == nodeId && p.BelongSiteId.HasValue && p.Status == Status.Approve && !p.Archived).Select(p => (IContent)p).ToList();
                                break;
                            case MoldType.Video:
                                pendingCollectContents = videoLogic.GetMany(v => v.NodeId.HasValue && v.NodeId == nodeId && v.BelongSiteId.HasValue && v.Status == Status.Approve && !v.Archived).Select(v => (IContent)v).ToList();
                                break;
                            case MoldType.PublicInformation:
                                pendingCollectContents = publicInformationLogic.GetMany(p => p.NodeId.HasValue && p.NodeId == nodeId && p.BelongSiteId.HasValue && p.Status == Status.Approve && !p.Archived).Select(p => (IContent)p).ToList();
                                break;
                            case MoldType.Archive:
                                pendingCollectContents = archiveLogic.GetMany(a => a.NodeId.HasValue && a.NodeId == nodeId && a.BelongSiteId.HasValue && a.Status == Status.Approve && !a.Archived).Select(a => (IContent)a).ToList();
                                break;
                        }
                        // Not awaited, so the loop runs on the thread pool after this method has
                        // already returned; the list and pushTargetModel are captured by the
                        // closure and read later.
                        Task.Run(() =>
                        {
                            // The helper is resolved from a scope created for this background work
                            // rather than from the caller's scope.
                            serviceScopeFactory.GetScopeServiceProvider(currentServiceProvider =>
                            {
                                var baseContentPushLogicHelper = currentServiceProvider.GetService<BaseContentPushLogicHelper>();
                                foreach (var collectContent in pendingCollectContents)
                                {
                                    // Marks the loaded object as submitted before the call, which
                                    // also receives SourceType.Submit as an explicit argument.
                                    collectContent.SourceType = SourceType.Submit;
                                    // The is checks paired with as casts pick the
                                    // SubmitContentForAutoPush overload for the concrete type at
                                    // compile time; an item matching none of the six types is
                                    // passed over without a call.
                                    if (collectContent is Article)
                                    {
                                        // Every branch passes the same pushTargetModel, computed
                                        // once for the node, along with a null third argument and
                                        // false as the last argument; only the static type of the
                                        // item differs.
                                        baseContentPushLogicHelper.SubmitContentForAutoPush(collectContent as Article, pushTargetModel,
                                            null, administratorId, administratorName, currentSiteId, SourceType.Submit, false);
                                    }
                                    else if (collectContent is Content)
                                    {
                                        baseContentPushLogicHelper.SubmitContentForAutoPush(collectContent as Content, pushTargetModel,
                                            null, administratorId, administratorName, currentSiteId, SourceType.Submit, false);
                                    }
                                    else if (collectContent is Photo)
                                    {
                                        baseContentPushLogicHelper.SubmitContentForAutoPush(collectContent as Photo, pushTargetModel,
                                            null, administratorId, administratorName, currentSiteId, SourceType.Submit, false);
                                    }
                                    else if (collectContent is Video)
                                    {
                                        baseContentPushLogicHelper.SubmitContentForAutoPush(collectContent as Video, pushTargetModel,
                                            null, administratorId, administratorName, currentSiteId, SourceType.Submit, false);
                                    }
                                    else if (collectContent is PublicInformation)
                                    {
                                        baseContentPushLogicHelper.SubmitContentForAutoPush(collectContent as PublicInformation, pushTargetModel,
                                            null, administratorId, administratorName, currentSiteId, SourceType.Submit, false);
                                    }
                                    else if (collectContent is Archive)
                                    {
                                        baseContentPushLogicHelper.SubmitContentForAutoPush(collectContent as Archive, pushTargetModel,
                                            null, administratorId, administratorName, currentSiteId, SourceType.Submit, false);
                                    }
                                }
                            });
                        });
                    }
                }
            }
        }
    }
}
