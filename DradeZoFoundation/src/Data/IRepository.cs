/*
 * Declares the repository contract for one entity type. It covers single-entity reads with and
 * without change tracking, composable IQueryable reads (optionally ordered by a string), paged
 * reads driven by either search parameters or an explicit page and order string, existence and
 * count checks, single and batch inserts, updates and deletes, and Save. Implementations decide
 * how these map onto the data store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Search;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 实体仓储：查询、增删改及保存
    /// </summary>
    public interface IRepository<TEntity> where TEntity : class
    {
        IQueryable<TEntity> DbSet { get; }

        TEntity Get(int id);

        TEntity Get(Expression<Func<TEntity, bool>> where);

        TEntity GetEntityAsNoTracking(int id);

        TEntity GetEntityAsNoTracking(Expression<Func<TEntity, bool>> where);

        IQueryable<TEntity> GetAll();

        IQueryable<TEntity> GetMany(Expression<Func<TEntity, bool>> where);

        /// <summary>
        /// Unlike the predicate, orderBy is passed as a string rather than as an expression.
        /// </summary>
        IQueryable<TEntity> GetMany(Expression<Func<TEntity, bool>> where, string orderBy);

        IPagedList<TEntity> GetPagedList(PageSearchParameters searchParameters, Expression<Func<TEntity, bool>> where);

        IPagedList<TEntity> GetPagedList(int pageIndex, int pageSize, Expression<Func<TEntity, bool>> where, string orderBy);

        bool Exists(Expression<Func<TEntity, bool>> where);

        int Count(Expression<Func<TEntity, bool>> where);

        void Add(TEntity entity);

        void BatchAdd(IEnumerable<TEntity> entities);

        void Update(TEntity entity);

        void Delete(TEntity entity);

        void BatchDelete(ICollection<int> ids);

        /// <summary>
        /// This overload deletes by condition and returns an int, whereas the id-list overload
        /// returns nothing.
        /// </summary>
        int BatchDelete(Expression<Func<TEntity, bool>> where);

        int BatchUpdate(Expression<Func<TEntity, bool>> where, Expression<Func<TEntity, TEntity>> update);

        void Save();
    }
}
