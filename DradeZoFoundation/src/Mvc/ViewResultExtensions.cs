using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 视图结果的扩展
    /// </summary>
    public static class ViewResultExtensions
    {
        /// <summary>
        /// 按结果的视图引擎（未指定时为站点的视图引擎）查找视图，与执行结果时的查找相同：路径形式的名称直接取，其余按控制器的视图位置找
        /// </summary>
        public static ViewEngineResult FindView(this ViewResult result, ActionContext context, string viewName)
        {
            var engine = result.ViewEngine ?? context.HttpContext.RequestServices.GetRequiredService<ICompositeViewEngine>();
            var found = engine.GetView(null, viewName, true);
            return found.Success ? found : engine.FindView(context, viewName, true);
        }
    }
}
