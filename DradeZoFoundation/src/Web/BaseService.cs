using System.Linq;
using DradeZo.Foundation.Data;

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
        /// 实体集合（查询）
        /// </summary>
        protected IQueryable<TModel> DbSet => Repository.DbSet;
    }
}
