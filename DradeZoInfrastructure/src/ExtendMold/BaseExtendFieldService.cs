using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 前台使用的扩展字段服务
    /// </summary>
    public class BaseExtendFieldService<TField, TMold, TContext> : BaseService<TField, GenericRepository<TField, TContext>>
        where TField : BaseExtendField<TMold>
        where TMold : class
        where TContext : DbContext
    {
        public BaseExtendFieldService(GenericRepository<TField, TContext> repository) : base(repository)
        {
        }

        /// <summary>
        /// 模型的扩展字段，按排序
        /// </summary>
        public virtual IEnumerable<TField> GetExtendFields(int moldId)
        {
            return GetMany(f => f.MoldId == moldId).OrderBy(f => f.Priority).ToList();
        }
    }
}
