/*
 * Declares the data operations a management controller needs for one model type. These cover
 * single-entity lookup by integer id, queryable and paged reads filtered by PageSearchParameters
 * and an optional predicate, counting, adding, modifying, deleting one or many by id, and a
 * set-based update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Search;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 管理控制器所用的业务逻辑成员（.NET Framework 版）
    /// </summary>
    public interface IBaseLogic<TModel> where TModel : class
    {
        TModel GetEntity(int id);

        TModel GetEntityAsNoTracking(int id);

        /// <summary>
        /// The tracking flag defaults to true, so callers must ask explicitly for an untracked
        /// query.
        /// </summary>
        IQueryable<TModel> GetAll(bool tracking = true);

        IPagedList<TModel> GetPagedList(PageSearchParameters searchParameters, Expression<Func<TModel, bool>> predicate = null);

        /// <summary>
        /// The predicate is optional in both this and GetPagedList; passing only search parameters
        /// leaves the filtering to them.
        /// </summary>
        IEnumerable<TModel> GetList(PageSearchParameters searchParameters, Expression<Func<TModel, bool>> predicate = null);

        int Count(Expression<Func<TModel, bool>> where = null);

        void Add(TModel entity);

        void Modify(TModel entity);

        void Delete(int id);

        void BatchDelete(ICollection<int> ids);

        /// <summary>
        /// Takes a filter selecting the rows and an expression mapping each matched entity to its
        /// new values.
        /// </summary>
        void BatchUpdate(Expression<Func<TModel, bool>> where, Expression<Func<TModel, TModel>> update);
    }
}
