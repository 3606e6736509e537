/*
 * Copies approved content from the collect nodes linked to a content node into that node's push
 * pipeline. It loads the node and its mold and stops quietly if either is missing or unsuitable.
 * It then reads relation rows with DataExchangeInterfaceId 0 to get source node ids, keeps only
 * open, unarchived content nodes whose mold type is compatible with the target's, and loads the
 * approved items of the matching kinds. The pushing runs on a background task that marks each item
 * as submitted and hands it to BaseContentPushLogicHelper together with the push target computed
 * for the node, so the caller returns before any item is pushed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Utilities;


namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 栏目与采集节点关系 业务逻辑层
    /// </summary>
    public partial class NodeCollectRelationLogic : CachedBaseLogic<NodeCollectRelation, GenericCachedRepository<NodeCollectRelation, ContentManageDbContext>>
    {
        /// <summary>
        /// Every early exit returns without an error, so callers cannot tell "nothing to replenish"
        /// from "node not found".
        /// </summary>
        public void ReplenishCollectNodeContents(int nodeId, int administratorId, string administratorName, int currentSiteId)
        {
            var node = nodeLogic.GetEntity(nodeId);
            if (node == null) return;
            // Only content-type nodes that have a mold can receive items, because the mold type
            // decides which source kinds are gathered below.
            if (node.NodeType != NodeType.Content) return;
            if (!node.MoldId.HasValue) return;
            var mold = contentMoldLogic.GetEntity(node.MoldId.Value);
            if (mold == null) return;

            // Each matching relation names one source collect node, and only rows with
            // DataExchangeInterfaceId 0 are used.
            var collectNodeIds = GetMany(r => r.NodeId == nodeId && r.DataExchangeInterfaceId == 0).Select(r => r.CollectNodeId);

            if (!collectNodeIds.Any()) return;

            // Computed once on the calling thread and captured by the background task, so every
            // pushed item uses the same target.
            var pushTargetModel = GetPushTargetInfoForNode(nodeId);

            IQueryable<ContentMold> pos = this.contentMoldLogic.GetAll();
            // Base filter that every mold case extends: the source node must be a linked collect
            // node, open, of content type and not archived.
            System.Linq.Expressions.Expression<Func<Node, bool>> predicate = n => collectNodeIds.Contains(n.NodeId) && n.NodeStatus == NodeStatus.Open && n.NodeType == NodeType.Content && n.Archived == false;

            switch (mold.MoldType)
            {
                // An Article target accepts source nodes whose mold is Article or
                // PublicInformation.
                case MoldType.Article:
                    //查询前段筛选条件中指定栏目对应模型类型为Article和PublicInfomation的栏目
                    var moldIds = pos.Where(m => m.MoldType == MoldType.Article || m.MoldType == MoldType.PublicInformation).Select(x => x.MoldId).ToList();
                    predicate = PredicateBuilder.And(predicate, n => moldIds.Contains(n.MoldId.Value));
                    break;
                // A Content target is the widest case and accepts Content, PublicInformation and
                // Article source nodes.
                case MoldType.Content:
                    moldIds = pos.Where(m => m.MoldType == MoldType.Content || m.MoldType == MoldType.PublicInformation || m.MoldType == MoldType.Article).Select(x => x.MoldId).ToList();
                    predicate = PredicateBuilder.And(predicate, n => moldIds.Contains(n.MoldId.Value));
                    break;
                // These targets accept only source nodes whose mold type is the same as their own,
                // for example a Photo node pulls only from Photo-mold nodes.
                case MoldType.Photo:
                case MoldType.Video:
                case MoldType.PublicInformation:
                case MoldType.Archive:
                    moldIds = pos.Where(m => m.MoldType == mold.MoldType).Select(x => x.MoldId).ToList();
                    predicate = PredicateBuilder.And(predicate, n => moldIds.Contains(n.MoldId.Value));
                    break;
            }

            //获取符合条件的采集节点
            List<int?> pendingCollectNodeIds = nodeLogic.GetMany(predicate).Select(n => (int?)n.NodeId).ToList();

            // Only the mold switch fills these lists. The two typed lists are filled only for
            // Article and Content targets and stay null otherwise, which the null checks in the
            // task rely on.
            List<IContent> pendingCollectContents = null;
            List<Article> pendingCollectMoldTypeArticles = null;
            List<PublicInformation> pendingCollectMoldTypePublicInformations = null;
            var articlePushLogic = this.articlePushLogic;
            var publicInformationPushLogic = this.publicInformationPushLogic;

            switch (mold.MoldType) {
                case MoldType.Article:
                    // The item queries mirror the mold filter above. An Article target gathers
                    // articles as its main list plus public information from the same nodes. Items
                    // must be approved and have both NodeId and BelongSiteId set, and the nullable
                    // id list lets Contains compare directly with the nullable NodeId.
                    pendingCollectContents = articleLogic.GetMany(a => a.NodeId.HasValue && pendingCollectNodeIds.Contains(a.NodeId) && a.BelongSiteId.HasValue && a.Status == Status.Approve).Select(a => a as IContent).ToList();
                    pendingCollectMoldTypePublicInformations = this.publicInformationLogic.GetMany(v => v.NodeId.HasValue && pendingCollectNodeIds.Contains(v.NodeId) && v.BelongSiteId.HasValue && v.Status == Status.Approve).ToList();
                    break;
                case MoldType.Content:
                    // For a Content target, contents, articles and public information are loaded
                    // into three lists so each kind can go to its own typed push overload.
                    pendingCollectContents = contentLogic.GetMany(c => c.NodeId.HasValue && pendingCollectNodeIds.Contains(c.NodeId) && c.BelongSiteId.HasValue && c.Status == Status.Approve).Select(c => c as IContent).ToList();
                    pendingCollectMoldTypeArticles = articleLogic.GetMany(a => a.NodeId.HasValue && pendingCollectNodeIds.Contains(a.NodeId) && a.BelongSiteId.HasValue && a.Status == Status.Approve).ToList();
                    pendingCollectMoldTypePublicInformations = this.publicInformationLogic.GetMany(v => v.NodeId.HasValue && pendingCollectNodeIds.Contains(v.NodeId) && v.BelongSiteId.HasValue && v.Status == Status.Approve).ToList();
                    break;
                case MoldType.Photo:
                    pendingCollectContents = photoLogic.GetMany(p => p.NodeId.HasValue && pendingCollectNodeIds.Contains(p.NodeId) && p.BelongSiteId.HasValue && p.Status == Status.Approve).Select(p => p as IContent).ToList();
                    break;
                case MoldType.Video:
                    pendingCollectContents = videoLogic.GetMany(v => v.NodeId.HasValue && pendingCollectNodeIds.Contains(v.NodeId) && v.BelongSiteId.HasValue && v.Status == Status.Approve).Select(v => v as IContent).ToList();
                    break;
                case MoldType.PublicInformation:
                    pendingCollectContents = this.publicInformationLogic.GetMany(v => v.NodeId.HasValue && pendingCollectNodeIds.Contains(v.NodeId) && v.BelongSiteId.HasValue && v.Status == Status.Approve).Select(v => v as IContent).ToList();
                    break;
                case MoldType.Archive:
                    pendingCollectContents = this.archiveLogic.GetMany(v => v.NodeId.HasValue && pendingCollectNodeIds.Contains(v.NodeId) && v.BelongSiteId.HasValue && v.Status == Status.Approve).Select(v => v as IContent).ToList();
                    break;
            }

            // The task is started but never awaited, so the method returns at once and the caller
            // never sees an exception thrown while pushing.
            Task.Run(() =>
            {
                // The helper comes from a provider obtained through serviceScopeFactory inside the
                // task, not from this instance's injected fields.
                this.serviceScopeFactory.GetScopeServiceProvider(currentServiceProvider =>
                {
                    var baseContentPushLogicHelper = currentServiceProvider.GetService<BaseContentPushLogicHelper>();

                    foreach (var content in pendingCollectContents)
                    {
                        // Each item is marked as submitted before the push, and the same value is
                        // passed to the helper as an argument.
                        content.SourceType = SourceType.Submit;
                        //推送内容到推送项
                        if (content is Article)
                        {
                            baseContentPushLogicHelper.SubmitContentForAutoPush(content as Article, pushTargetModel, null, administratorId, administratorName, (int)content.BelongSiteId, SourceType.Submit, false);
                        }
                        else if (content is Content)
                        {
                            baseContentPushLogicHelper.SubmitContentForAutoPush(content as Content, pushTargetModel, null, administratorId, administratorName, (int)content.BelongSiteId, SourceType.Submit, false);
                        }
                        else if (content is Photo)
                        {
                            baseContentPushLogicHelper.SubmitContentForAutoPush(content as Photo, pushTargetModel, null, administratorId, administratorName, (int)content.BelongSiteId, SourceType.Submit, false);
                        }
                        else if (content is Video)
                        {
                            baseContentPushLogicHelper.SubmitContentForAutoPush(content as Video, pushTargetModel, null, administratorId, administratorName, (int)content.BelongSiteId, SourceType.Submit, false);
                        }
                        else if (content is PublicInformation)
                        {
                            baseContentPushLogicHelper.SubmitContentForAutoPush(content as PublicInformation, pushTargetModel, null, administratorId, administratorName, (int)content.BelongSiteId, SourceType.Submit, false);
                        }
                        else if (content is Archive)
                        {
                            baseContentPushLogicHelper.SubmitContentForAutoPush(content as Archive, pushTargetModel, null, administratorId, administratorName, (int)content.BelongSiteId, SourceType.Submit, false);
                        }
                    }

                    // These extra lists come only from Article and Content targets. They are
                    // pushed after the main list with the same target and administrator.
                    if (pendingCollectMoldTypeArticles != null && pendingCollectMoldTypeArticles.Any())
                    {
                        foreach (var article in pendingCollectMoldTypeArticles)
                        {
                            article.SourceType = SourceType.Submit;
                            baseContentPushLogicHelper.SubmitContentForAutoPush(article, pushTargetModel, null, administratorId, administratorName, (int)article.BelongSiteId, SourceType.Submit, false);
                        }
                    }
                    if (pendingCollectMoldTypePublicInformations != null && pendingCollectMoldTypePublicInformations.Any())
                    {
                        foreach (var publicInformation in pendingCollectMoldTypePublicInformations)
                        {
                            publicInformation.SourceType = SourceType.Submit;
                            baseContentPushLogicHelper.SubmitContentForAutoPush(publicInformation, pushTargetModel, null, administratorId, administratorName, (int)publicInformation.BelongSiteId, SourceType.Submit, false);
                        }
                    }
                });
            });
        }
    }
}
