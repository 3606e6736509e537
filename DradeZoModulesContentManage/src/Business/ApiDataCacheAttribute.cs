/*
 * Action filter whose before and after hooks only pass through to the base ActionFilterAttribute,
 * adding nothing of their own.
 */
using Microsoft.AspNetCore.Mvc.Filters;

namespace DradeZo.Modules.ContentManage.Business
{
    public class ApiDataCacheAttribute : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext actionContext)
        {
            base.OnActionExecuting(actionContext);
        }

        public override void OnActionExecuted(ActionExecutedContext actionExecutedContext)
        {
            base.OnActionExecuted(actionExecutedContext);
        }
    }

}
