/*
 * Base for services used by front-end and API code. It adds typed access to the repository's
 * entity set and an overridable filter that picks out the current user's own records.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 服务基类：前台与接口使用的业务逻辑
    /// </summary>
    public class BaseService<TModel, TRepository> : BaseLogic<TModel, TRepository>
        where TModel : class
        where TRepository : IRepository<TModel>
    {
        public BaseService(TRepository repository) : base(repository)
        {
        }

        /// <summary>
        /// 实体集合（仓储都是 EF Core 的 DbSet）
        /// </summary>
        protected DbSet<TModel> DbSet => (DbSet<TModel>)Repository.DbSet;

        /// <summary>
        /// “我的”数据（如当前会员的记录）的条件；默认为全部
        /// </summary>
        public virtual Expression<Func<TModel, bool>> GetMyInfoFilter()
        {
            // Always true, so the base class restricts nothing. Subclasses override it to narrow
            // the rows.
            return m => true;
        }
    }
}
