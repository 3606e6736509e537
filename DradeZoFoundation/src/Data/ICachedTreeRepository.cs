/*
 * Contract for cached nested-set tree repositories. Nodes are addressed by int id, and the write
 * operations add, move, copy or delete nodes within the tree that the node belongs to.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Web;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 带缓存的嵌套集合树仓储
    /// </summary>
    public interface ICachedTreeRepository<TEntity> : ICachedRepository<TEntity> where TEntity : NestedTree
    {
        void AddNode(int newNodeLeft, int newNodeDepth, TEntity entity);

        void BatchUpdatePosition(ICollection<TEntity> entities);

        void CopySubTree(int nodeId);

        void MoveSubtree(int rootId, int newParentId);

        void DeleteNode(int nodeId);

        TEntity GetParentNode(int nodeId);

        IEnumerable<TEntity> GetParentNodes(int nodeId);

        IEnumerable<TEntity> GetChildrenNodes(int nodeId);
    }
}
