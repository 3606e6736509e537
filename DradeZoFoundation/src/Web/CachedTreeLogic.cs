/*
 * Maintains nested-set trees (Left, Right, Depth) through a cached tree repository. TreeScope can
 * keep several independent trees apart by superordinate id. Add, delete, move, copy and
 * repositioning go to repository node operations and then clear the cache. Reads load nodes with
 * GetMany and use NestedTreeHelper to fill in ParentId or collect descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 带缓存的树形业务逻辑（嵌套集合）
    /// </summary>
    public class CachedTreeLogic<TModel, TRepository> : CachedBaseLogic<TModel, TRepository>
        where TModel : NestedTree, new()
        where TRepository : ICachedTreeRepository<TModel>
    {
        public CachedTreeLogic(TRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// 主键值
        /// </summary>
        protected static int GetId(TModel model)
        {
            // Reads the key through EntityMetadata and converts it with Convert.ToInt32, so keys
            // must be int-convertible.
            return Convert.ToInt32(EntityMetadata.GetKeyProperty(typeof(TModel)).GetValue(model));
        }

        /// <summary>
        /// 添加节点：parentId 为空或 0 时作为最后一个根节点；否则按 addType 作为该节点的子节点（默认）、其后或其前的兄弟节点
        /// </summary>
        public virtual void Add(int? parentId, int? addType, int? limitLevel, TModel entity)
        {
            // Only nodes of the new entity's own tree count when finding the parent and the right
            // edge.
            var scope = GetMany(TreeScope<TModel>.SameScope(TreeScope<TModel>.GetSuperordinateId(entity))).ToList();
            // A null, zero or negative parentId, or an id not found in this tree, falls back to
            // adding a root.
            var target = parentId > 0 ? scope.FirstOrDefault(n => GetId(n) == parentId.Value) : null;
            int left, depth;
            if (target == null)
            {
                // A new root follows the largest Right: if the roots end at 10, left is 11. An
                // empty tree starts at 1.
                left = scope.Count == 0 ? 1 : scope.Max(n => n.Right) + 1;
                depth = 0;
            }
            else
            {
                // A null addType becomes 0, and any value other than the two sibling cases adds a
                // child.
                switch ((AddNodeType)(addType ?? 0))
                {
                    case AddNodeType.AddSiblingNode:
                        left = target.Right + 1;
                        depth = target.Depth;
                        break;
                    case AddNodeType.AddPreviousSiblingNode:
                        left = target.Left;
                        depth = target.Depth;
                        break;
                    default:
                        // Last child: the target's Right slot, one level deeper. A target spanning
                        // 2–7 at depth 1 gives left 7 and depth 2.
                        left = target.Right;
                        depth = target.Depth + 1;
                        break;
                }
            }
            Repository.AddNode(left, depth, entity);
            ClearCache();
        }

        public override void Delete(int id)
        {
            Repository.DeleteNode(id);
            ClearCache();
        }

        /// <summary>
        /// 整棵树，按左值排序并填好 ParentId
        /// </summary>
        public virtual IList<TModel> GetTreeList(Expression<Func<TModel, bool>> where = null)
        {
            return NestedTreeHelper<TModel>.SetParentIds(GetMany(where).ToList(), GetId);
        }

        /// <summary>
        /// 符合条件的节点及其祖先，按左值排序
        /// </summary>
        public virtual IList<TModel> GetFilterTreeList(Expression<Func<TModel, bool>> where)
        {
            var matched = GetMany(where).ToList();
            var all = GetAll().ToList();
            // A node is kept when some match lies inside its Left–Right span in the same tree,
            // which keeps each match and all its ancestors.
            var result = all.Where(n => matched.Any(m => m.Left >= n.Left && m.Right <= n.Right && TreeScope<TModel>.GetSuperordinateId(m) == TreeScope<TModel>.GetSuperordinateId(n))).ToList();
            return NestedTreeHelper<TModel>.SetParentIds(result, GetId);
        }

        /// <summary>
        /// 父节点
        /// </summary>
        public virtual TModel GetParentNode(int id)
        {
            return Repository.GetParentNode(id);
        }

        /// <summary>
        /// 所有祖先，从根开始
        /// </summary>
        public virtual IEnumerable<TModel> GetParentNodes(int id)
        {
            return Repository.GetParentNodes(id);
        }

        /// <summary>
        /// 所有子孙节点
        /// </summary>
        public virtual IEnumerable<TModel> GetChildrenNodes(int id)
        {
            var node = Repository.Get(id);
            return node == null ? Enumerable.Empty<TModel>() : NestedTreeHelper<TModel>.GetDescendantNodes(GetMany(TreeScope<TModel>.SameScope(TreeScope<TModel>.GetSuperordinateId(node))), node);
        }

        /// <summary>
        /// 移动子树到新的父节点下
        /// </summary>
        public virtual void Move(int id, int newParentId)
        {
            Repository.MoveSubtree(id, newParentId);
            ClearCache();
        }

        /// <summary>
        /// 按给定位置批量更新左右值与层级
        /// </summary>
        public virtual void BatchUpdatePosition(ICollection<TModel> models)
        {
            Repository.BatchUpdatePosition(models);
            ClearCache();
        }

        /// <summary>
        /// 复制子树
        /// </summary>
        public virtual void CopySubTree(int id)
        {
            Repository.CopySubTree(id);
            ClearCache();
        }
    }
}
