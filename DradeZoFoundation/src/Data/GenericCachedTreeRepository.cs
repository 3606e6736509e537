/*
 * Maintains nested-set trees on top of the cached repository. Each node stores Left, Right and
 * Depth, and nodes that share a superordinate id form one tree. Write methods load the tracked
 * nodes of that tree, shift their Left and Right values through NestedTreeHelper or directly, and
 * then call Save, which also clears the cache. Read methods go through Get and GetMany, so they
 * work on the cached, untracked list.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Web;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 带缓存的嵌套集合树仓储；同一上级（见 <see cref="TreeScope{TEntity}"/>）下的节点为一棵树
    /// </summary>
    public class GenericCachedTreeRepository<TEntity, TContext> : GenericCachedRepository<TEntity, TContext>, ICachedTreeRepository<TEntity>
        where TEntity : NestedTree, new()
        where TContext : DbContext
    {
        public GenericCachedTreeRepository(TContext dbContext, IPowerCache powerCache) : base(dbContext, powerCache)
        {
        }

        /// <summary>
        /// 同一棵树的节点（跟踪）
        /// </summary>
        protected List<TEntity> GetTrackedScope(TEntity node)
        {
            // Reads from DbSet rather than the cache, so the returned nodes are tracked and Save
            // writes any change to their Left and Right values.
            return DbSet.Where(TreeScope<TEntity>.SameScope(TreeScope<TEntity>.GetSuperordinateId(node))).ToList();
        }

        /// <summary>
        /// 在 newNodeLeft 处插入宽度为 2 的叶子节点
        /// </summary>
        public virtual void AddNode(int newNodeLeft, int newNodeDepth, TEntity entity)
        {
            // The gap is opened in the entity's own tree before the entity gets its values; a gap
            // of 2 at newNodeLeft 4 leaves 4 and 5 for the new leaf's Left and Right.
            NestedTreeHelper<TEntity>.OpenGap(GetTrackedScope(entity), newNodeLeft, 2);
            entity.Left = newNodeLeft;
            entity.Right = newNodeLeft + 1;
            entity.Depth = newNodeDepth;
            Add(entity);
            Save();
        }

        /// <summary>
        /// 按给定的左右值与层级更新节点位置
        /// </summary>
        public virtual void BatchUpdatePosition(ICollection<TEntity> entities)
        {
            foreach (var entity in entities)
            {
                // Each row is found by the key of the passed entity, which supplies only the
                // values; keys with no row are skipped.
                var row = DbSet.Find(KeyProperty.GetValue(entity));
                if (row != null)
                {
                    row.Left = entity.Left;
                    row.Right = entity.Right;
                    row.Depth = entity.Depth;
                }
            }
            // A single Save writes all the new positions together.
            Save();
        }

        /// <summary>
        /// 复制子树，放在原子树之后
        /// </summary>
        public virtual void CopySubTree(int nodeId)
        {
            var root = DbSet.Find(nodeId);
            if (root != null)
            {
                NestedTreeHelper<TEntity>.CopySubTree(DbContext, GetTrackedScope(root), root);
                Save();
            }
        }

        /// <summary>
        /// 把子树移到新的父节点下（newParentId 不存在时移到最后成为根节点）
        /// </summary>
        public virtual void MoveSubtree(int rootId, int newParentId)
        {
            var root = DbSet.Find(rootId);
            if (root == null)
            {
                return;
            }
            var scope = GetTrackedScope(root);
            // The cast assumes an int key; newParent stays null when the id is not in the same
            // tree as root, including ids from other trees.
            var newParent = scope.FirstOrDefault(n => (int)KeyProperty.GetValue(n) == newParentId);
            // Save runs only when the helper reports that it moved something.
            if (NestedTreeHelper<TEntity>.MoveSubtree(scope, root, newParent))
            {
                Save();
            }
        }

        /// <summary>
        /// 父节点
        /// </summary>
        public virtual TEntity GetParentNode(int nodeId)
        {
            var node = Get(nodeId);
            // Reads come from the cache, and an unknown id returns null without calling the
            // helper.
            return node == null ? null : NestedTreeHelper<TEntity>.GetParentNode(GetMany(TreeScope<TEntity>.SameScope(TreeScope<TEntity>.GetSuperordinateId(node))), node);
        }

        /// <summary>
        /// 所有祖先，从根开始
        /// </summary>
        public virtual IEnumerable<TEntity> GetParentNodes(int nodeId)
        {
            var node = Get(nodeId);
            // Unlike GetParentNode, an unknown id does not return early: it passes scope 0 and a
            // null node to the helper.
            return NestedTreeHelper<TEntity>.GetParentNodes(GetMany(TreeScope<TEntity>.SameScope(node == null ? 0 : TreeScope<TEntity>.GetSuperordinateId(node))), node);
        }

        /// <summary>
        /// 直接子节点
        /// </summary>
        public virtual IEnumerable<TEntity> GetChildrenNodes(int nodeId)
        {
            var node = Get(nodeId);
            return NestedTreeHelper<TEntity>.GetChildrenNodes(GetMany(TreeScope<TEntity>.SameScope(node == null ? 0 : TreeScope<TEntity>.GetSuperordinateId(node))), node);
        }

        /// <summary>
        /// 删除节点及其子孙，并合拢留下的空位
        /// </summary>
        public virtual void DeleteNode(int nodeId)
        {
            var node = DbSet.Find(nodeId);
            if (node == null)
            {
                return;
            }
            var scope = GetTrackedScope(node);
            // Left 3 and Right 8 gives a width of 6, the span of values freed by removing the node
            // and everything inside it.
            var width = node.Right - node.Left + 1;
            var left = node.Left;
            var right = node.Right;
            // The node itself and all its descendants are those whose bounds lie within its own.
            DbSet.RemoveRange(scope.Where(n => n.Left >= left && n.Right <= right));
            // Nodes whose Right lies past the deleted span close the gap. Ancestors only shrink
            // Right, and later nodes shift both values. With width 6 and right 8, a node at 9–10
            // becomes 3–4 and an ancestor at 1–12 becomes 1–6.
            foreach (var n in scope.Where(n => n.Right > right))
            {
                n.Right -= width;
                if (n.Left > right)
                {
                    n.Left -= width;
                }
            }
            Save();
        }

        /// <summary>
        /// 新的不重复标识符
        /// </summary>
        public string GetNewIdentifier(string identifier, ICollection<string> oldIdentifiers)
        {
            // Delegates to the helper and does not touch the database or the cache.
            return NestedTreeHelper<TEntity>.GetNewIdentifier(identifier, oldIdentifiers);
        }
    }
}
