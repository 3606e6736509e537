/*
 * Reads and maintains the links between columns (nodes) and shared categories, stored uncached in
 * the data center context. GetMany narrows by a query object's predicate. ResetNodesRelations
 * prepares node lists by clearing each node's Categories and, when the nodes are not clones,
 * removing their saved relation rows.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.DataCenter.Admin.BusinessLogic
{
    /// <summary>
    /// 栏目与共享分类的关系
    /// </summary>
    public class CategoryRelationLogic : BaseLogic<CategoryRelation, GenericRepository<CategoryRelation, DataCenterDbContext>>
    {
        public CategoryRelationLogic(GenericRepository<CategoryRelation, DataCenterDbContext> repository) : base(repository)
        {
        }

        /// <summary>
        /// 按查询条件取关系
        /// </summary>
        public IQueryable<CategoryRelation> GetMany(FindParam<CategoryRelation> query)
        {
            // Only the Where predicate of the query object is used; it goes to the inherited
            // predicate overload of GetMany.
            return GetMany(query.Where);
        }

        /// <summary>
        /// 处理用于克隆或跨站采集的节点：去掉节点的分类；不是克隆时删除这些节点已保存的分类关系
        /// </summary>
        public List<Node> ResetNodesRelations(List<Node> nodes, bool isClone = true, bool isCrossSite = true)
        {
            // Categories is cleared on every node, whether or not the nodes are clones.
            nodes.ForEach(n => n.Categories = null);
            if (!isClone)
            {
                // The ids are gathered once into a list so the delete predicate tests membership
                // against a fixed set.
                var nodeIds = nodes.Select(n => n.NodeId).ToList();
                // With an empty list, BatchDelete is never called.
                if (nodeIds.Count > 0)
                {
                    BatchDelete(r => nodeIds.Contains(r.NodeId));
                }
            }
            // The same list instance is returned, with its nodes changed in place.
            return nodes;
        }
    }
}
