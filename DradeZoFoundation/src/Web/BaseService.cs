using DradeZo.Foundation.Data;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 服务基类：前台与接口使用的业务逻辑，直接以数据库上下文的仓储构造
    /// </summary>
    public class BaseService<TModel, TContext> : BaseLogic<TModel, GenericRepository<TModel, TContext>>
        where TModel : class
        where TContext : DbContext
    {
        public BaseService(GenericRepository<TModel, TContext> repository) : base(repository)
        {
        }

        /// <summary>
        /// 实体集合
        /// </summary>
        public DbSet<TModel> DbSet => Repository.DbSet;
    }
}
