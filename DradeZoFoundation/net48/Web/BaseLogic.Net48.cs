using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Expressions;
using System.Reflection;
using System.Web.Mvc;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 实体的业务逻辑基类（.NET Framework 版）：经仓储读写实体，分页、检索、批量修改与删除。
    /// </summary>
    public class BaseLogic<T, TRepository> : IBaseLogic<T> where T : class where TRepository : IGenericRepository<T>, new()
    {
        private TRepository repository;

        /// <summary>
        /// 仓储
        /// </summary>
        public TRepository Repository
        {
            get => repository == null ? (repository = new TRepository()) : repository;
            set => repository = value;
        }

        private IGenericRepository<T> Store => Repository;

        private IQueryable<T> Query(bool tracking = true) => Store.GetAll(tracking);

        public virtual T GetEntity(int id)
        {
            return Store.Get(id);
        }

        public virtual T GetEntity(Expression<Func<T, bool>> where)
        {
            return Query().FirstOrDefault(where);
        }

        public virtual T GetEntityAsNoTracking(int id)
        {
            return Query(false).FirstOrDefault(KeyEquals(id));
        }

        public virtual T GetEntityAsNoTracking(Expression<Func<T, bool>> where)
        {
            return Query(false).FirstOrDefault(where);
        }

        public virtual IQueryable<T> GetAll(bool tracking = true)
        {
            return Query(tracking);
        }

        /// <summary>
        /// 符合条件的实体（已读出）
        /// </summary>
        public virtual IEnumerable<T> GetMany(Expression<Func<T, bool>> where)
        {
            return Where(where).ToList();
        }

        private IQueryable<T> Where(Expression<Func<T, bool>> where)
        {
            return where == null ? Query() : Query().Where(where);
        }

        public virtual int Count(Expression<Func<T, bool>> where = null)
        {
            return where == null ? Query().Count() : Query().Count(where);
        }

        public virtual bool Exists(Expression<Func<T, bool>> where)
        {
            return Query().Any(where);
        }

        public virtual void Add(T entity)
        {
            Store.Add(entity);
            Save();
        }

        /// <summary>
        /// 修改并保存（与 <see cref="Modify"/> 相同）
        /// </summary>
        public virtual void Update(T entity)
        {
            Modify(entity);
        }

        public virtual void Modify(T entity)
        {
            Store.Modify(entity);
            Save();
        }

        public virtual void Delete(int id)
        {
            T entity = Store.Get(id);
            if (entity != null)
            {
                Store.Delete(entity);
                Save();
            }
        }

        public virtual void BatchDelete(Expression<Func<T, bool>> where)
        {
            Store.BatchDelete(where);
        }

        /// <summary>
        /// 按主键批量删除
        /// </summary>
        public virtual void BatchDelete(ICollection<int> ids)
        {
            foreach (int id in ids ?? new List<int>())
            {
                Delete(id);
            }
        }

        public virtual void BatchUpdate(Expression<Func<T, bool>> where, Expression<Func<T, T>> update)
        {
            Store.BatchUpdate(where, update);
        }

        public virtual void Save()
        {
            Store.Save();
        }

        /// <summary>
        /// 所有实体的下拉项：文字为 [DisplayColumn] 给出的属性，没有时为名称以 Name 结尾的第一个属性，值为主键
        /// </summary>
        public virtual IEnumerable<SelectListItem> GetSelectListItems()
        {
            return GetSelectListItems(null);
        }

        /// <summary>
        /// 符合条件的实体的下拉项
        /// </summary>
        public virtual IEnumerable<SelectListItem> GetSelectListItems(Expression<Func<T, bool>> where)
        {
            PropertyInfo key = KeyProperty();
            var display = typeof(T).GetCustomAttribute<DisplayColumnAttribute>();
            PropertyInfo text = display != null ? typeof(T).GetProperty(display.DisplayColumn)
                : typeof(T).GetProperties().FirstOrDefault(p => p.PropertyType == typeof(string) && p.Name.EndsWith("Name")) ?? key;
            return GetMany(where).Select(e => new SelectListItem
            {
                Text = Convert.ToString(text.GetValue(e)),
                Value = Convert.ToString(key.GetValue(e))
            }).ToList();
        }

        /// <summary>
        /// 一页实体：检索条件（<see cref="PageSearchParameters.Where"/>）、附加条件与排序之后的第 PageIndex 页
        /// </summary>
        public virtual IPagedList<T> GetPagedList(PageSearchParameters searchParameters, Expression<Func<T, bool>> predicate = null)
        {
            searchParameters = searchParameters ?? new PageSearchParameters();
            return Search(searchParameters, predicate).ToPagedList(searchParameters.PageIndex, searchParameters.PageSize);
        }

        /// <summary>
        /// 检索条件与附加条件之后的所有实体
        /// </summary>
        public virtual IEnumerable<T> GetList(PageSearchParameters searchParameters, Expression<Func<T, bool>> predicate = null)
        {
            return Search(searchParameters ?? new PageSearchParameters(), predicate).ToList();
        }

        /// <summary>
        /// 同 <see cref="GetList"/>（导出用）
        /// </summary>
        public virtual IEnumerable<T> GetListByComplexFilter(PageSearchParameters searchParameters, Expression<Func<T, bool>> predicate = null)
        {
            return GetList(searchParameters, predicate);
        }

        /// <summary>
        /// 是否已有其他实体的 propertyName 属性值与 model 的相同（远程验证用）
        /// </summary>
        public virtual bool RemoteExists(T model, string propertyName)
        {
            PropertyInfo property = typeof(T).GetProperty(propertyName ?? string.Empty, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
            if (property == null || model == null)
            {
                return false;
            }
            ParameterExpression x = Expression.Parameter(typeof(T), "x");
            Expression same = Expression.Equal(Expression.Property(x, property), Expression.Constant(property.GetValue(model), property.PropertyType));
            PropertyInfo key = KeyProperty();
            Expression other = Expression.NotEqual(Expression.Property(x, key), Expression.Constant(key.GetValue(model), key.PropertyType));
            return Query().Any(Expression.Lambda<Func<T, bool>>(Expression.AndAlso(same, other), x));
        }

        private IQueryable<T> Search(PageSearchParameters searchParameters, Expression<Func<T, bool>> predicate)
        {
            IQueryable<T> query = Where(predicate);
            foreach (ConstraintRule rule in Rules(searchParameters.Where))
            {
                Expression<Func<T, bool>> condition = Condition(rule);
                if (condition != null)
                {
                    query = query.Where(condition);
                }
            }
            string sort = !string.IsNullOrEmpty(searchParameters.SortColumn) && typeof(T).GetProperty(searchParameters.SortColumn) != null
                ? searchParameters.SortColumn : KeyProperty().Name;
            bool descending = string.Equals(searchParameters.SortOrder, "desc", StringComparison.OrdinalIgnoreCase);
            return query.OrderBy(sort + (descending ? " descending" : string.Empty));
        }

        private static IEnumerable<ConstraintRule> Rules(SearchConstraint constraint)
        {
            if (constraint == null)
            {
                return Enumerable.Empty<ConstraintRule>();
            }
            return (constraint.Rules ?? new List<ConstraintRule>()).Concat((constraint.Groups ?? new List<SearchConstraint>()).SelectMany(Rules));
        }

        /// <summary>
        /// 一条检索条件：文字属性按包含（Equal 时按相等）比较，其他属性按相等比较；属性不存在或值不合类型时没有条件
        /// </summary>
        private static Expression<Func<T, bool>> Condition(ConstraintRule rule)
        {
            PropertyInfo property = typeof(T).GetProperty(rule.Field ?? string.Empty);
            if (property == null || string.IsNullOrEmpty(rule.Data))
            {
                return null;
            }
            ParameterExpression x = Expression.Parameter(typeof(T), "x");
            Expression member = Expression.Property(x, property);
            Expression body;
            if (property.PropertyType == typeof(string))
            {
                body = rule.Operator == ConditionalOperator.Equal
                    ? (Expression)Expression.Equal(member, Expression.Constant(rule.Data))
                    : Expression.Call(member, typeof(string).GetMethod("Contains", new[] { typeof(string) }), Expression.Constant(rule.Data));
            }
            else
            {
                Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                object value;
                try
                {
                    value = type.IsEnum ? Enum.Parse(type, rule.Data) : Convert.ChangeType(rule.Data, type);
                }
                catch (Exception)
                {
                    return null;
                }
                body = Expression.Equal(member, Expression.Convert(Expression.Constant(value), property.PropertyType));
                if (rule.Operator == ConditionalOperator.NotEqual)
                {
                    body = Expression.Not(body);
                }
            }
            return Expression.Lambda<Func<T, bool>>(body, x);
        }

        private Expression<Func<T, bool>> KeyEquals(int id)
        {
            PropertyInfo key = KeyProperty();
            ParameterExpression x = Expression.Parameter(typeof(T), "x");
            return Expression.Lambda<Func<T, bool>>(Expression.Equal(Expression.Property(x, key), Expression.Constant(id)), x);
        }

        /// <summary>
        /// 主键属性
        /// </summary>
        protected PropertyInfo KeyProperty()
        {
            return Store.KeyProperties().First();
        }
    }
}
