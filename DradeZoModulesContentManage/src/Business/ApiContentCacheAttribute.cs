/*
 * Action filter that builds an API cache key from the controller name and a content id argument,
 * then looks that key up in IPowerCache before the action runs.
 */
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Business
{
    public class ApiContentCacheAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// 参数名
        /// </summary>
        public string IdFieldName { get; protected set; }

        public ApiContentCacheAttribute(string idFieldName = "contentId")
        {
            IdFieldName = idFieldName;
        }

        public override void OnActionExecuting(ActionExecutingContext actionContext)
        {


            // The argument name defaults to "contentId". The dictionary indexer throws if the
            // action has no argument with that name.
            var contentId = actionContext.ActionArguments[this.IdFieldName];


            var fileCacheKeyProvider = actionContext.HttpContext.RequestServices.GetService<IPowerCache>();
            var controllerName = actionContext.RouteData.Values["controller"].ToString().ToLower();
            // For controller "ArticleApi" and contentId 5, the key is
            // "PowerCache::Api::articleapi::5".
            var key = ApiDataCacheHelper.CacheKey + controllerName + "::" + contentId;

            fileCacheKeyProvider.TryGetValue(key, out object res);
            // The base hook is invoked only when the cache lookup yields no value.
            if (res == null)
            {
                base.OnActionExecuting(actionContext);
            }

        }

        public override void OnActionExecuted(ActionExecutedContext actionExecutedContext)
        {
            base.OnActionExecuted(actionExecutedContext);
        }
    }


}
