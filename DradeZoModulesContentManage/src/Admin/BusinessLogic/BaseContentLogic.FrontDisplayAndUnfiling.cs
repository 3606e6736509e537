/*
 * Decides from a content item's archive flag and status whether DisplayOnFront reports true,
 * offers an empty path-rewrite hook for subclasses, and clears archiving in bulk for a node and
 * its ancestors. BatchUnFiling finds the nodes through the node tree's Left/Right bounds, clears
 * the Archived flag on their content, and then queues index update instructions for that content
 * through a separate service scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        /// <summary>
        /// Returns true for archived items and for the Draft, NotApprove and Deleted statuses, and
        /// false for any other status of an unarchived item.
        /// </summary>
        public bool DisplayOnFront(T model)
        {
            // Archived is checked before Status, so an archived item returns true whatever its
            // status.
            if (model.Archived)
            {
                return true;
            }

            switch (model.Status)
            {
                case Status.Draft:
                    //草稿
                    return true;

                case Status.NotApprove:
                    //待检稿
                    return true;

                case Status.Deleted:
                    //回收站
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// The base version does nothing; it is virtual, so derived content logic can override it.
        /// </summary>
        public virtual void ReplaceFullPath(T model)
        {
        }

        /// <summary>
        /// 取消指定栏目及其上级栏目中内容的归档，并重建索引
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="serviceScopeFactory"></param>
        public void BatchUnFiling(int nodeId, IServiceScopeFactory serviceScopeFactory)
        {
            // The node's Left/Right bounds are used as the reference range for the ancestor query
            // below.
            var node = contentNodeLogic.GetEntity(nodeId);
            var nodeIds = new List<int>();

            #region 查询父级栏目id

            // Only one of these six type checks can match T. For any other T, nodeIds stays empty
            // and the method does nothing.
            if (typeof(T) == typeof(Article))
            {
                var moldIds = contentMoldLogicHelper.GetMany(o => o.MoldType == MoldType.Article).Select(m => m.MoldId).ToList();
                // A node matches when its range encloses the target's range, so the target node
                // itself is included. For example, a target with Left=5, Right=8 matches a parent
                // with 2/11 but not a sibling with 9/10. Nodes without a mold, or with a mold of
                // another type, are excluded.
                nodeIds = contentNodeLogic.GetMany(pi => pi.SiteId == SiteContext.Current.SiteId && pi.Left <= node.Left && pi.Right >= node.Right && pi.MoldId.HasValue && moldIds.Contains(pi.MoldId.Value)).Select(n => n.NodeId).ToList();
            }

            if (typeof(T) == typeof(Photo))
            {
                var moldIds = contentMoldLogicHelper.GetMany(o => o.MoldType == MoldType.Photo).Select(m => m.MoldId).ToList();
                nodeIds = contentNodeLogic.GetMany(pi => pi.SiteId == SiteContext.Current.SiteId && pi.Left <= node.Left && pi.Right >= node.Right && pi.MoldId.HasValue && moldIds.Contains(pi.MoldId.Value)).Select(n => n.NodeId).ToList();
            }

            if (typeof(T) == typeof(Video))
            {
                var moldIds = contentMoldLogicHelper.GetMany(o => o.MoldType == MoldType.Video).Select(m => m.MoldId).ToList();
                nodeIds = contentNodeLogic.GetMany(pi => pi.SiteId == SiteContext.Current.SiteId && pi.Left <= node.Left && pi.Right >= node.Right && pi.MoldId.HasValue && moldIds.Contains(pi.MoldId.Value)).Select(n => n.NodeId).ToList();
            }

            if (typeof(T) == typeof(Content))
            {
                var moldIds = contentMoldLogicHelper.GetMany(o => o.MoldType == MoldType.Content).Select(m => m.MoldId).ToList();
                nodeIds = contentNodeLogic.GetMany(pi => pi.SiteId == SiteContext.Current.SiteId && pi.Left <= node.Left && pi.Right >= node.Right && pi.MoldId.HasValue && moldIds.Contains(pi.MoldId.Value)).Select(n => n.NodeId).ToList();
            }

            if (typeof(T) == typeof(PublicInformation))
            {
                var moldIds = contentMoldLogicHelper.GetMany(o => o.MoldType == MoldType.PublicInformation).Select(m => m.MoldId).ToList();
                nodeIds = contentNodeLogic.GetMany(pi => pi.SiteId == SiteContext.Current.SiteId && pi.Left <= node.Left && pi.Right >= node.Right && pi.MoldId.HasValue && moldIds.Contains(pi.MoldId.Value)).Select(n => n.NodeId).ToList();
            }

            if (typeof(T) == typeof(Archive))
            {
                var moldIds = contentMoldLogicHelper.GetMany(o => o.MoldType == MoldType.Archive).Select(m => m.MoldId).ToList();
                nodeIds = contentNodeLogic.GetMany(pi => pi.SiteId == SiteContext.Current.SiteId && pi.Left <= node.Left && pi.Right >= node.Right && pi.MoldId.HasValue && moldIds.Contains(pi.MoldId.Value)).Select(n => n.NodeId).ToList();
            }

            #endregion

            // Without this check, an empty node list would still lead to a query and an index
            // call.
            if (nodeIds.Any())
            {
                //更新
                BatchUpdate(d => nodeIds.Contains(d.NodeId.Value) && d.Archived, c => new T { Archived = false });

                // All content in the nodes is collected, not only the rows just unarchived, so
                // every item there is queued for reindexing.
                var contentIds = GetMany(d => nodeIds.Contains(d.NodeId.Value)).Select(c => c.ContentId).ToList();

                //重建索引
                using (var scope = serviceScopeFactory.CreateScope())
                {
                    // The provider comes from a scope created here and is disposed when the using
                    // block ends.
                    var instructionProvider = scope.ServiceProvider.GetService<IIndexInstructionProviderFactory>().CreateProvider(IndexInstructionProviderImplementationType.Database);
                    // The Database provider records update instructions keyed by this logic's
                    // index provider name and the collected content ids.
                    instructionProvider.BatchAddUpdateInstruction(GetIndexContentProviderName(), contentIds);
                }
            }

        }
    }
}
