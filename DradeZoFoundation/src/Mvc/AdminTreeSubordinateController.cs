using DradeZo.Foundation.Web;
using Microsoft.Extensions.Logging;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 管理从属于上级数据的树形数据（如站点下的节点）的控制器
    /// </summary>
    public abstract class AdminTreeSubordinateController<TModel, TLogic> : AdminSubordinateController<TModel, TLogic>
        where TModel : class, new()
        where TLogic : IBaseLogic<TModel>
    {
        protected AdminTreeSubordinateController(TLogic logic, ILogger logger = null) : base(logic, logger)
        {
        }
    }
}
