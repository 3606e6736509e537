/*
 * Reads nested-set trees straight from the database, without caching. Each method selects the
 * nodes that share the given node's superordinate id and passes them, with the node, to
 * NestedTreeHelper. Nothing is written.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Web;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 嵌套集合树的仓储（不缓存），供前台服务读取树
    /// </summary>
    public class GenericTreeRepository<TEntity, TContext> : GenericRepository<TEntity, TContext>
        where TEntity : NestedTree, new()
        where TContext : DbContext
    {
        public GenericTreeRepository(TContext dbContext) : base(dbContext)
        {
        }

        private IQueryable<TEntity> ScopeOf(TEntity node)
        {
            // A null node uses scope 0 and is passed on as null; the query is not run here, so the
            // helper decides what gets loaded.
            return GetMany(TreeScope<TEntity>.SameScope(node == null ? 0 : TreeScope<TEntity>.GetSuperordinateId(node)));
        }

        /// <summary>
        /// 父节点
        /// </summary>
        public virtual TEntity GetParentNode(TEntity node)
        {
            return NestedTreeHelper<TEntity>.GetParentNode(ScopeOf(node), node);
        }

        /// <summary>
        /// 所有祖先，从根开始
        /// </summary>
        public virtual IEnumerable<TEntity> GetParentNodes(TEntity node)
        {
            return NestedTreeHelper<TEntity>.GetParentNodes(ScopeOf(node), node);
        }

        /// <summary>
        /// 直接子节点
        /// </summary>
        public virtual IEnumerable<TEntity> GetChildrenNodes(TEntity node)
        {
            return NestedTreeHelper<TEntity>.GetChildrenNodes(ScopeOf(node), node);
        }

        /// <summary>
        /// 所有子孙节点
        /// </summary>
        public virtual IEnumerable<TEntity> GetDescendantNodes(TEntity node)
        {
            return NestedTreeHelper<TEntity>.GetDescendantNodes(ScopeOf(node), node);
        }
    }
}
