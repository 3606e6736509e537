/*
 * Tree logic for data where each superordinate record owns a separate tree. Each overload takes a
 * superordinateId and uses TreeScope.SameScope to narrow the work to that tree. It then reuses the
 * inherited tree operations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 从属于上级数据（如站点）的带缓存树形业务逻辑：每个上级各有一棵树
    /// </summary>
    public class CachedTreeSubordinateLogic<TModel, TRepository> : CachedTreeLogic<TModel, TRepository>
        where TModel : NestedTree, new()
        where TRepository : ICachedTreeRepository<TModel>
    {
        public CachedTreeSubordinateLogic(TRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// 在上级 superordinateId 的树中添加节点
        /// </summary>
        public virtual void Add(int? parentId, int? addType, int? limitLevel, int superordinateId, TModel entity)
        {
            // This must come first, because the base Add reads the scope from the entity to choose
            // which tree it searches.
            TreeScope<TModel>.SetSuperordinateId(entity, superordinateId);
            Add(parentId, addType, limitLevel, entity);
        }

        /// <summary>
        /// 上级 superordinateId 的树中符合条件的节点及其祖先
        /// </summary>
        public virtual IList<TModel> GetFilterTreeList(Expression<Func<TModel, bool>> where, int superordinateId)
        {
            // A null where becomes an always-true condition, so the scope filter alone applies.
            return GetFilterTreeList(TreeScope<TModel>.SameScope(superordinateId).And(where ?? (x => true)));
        }

        /// <summary>
        /// 上级 superordinateId 的树中符合树形表格搜索条件的节点，按左值排序并填好 ParentId
        /// </summary>
        public virtual IList<TModel> GetTreeList(WebGrid.TreeGridParameters treeGridParameters, int superordinateId)
        {
            // Rows are loaded before sorting, so the Left ordering happens in memory. SetParentIds
            // then works on the sorted list.
            return NestedTreeHelper<TModel>.SetParentIds(GetMany(treeGridParameters).Where(TreeScope<TModel>.SameScope(superordinateId)).ToList().OrderBy(n => n.Left).ToList(), GetId);
        }

        /// <summary>
        /// 上级 superordinateId 的树中符合树形表格搜索条件的节点数
        /// </summary>
        public virtual int GetTotalItemCount(WebGrid.TreeGridParameters treeGridParameters, int superordinateId)
        {
            return GetMany(treeGridParameters).Count(TreeScope<TModel>.SameScope(superordinateId));
        }
    }
}
