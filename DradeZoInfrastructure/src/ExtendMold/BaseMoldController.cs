/*
 * Admin controller base for molds, the containers of extend fields. It adds no actions and only
 * passes the logic and optional logger to AdminController.
 */
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using Microsoft.Extensions.Logging;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 管理模型（扩展字段的容器）的控制器
    /// </summary>
    public abstract class BaseMoldController<TMold, TLogic> : AdminController<TMold, TLogic>
        where TMold : class, new()
        where TLogic : IBaseLogic<TMold>
    {
        protected BaseMoldController(TLogic logic, ILogger logger = null) : base(logic, logger)
        {
        }
    }
}
