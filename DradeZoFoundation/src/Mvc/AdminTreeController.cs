/*
 * Base for admin controllers of tree data; it adds nothing beyond passing the logic and logger to
 * the generic admin controller.
 */
using DradeZo.Foundation.Web;
using Microsoft.Extensions.Logging;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 管理树形数据（嵌套集合：Left、Right、Depth）的控制器
    /// </summary>
    public abstract class AdminTreeController<TModel, TLogic> : AdminController<TModel, TLogic>
        where TModel : class, new()
        where TLogic : IBaseLogic<TModel>
    {
        protected AdminTreeController(TLogic logic, ILogger logger = null) : base(logic, logger)
        {
        }
    }
}
