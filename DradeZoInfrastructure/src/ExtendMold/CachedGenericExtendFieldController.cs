/*
 * Admin controller base for extend fields backed by the cached field logic. Fields are handled as
 * subordinates of their mold, and the actions come from AdminSubordinateController; this class
 * only fixes the logic type.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 带缓存的模型扩展字段的管理控制器（上级为模型：superordinateId 为 MoldId）
    /// </summary>
    public abstract class CachedGenericExtendFieldController<TField, TMold, TContext, TRepository> : AdminSubordinateController<TField, CachedBaseExtendFieldLogic<TField, TMold, TContext, TRepository>>
        where TField : BaseExtendField<TMold>, new()
        where TMold : class
        where TContext : DbContext
        where TRepository : ICachedRepository<TField>
    {
        protected CachedGenericExtendFieldController(CachedBaseExtendFieldLogic<TField, TMold, TContext, TRepository> logic, ILogger logger) : base(logic, logger)
        {
        }
    }
}
