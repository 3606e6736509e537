/*
 * Wraps a repository for one entity type with query helpers and with write methods that save at
 * once. Reads come in three forms: expression or order-string queries passed to the repository,
 * dynamic LINQ built by Seeker from search parameters, and pages whose number is read from the
 * current request. Each Add, Modify, Update and Delete that changes something ends with
 * Repository.Save, so every call is its own save. BatchDelete and BatchUpdate with an expression
 * return the repository's count without calling Save. Derived logic classes override the virtual
 * methods to add steps around these calls.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Linq.Dynamic.Core;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Search;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 业务逻辑基类：对仓储的查询，以及立即保存的增删改
    /// </summary>
    public class BaseLogic<TModel, TRepository> : IBaseLogic<TModel>
        where TModel : class
        where TRepository : IRepository<TModel>
    {
        public BaseLogic(TRepository repository)
        {
            Repository = repository;
        }

        /// <summary>
        /// 仓储
        /// </summary>
        public TRepository Repository { get; }

        /// <summary>
        /// 模型的主键、上级Id与显示列
        /// </summary>
        protected ModelTypeData<TModel> ModelTypeData { get; } = new ModelTypeData<TModel>();

        public virtual TModel GetEntity(int id)
        {
            return Repository.Get(id);
        }

        public virtual TModel GetEntity(Expression<Func<TModel, bool>> where)
        {
            return Repository.Get(where);
        }

        /// <summary>
        /// 不跟踪的全部数据的查询（未执行）
        /// </summary>
        public IQueryable<TModel> AsNoTracking()
        {
            // Change tracking is off, so edits to the returned entities are not saved by Save.
            return Repository.DbSet.AsNoTracking();
        }

        public virtual TModel GetEntityAsNoTracking(int id)
        {
            return Repository.GetEntityAsNoTracking(id);
        }

        public virtual TModel GetEntityAsNoTracking(Expression<Func<TModel, bool>> where)
        {
            return Repository.GetEntityAsNoTracking(where);
        }

        public virtual IQueryable<TModel> GetAll()
        {
            return Repository.GetAll();
        }

        public virtual IQueryable<TModel> GetMany(Expression<Func<TModel, bool>> where)
        {
            return Repository.GetMany(where);
        }

        /// <summary>
        /// 按搜索参数的条件与排序查询（未执行）
        /// </summary>
        public virtual IQueryable<TModel> GetMany(ISearchParameters searchParameters)
        {
            Expression<Func<TModel, bool>> custom = null;
            var seeker = new Seeker<TModel>(searchParameters);
            // Seeker turns the search parameters into a dynamic LINQ filter string with
            // substitution values. Through ref it may also set custom to a typed expression, and
            // both are applied.
            var filter = seeker.GetComplexFilterConstraint(out var args, ref custom);
            var query = Repository.DbSet;
            if (!string.IsNullOrWhiteSpace(filter))
            {
                // Null values become an empty array for the dynamic Where.
                query = query.Where(filter, args ?? new object[0]);
            }
            if (custom != null)
            {
                query = query.Where(custom);
            }
            var orderBy = seeker.GetOrderConstraint();
            // An empty order string leaves the query unordered. Otherwise a string such as "Order
            // desc, Id" is applied by dynamic LINQ.
            return string.IsNullOrWhiteSpace(orderBy) ? query : query.OrderBy(orderBy);
        }

        public virtual IQueryable<TModel> GetMany(Expression<Func<TModel, bool>> where, string orderBy)
        {
            return Repository.GetMany(where, orderBy);
        }

        public virtual TModel FirstOrDefault(Expression<Func<TModel, bool>> where, string orderBy)
        {
            return Repository.GetMany(where, orderBy).FirstOrDefault();
        }

        public virtual IPagedList<TModel> GetPagedList(PageSearchParameters searchParameters, Expression<Func<TModel, bool>> where)
        {
            return Repository.GetPagedList(searchParameters, where);
        }

        /// <summary>
        /// 第 pageIndex 页（每页 outputCount 条）
        /// </summary>
        public virtual IPagedList<TModel> GetPagedList(int outputCount, int pageIndex, Expression<Func<TModel, bool>> where, string orderBy)
        {
            // Passed to the repository as (pageIndex, outputCount), the reverse of this method's
            // parameter order.
            return Repository.GetPagedList(pageIndex, outputCount, where, orderBy);
        }

        /// <summary>
        /// 列表中显示的数据：默认为数据本身，派生类可只取列表需要的字段
        /// </summary>
        public virtual IEnumerable<TModel> ConvertToSimpleModelList(IQueryable<TModel> list)
        {
            // Returns the same query, not run yet. Derived classes may project it to fewer fields.
            return list;
        }

        /// <summary>
        /// 按搜索参数（含子条件组）与条件表达式查询一页，并加载 includes 指定的关联数据
        /// </summary>
        public virtual IPagedList<TModel> GetSimpleModePagedList(PageSearchParameters searchParameters, Expression<Func<TModel, bool>> expression, params Expression<Func<TModel, object>>[] includes)
        {
            // Null parameters become defaults, so the page settings below always have an object to
            // read.
            searchParameters = searchParameters ?? new PageSearchParameters();
            var seeker = new Seeker<TModel>(searchParameters);
            // Seeker may replace expression through ref, and the updated expression is the one
            // applied below.
            var filter = seeker.GetComplexFilterConstraint(out var values, ref expression);
            var query = Repository.GetAll();
            // A null includes array loads no related data.
            foreach (var include in includes ?? new Expression<Func<TModel, object>>[0])
            {
                // Called through their static classes so that the EF Core Include and the Dynamic
                // LINQ Where and OrderBy are chosen explicitly.
                query = Microsoft.EntityFrameworkCore.EntityFrameworkQueryableExtensions.Include(query, include);
            }
            query = System.Linq.Dynamic.Core.DynamicQueryableExtensions.Where(query, filter, values);
            if (expression != null)
            {
                query = query.Where(expression);
            }
            query = System.Linq.Dynamic.Core.DynamicQueryableExtensions.OrderBy(query, seeker.GetOrderConstraint());
            // NotPage yields page 1 of size int.MaxValue, meaning every matching row in one page.
            return searchParameters.NotPage ? new PagedList<TModel>(query, 1, int.MaxValue) : new PagedList<TModel>(query, searchParameters.PageIndex, searchParameters.PageSize);
        }

        public virtual IPagedList<TModel> GetSimpleModePagedList(PageSearchParameters searchParameters, Expression<Func<TModel, bool>> expression)
        {
            return GetSimpleModePagedList(searchParameters, expression, new Expression<Func<TModel, object>>[0]);
        }

        /// <summary>
        /// 按搜索参数（含子条件组）与条件表达式查询一页
        /// </summary>
        public virtual IPagedList<TModel> GetPagedListByComplexFilter(PageSearchParameters searchParameters, Expression<Func<TModel, bool>> expression, params Expression<Func<TModel, object>>[] includes)
        {
            return GetSimpleModePagedList(searchParameters, expression, includes);
        }

        /// <summary>
        /// 按搜索参数与条件的全部数据（不分页）
        /// </summary>
        public virtual IList<TModel> GetListByComplexFilter(PageSearchParameters searchParameters, Expression<Func<TModel, bool>> expression = null)
        {
            searchParameters = searchParameters ?? new PageSearchParameters();
            // Sets NotPage on the caller's own object, so reusing it later also gives unpaged
            // results.
            searchParameters.NotPage = true;
            return GetSimpleModePagedList(searchParameters, expression).ToList();
        }

        public virtual IPagedList<TModel> GetPagedListByComplexFilter(PageSearchParameters searchParameters, Expression<Func<TModel, bool>> expression = null)
        {
            return GetPagedListByComplexFilter(searchParameters, expression, new Expression<Func<TModel, object>>[0]);
        }

        /// <summary>
        /// 远程验证：其他数据是否已使用 entity 的 propertyName 属性值
        /// </summary>
        public virtual bool RemoteExists(TModel entity, string propertyName)
        {
            var property = typeof(TModel).GetProperty(propertyName);
            var key = EntityMetadata.GetKeyProperty(typeof(TModel));
            var value = property.GetValue(entity);
            var id = key.GetValue(entity);
            // Loads every row into memory and compares by reflection, leaving out rows whose key
            // equals the entity's. Equals is exact, so "Abc" and "abc" differ.
            return Repository.GetAll().AsEnumerable().Any(m => Equals(property.GetValue(m), value) && !Equals(key.GetValue(m), id));
        }

        /// <summary>
        /// 当前请求页码（<see cref="GetIndex"/>）的一页（每页 outputCount 条）
        /// </summary>
        public virtual IPagedList<TModel> GetPagedList(int outputCount, Expression<Func<TModel, bool>> where, IOrderByExpression<TModel> orderBy)
        {
            // A null where means all rows. The order is applied before paging, and the page number
            // comes from GetIndex.
            return new PagedList<TModel>(orderBy.ApplyOrderBy(where == null ? Repository.GetAll() : Repository.GetMany(where)), GetIndex(), outputCount);
        }

        /// <summary>
        /// 按条件和排序取前 outputCount 条的查询（未执行）
        /// </summary>
        public virtual IQueryable<TModel> GetMany(int outputCount, Expression<Func<TModel, bool>> where, string orderBy)
        {
            // Take runs after ordering, so the first outputCount rows follow orderBy.
            return Repository.GetMany(where, orderBy).Take(outputCount);
        }

        /// <summary>
        /// 当前请求页码（<see cref="GetIndex"/>）的一页，按排序字符串排序
        /// </summary>
        public virtual IPagedList<TModel> GetPagedList(int outputCount, Expression<Func<TModel, bool>> where, string orderBy)
        {
            return new PagedList<TModel>(Repository.GetMany(where, orderBy), GetIndex(), outputCount);
        }

        /// <summary>
        /// 按条件和排序取前 outputCount 条，同时加载 includes 列出的导航属性
        /// </summary>
        public virtual IList<TModel> GetList(int outputCount, Expression<Func<TModel, bool>> where, string orderBy, params Expression<Func<TModel, object>>[] includes)
        {
            // Includes are attached after ordering and before Take; ToList runs the query.
            return Repository.GetMany(where, orderBy).Include(includes).Take(outputCount).ToList();
        }

        /// <summary>
        /// 按条件和排序取前 outputCount 条
        /// </summary>
        public virtual IList<TModel> GetList(int outputCount, Expression<Func<TModel, bool>> where, string orderBy)
        {
            return Repository.GetMany(where, orderBy).Take(outputCount).ToList();
        }

        /// <summary>
        /// 当前请求的页码：查询参数 pageid，其次路由值 pageid，都没有时为 1
        /// </summary>
        public int GetIndex()
        {
            var context = HttpContextTemp.Current;
            var pageId = context?.Request.Query["pageid"].ToString();
            if (string.IsNullOrEmpty(pageId))
            {
                pageId = context?.GetRouteData().Values["pageid"]?.ToString();
            }
            // The query string wins over the route. "?pageid=3" gives 3, while "?pageid=0" or
            // "?pageid=abc" gives 1 even when the route has a pageid, because the route is read
            // only when the query value is empty. Without a current HttpContext the result is 1.
            return int.TryParse(pageId, out var index) && index > 0 ? index : 1;
        }

        public virtual bool Exists(Expression<Func<TModel, bool>> where)
        {
            return Repository.Exists(where);
        }

        public virtual int Count(Expression<Func<TModel, bool>> where = null)
        {
            return Repository.Count(where);
        }

        /// <summary>
        /// 下拉列表项：值为主键，文字为名称属性
        /// </summary>
        public virtual IEnumerable<SelectListItem> GetSelectListItems(Expression<Func<TModel, bool>> where = null)
        {
            var key = EntityMetadata.GetKeyProperty(typeof(TModel));
            // Without a name property the key is used, so text and value are the same.
            var name = EntityMetadata.GetNameProperty(typeof(TModel)) ?? key;
            // Name and key are read by reflection for each row, and ToList runs the query at once.
            return GetMany(where).Select(m => new SelectListItem(Convert.ToString(name.GetValue(m)), Convert.ToString(key.GetValue(m)))).ToList();
        }

        /// <summary>
        /// 保存排序：按主键把每个模型的 Order 写回
        /// </summary>
        public virtual void BatchUpdateSort(IEnumerable<TModel> models)
        {
            var key = EntityMetadata.GetKeyProperty(typeof(TModel));
            // Only Order is copied. Other values in the passed models are ignored.
            var order = typeof(TModel).GetProperty("Order");
            foreach (var model in models)
            {
                // Each entity is loaded by key and saved on its own through Update, so n models
                // mean n saves. Models whose key finds nothing are skipped.
                var entity = GetEntity(Convert.ToInt32(key.GetValue(model)));
                if (entity != null)
                {
                    order.SetValue(entity, order.GetValue(model));
                    Update(entity);
                }
            }
        }

        public virtual void Add(TModel entity)
        {
            Repository.Add(entity);
            Save();
        }

        public virtual void BatchAdd(IEnumerable<TModel> entities)
        {
            Repository.BatchAdd(entities);
            Save();
        }

        /// <summary>
        /// 新建（同 <see cref="Add"/>）
        /// </summary>
        public virtual void Create(TModel entity)
        {
            // Goes through Add, so an override of Add also applies to Create.
            Add(entity);
        }

        public virtual void Modify(TModel entity)
        {
            Repository.Update(entity);
            Save();
        }

        /// <summary>
        /// 保存实体的修改（不经派生类的 Modify：派生类在 Modify 中附加的记录与同步会再调用 Update）
        /// </summary>
        public virtual void Update(TModel entity)
        {
            Repository.Update(entity);
            Save();
        }

        /// <summary>
        /// 保存已跟踪实体的修改
        /// </summary>
        public virtual void Update()
        {
            // Saves only changes the context already tracks, such as entities loaded by GetEntity
            // and then edited.
            Save();
        }

        public virtual void Delete(int id)
        {
            var entity = Repository.Get(id);
            // An unknown id does nothing and does not save.
            if (entity != null)
            {
                Repository.Delete(entity);
                Save();
            }
        }

        public virtual void Delete(TModel entity)
        {
            Repository.Delete(entity);
            Save();
        }

        public virtual void BatchDelete(ICollection<int> ids)
        {
            Repository.BatchDelete(ids);
            Save();
        }

        public virtual int BatchDelete(Expression<Func<TModel, bool>> where)
        {
            // Returns the repository's affected count and does not call Save.
            return Repository.BatchDelete(where);
        }

        public virtual int BatchUpdate(Expression<Func<TModel, bool>> where, Expression<Func<TModel, TModel>> update)
        {
            // Like BatchDelete(where), this returns the repository's count without calling Save.
            return Repository.BatchUpdate(where, update);
        }

        public virtual void Save()
        {
            // Every saving method on this class ends here, so an override of Save affects all of
            // them.
            Repository.Save();
        }
    }
}
