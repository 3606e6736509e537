/*
 * Front-end read service over a tree repository. It gives parent, ancestor and direct-child
 * lookups for a node, and a descendant lookup by id. It derives from BaseLogic directly, not from
 * CachedTreeLogic, so Save here does not clear any cache. The IPowerCache it receives is only
 * stored for subclasses.
 */
using System.Linq;
using System.Collections.Generic;
using DradeZo.Foundation.Data;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 前台使用的树形数据服务
    /// </summary>
    public class CachedTreeService<TModel, TContext> : BaseLogic<TModel, GenericTreeRepository<TModel, TContext>>
        where TModel : NestedTree, new()
        where TContext : DbContext
    {
        public CachedTreeService(GenericTreeRepository<TModel, TContext> repository, IPowerCache powerCache) : base(repository)
        {
            PowerCache = powerCache;
        }

        protected IPowerCache PowerCache { get; }

        /// <summary>
        /// 实体集合
        /// </summary>
        public DbSet<TModel> DbSet => Repository.DbSet;

        /// <summary>
        /// 父节点
        /// </summary>
        public virtual TModel GetParentNode(TModel node)
        {
            return Repository.GetParentNode(node);
        }

        /// <summary>
        /// 所有祖先，从根开始
        /// </summary>
        public virtual IEnumerable<TModel> GetParentNodes(TModel node)
        {
            return Repository.GetParentNodes(node);
        }

        /// <summary>
        /// 直接子节点
        /// </summary>
        public virtual IEnumerable<TModel> GetChildrenNodes(TModel node)
        {
            return Repository.GetChildrenNodes(node);
        }

        /// <summary>
        /// 所有子孙节点
        /// </summary>
        public virtual IEnumerable<TModel> GetChildrenNodes(int id)
        {
            var node = Repository.Get(id);
            // An unknown id yields an empty sequence. Otherwise only nodes of the same tree are
            // searched, so nodes from other trees with overlapping Left/Right values are not mixed
            // in.
            return node == null ? Enumerable.Empty<TModel>() : NestedTreeHelper<TModel>.GetDescendantNodes(GetMany(TreeScope<TModel>.SameScope(TreeScope<TModel>.GetSuperordinateId(node))), node);
        }
    }
}
