/*
 * Queues search-index update instructions for all content filed under given nodes. For each of six
 * content kinds (article, photo, content, video, public information, archive), the matching logic
 * service collects content ids by node, and each id list goes to the index instruction provider
 * under that kind's provider name. The single-node entry point wraps its id in a list and reuses
 * the batch path.
 */
using DradeZo.Foundation.Abstractions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeLogicHelper : IInjectedService
    {
        /// <summary>
        /// Example: nodeIds {5} with articles 10 and 11 in node 5 sends [10, 11] under
        /// "ArticleIndexContentProvider"; kinds with no matches still send an empty list.
        /// </summary>
        public async Task AsyncUpdateInstruction(List<int> nodeIds)
        {
            // ToList runs each query here, so every id list is complete before any instruction is
            // queued.
            var articleIds = this.articleLogic.GetMany(pi => nodeIds.Contains(pi.NodeId.Value)).Select(a => a.ContentId).ToList();
            var photoIds = this.photoLogic.GetMany(pi => nodeIds.Contains(pi.NodeId.Value)).Select(a => a.ContentId).ToList();
            var contentIds = this.contentLogic.GetMany(pi => nodeIds.Contains(pi.NodeId.Value)).Select(a => a.ContentId).ToList();
            var videoIds = this.videoLogic.GetMany(pi => nodeIds.Contains(pi.NodeId.Value)).Select(a => a.ContentId).ToList();
            var publicInformationIds = this.publicInformationLogic.GetMany(pi => nodeIds.Contains(pi.NodeId.Value)).Select(a => a.ContentId).ToList();
            var archiveIds = this.archiveLogic.GetMany(pi => nodeIds.Contains(pi.NodeId.Value)).Select(a => a.ContentId).ToList();

            this.indexInstructionProvider.BatchAddUpdateInstruction("ArticleIndexContentProvider", articleIds);
            this.indexInstructionProvider.BatchAddUpdateInstruction("PhotoIndexContentProvider", photoIds);
            this.indexInstructionProvider.BatchAddUpdateInstruction("ContentIndexContentProvider", contentIds);
            this.indexInstructionProvider.BatchAddUpdateInstruction("VideoIndexContentProvider", videoIds);
            this.indexInstructionProvider.BatchAddUpdateInstruction("PublicInformationIndexContentProvider", publicInformationIds);
            this.indexInstructionProvider.BatchAddUpdateInstruction("ArchiveIndexContentProvider", archiveIds);

            // All work above runs synchronously, so this returns an already-finished task, and any
            // exception is carried in that task.
            await Task.CompletedTask;
        }

        /// <summary>
        /// 栏目修改结束后，为栏目下的内容添加索引更新指令
        /// </summary>
        public Task AsyncNodeEndHandleNodeInstruction(int nodeId)
        {
            return AsyncUpdateInstruction(new List<int> { nodeId });
        }
    }
}
