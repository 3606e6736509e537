/*
 * Admin controller base for extend fields backed by the uncached field logic. The actions come
 * from AdminSubordinateController, with each field placed under its mold.
 */
using DradeZo.Foundation.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 模型扩展字段的管理控制器（上级为模型：superordinateId 为 MoldId）
    /// </summary>
    public abstract class GenericExtendFieldController<TField, TMold, TContext> : AdminSubordinateController<TField, BaseExtendFieldLogic<TField, TMold, TContext>>
        where TField : BaseExtendField<TMold>, new()
        where TMold : class
        where TContext : DbContext
    {
        protected GenericExtendFieldController(BaseExtendFieldLogic<TField, TMold, TContext> logic, ILogger logger) : base(logic, logger)
        {
        }
    }
}
