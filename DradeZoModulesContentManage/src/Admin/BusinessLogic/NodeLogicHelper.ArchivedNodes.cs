/*
 * Archives a node together with its whole subtree. It loads every node of the current site whose
 * Left/Right bounds lie inside the given node's bounds and marks them all archived in one batch
 * update, also closing them when isClose is set. Then, for each of six content mold types, it
 * writes filing history and archives the content under the matching nodes. When closing, approved
 * items are also sent back to ApproveWait and queued for removal from the fulltext index. Finally
 * the site's node cache is rebuilt so readers see the new flags.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeLogicHelper : IInjectedService
    {
        /// <summary>
        /// isClose picks between plain archiving and archiving plus closing, and the flag is also
        /// passed through to every BatchAddFilingHistory call.
        /// </summary>
        public void ArchivedNodes(int nodeId, bool isClose = false)
        {
            var currentNode = nodeLogic.GetEntity(pi => pi.NodeId == nodeId);
            var nodes = new List<Node>() { };
            var contentManageConfig = ContentManageConfig.Instance;
            // The site id is read once here and reused in both batch update filters.
            var siteId = SiteContext.Current.SiteId;
            //对该栏目、以及该栏目下所用子级栏目，及其相关内容进行归档处理
            nodes.AddRange(nodeLogic.GetMany(pi => pi.SiteId == SiteContext.Current.SiteId && pi.Left >= currentNode.Left && pi.Right <= currentNode.Right));
            // The nested-set range includes the node itself, since its own Left and Right satisfy
            // >= and <=; for a node with Left 3 and Right 10, a child with Left 4 and Right 5 is
            // included. Grouping by NodeId keeps the first row per id, so no node is processed
            // twice.
            nodes = nodes.GroupBy(pi => pi.NodeId).Select(pi => pi.FirstOrDefault()).ToList();
            // Both branches use the same subtree filter as the query above; only the closing
            // branch also sets NodeStatus to Close.
            if(isClose)
            {
                //更改当前栏目及子级栏目的归档时间
                nodeLogic.BatchUpdate(pi => pi.SiteId == siteId && pi.Left >= currentNode.Left && pi.Right <= currentNode.Right, pi => new Node()
                {
                    Archived = true,
                    NodeStatus = NodeStatus.Close,
                    ArchivedTime = DateTime.Now,
                });
            }
            else
            {
                // Plain archiving leaves NodeStatus as it was.
                nodeLogic.BatchUpdate(pi => pi.SiteId == siteId && pi.Left >= currentNode.Left && pi.Right <= currentNode.Right, pi => new Node()
                {
                    Archived = true,
                    ArchivedTime = DateTime.Now,
                });
            }
                // The mold id lists and node id lists below are not materialized, so they are
                // enumerated again on each Any and Contains. Only NodeId and MoldId of the loaded
                // nodes are read, so loading them before the batch update does not matter. Nodes
                // without a MoldId, or whose mold is none of these six types, get no content
                // processing.
                var articleMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Article).Select(x => x.MoldId);
            var articleNodeIds = nodes.Where(pi => pi.MoldId.HasValue && articleMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId);
            var contentMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Content).Select(x => x.MoldId);
            var contentNodeIds = nodes.Where(pi => pi.MoldId.HasValue && contentMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId);
            var photoMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Photo).Select(x => x.MoldId);
            var photoNodeIds = nodes.Where(pi => pi.MoldId.HasValue && photoMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId);
            var videoMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Video).Select(x => x.MoldId);
            var videoNodeIds = nodes.Where(pi => pi.MoldId.HasValue && videoMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId);
            var publicInformationMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.PublicInformation).Select(x => x.MoldId);
            var publicInformationNodeIds = nodes.Where(pi => pi.MoldId.HasValue && publicInformationMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId);
            var archiveMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Archive).Select(x => x.MoldId);
            var archiveNodeIds = nodes.Where(pi => pi.MoldId.HasValue && archiveMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId);

            // Each content type block below repeats the same steps in this order: load items,
            // write filing history, archive by node ids, then do the closing steps.
            if (articleNodeIds.Any())
            {
                #region 文章    
                // The items are materialized before ArchivedContentByNodeIds runs, so the filing
                // history is built from them as they were before archiving.
                var articles = articleLogic.GetMany(pi => articleNodeIds.Contains(pi.NodeId.Value)).ToList();
                articleLogic.BatchAddFilingHistory(articles, isClose);
                articleLogic.ArchivedContentByNodeIds(articleNodeIds);
                if(isClose)
                {
                    // Approved ids are read before the status change because this query filters on
                    // Status.Approve, which UpdateStatusByNodeIds moves to ApproveWait on the next
                    // line.
                    var contentIds = articleLogic.GetMany(pi => articleNodeIds.Contains(pi.NodeId.Value) && pi.Status == Status.Approve).Select(pi => pi.ContentId).ToList();
                    articleLogic.UpdateStatusByNodeIds(articleNodeIds, Status.Approve, Status.ApproveWait);
                    // The provider name ties the delete instructions to this content type's index.
                    indexInstructionProvider.BatchAddDeleteInstruction(articleLogic.GetIndexContentProviderName(), contentIds.ToList());
                }   
                #endregion
            }

            // Content page items, handled the same way as articles.
            if (contentNodeIds.Any())
            {
                #region 内容页    
                var contents = contentLogic.GetMany(pi => contentNodeIds.Contains(pi.NodeId.Value)).ToList();
                contentLogic.BatchAddFilingHistory(contents, isClose);
                contentLogic.ArchivedContentByNodeIds(contentNodeIds);
                if(isClose)
                {
                    var contentIds = contentLogic.GetMany(pi => contentNodeIds.Contains(pi.NodeId.Value) && pi.Status == Status.Approve).Select(pi => pi.ContentId).ToList();
                    contentLogic.UpdateStatusByNodeIds(contentNodeIds, Status.Approve, Status.ApproveWait);
                    indexInstructionProvider.BatchAddDeleteInstruction(contentLogic.GetIndexContentProviderName(), contentIds.ToList());
                }  
                #endregion
            }

            // Photo items, handled the same way as articles.
            if (photoNodeIds.Any())
            {
                #region 图片  
                var photos = photoLogic.GetMany(pi => photoNodeIds.Contains(pi.NodeId.Value)).ToList();
                photoLogic.BatchAddFilingHistory(photos, isClose);
                photoLogic.ArchivedContentByNodeIds(photoNodeIds);
                if(isClose)
                {
                    var contentIds = photoLogic.GetMany(pi => photoNodeIds.Contains(pi.NodeId.Value) && pi.Status == Status.Approve).Select(pi => pi.ContentId).ToList();
                    photoLogic.UpdateStatusByNodeIds(photoNodeIds, Status.Approve, Status.ApproveWait);
                    indexInstructionProvider.BatchAddDeleteInstruction(photoLogic.GetIndexContentProviderName(), contentIds.ToList());
                }             
                #endregion 
            }

            // Video items, handled the same way as articles.
            if (videoNodeIds.Any())
            {
                #region 视频    
                var videos = videoLogic.GetMany(pi => videoNodeIds.Contains(pi.NodeId.Value)).ToList();
                videoLogic.BatchAddFilingHistory(videos, isClose);
                videoLogic.ArchivedContentByNodeIds(videoNodeIds);
                if(isClose)
                {
                    var contentIds = videoLogic.GetMany(pi => videoNodeIds.Contains(pi.NodeId.Value) && pi.Status == Status.Approve).Select(pi => pi.ContentId).ToList();
                    videoLogic.UpdateStatusByNodeIds(videoNodeIds, Status.Approve, Status.ApproveWait);
                    indexInstructionProvider.BatchAddDeleteInstruction(videoLogic.GetIndexContentProviderName(), contentIds.ToList());
                }     
                #endregion
            }

            // Public information items, handled the same way as articles.
            if (publicInformationNodeIds.Any())
            {
                #region 信息公开
                var publicInformations = publicInformationLogic.GetMany(pi => publicInformationNodeIds.Contains(pi.NodeId.Value)).ToList();
                publicInformationLogic.BatchAddFilingHistory(publicInformations, isClose);
                publicInformationLogic.ArchivedContentByNodeIds(publicInformationNodeIds);
                if(isClose)
                {
                    var contentIds = publicInformationLogic.GetMany(pi => publicInformationNodeIds.Contains(pi.NodeId.Value) && pi.Status == Status.Approve).Select(pi => pi.ContentId).ToList();
                    publicInformationLogic.UpdateStatusByNodeIds(publicInformationNodeIds, Status.Approve, Status.ApproveWait);
                    indexInstructionProvider.BatchAddDeleteInstruction(publicInformationLogic.GetIndexContentProviderName(), contentIds.ToList());
                }      
                #endregion
            }

            if (archiveNodeIds.Any())
            {
                #region 档案    
                // Unlike the other blocks, this sequence is passed to BatchAddFilingHistory
                // without a ToList call.
                var archives = archiveLogic.GetMany(pi => archiveNodeIds.Contains(pi.NodeId.Value));
                archiveLogic.BatchAddFilingHistory(archives, isClose);
                archiveLogic.ArchivedContentByNodeIds(archiveNodeIds);
                if(isClose)
                {
                    // As in the other blocks, the approved ids are captured before their status
                    // moves to ApproveWait.
                    var contentIds = archiveLogic.GetMany(pi => archiveNodeIds.Contains(pi.NodeId.Value) && pi.Status == Status.Approve).Select(pi => pi.ContentId).ToList();
                    archiveLogic.UpdateStatusByNodeIds(archiveNodeIds, Status.Approve, Status.ApproveWait);
                    indexInstructionProvider.BatchAddDeleteInstruction(archiveLogic.GetIndexContentProviderName(), contentIds.ToList());
                }
                #endregion
            }


            // This runs last, after every node and content update, and uses the site of the
            // archived node.
            nodeLogic.DeleteNodeCacheAlsoAddAgain(currentNode.SiteId);
        }
    }
}
