/*
 * Contract for the single, bulk, counting and paged operations that admin controllers call on a
 * logic class. Entities are addressed by int id, and filters are passed as LINQ expressions so
 * they can be combined before running.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Search;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 管理控制器使用的业务逻辑操作（<see cref="BaseLogic{TModel, TRepository}"/> 实现）
    /// </summary>
    public interface IBaseLogic<TModel> where TModel : class
    {
        TModel GetEntity(int id);

        IQueryable<TModel> GetMany(Expression<Func<TModel, bool>> where);

        IPagedList<TModel> GetPagedList(PageSearchParameters searchParameters, Expression<Func<TModel, bool>> where);

        int Count(Expression<Func<TModel, bool>> where = null);

        void Add(TModel entity);

        void Modify(TModel entity);

        void Delete(int id);

        void BatchDelete(ICollection<int> ids);

        /// <summary>
        /// Applies the update projection to the rows matching where in one call, rather than
        /// loading and modifying each entity.
        /// </summary>
        int BatchUpdate(Expression<Func<TModel, bool>> where, Expression<Func<TModel, TModel>> update);
    }
}
