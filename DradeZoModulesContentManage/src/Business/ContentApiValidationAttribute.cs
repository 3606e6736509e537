/*
 * An action filter that checks a content API action's arguments before it runs. On the first
 * failed check it replaces the action's result with a JSON WebApiResult carrying the failure's
 * status code and message. Argument names are compared in lower case, nodeIdentifier is treated as
 * identifier, and each recognised argument goes to the matching ContentApiValidationHelper check.
 */
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Power;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using System;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Business
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public class ContentApiValidationAttribute : ActionFilterAttribute
    {
        /// <summary>
        /// 执行ActionFilterAttribute属性操作
        /// </summary>
        /// <param name="actionContext"></param>
        public override void OnActionExecuting(ActionExecutingContext actionContext)
        {
            var dic = new Dictionary<string, object>();

            foreach (var item in actionContext.ActionArguments)
            {
                // Lower-casing lets siteId, SiteId and siteid all match "siteid". An action that
                // has both identifier and nodeIdentifier arguments makes Add throw, because both
                // map to the same key.
                var key = item.Key.ToLower();
                if (key == "nodeIdentifier".ToLower())
                {
                    key = "identifier";
                }

                dic.Add(key, item.Value);
            }

            WebApiCheckResult result = null;

            // The loop runs only once. It exists so that each break can skip the remaining checks
            // after the first failure.
            while (true)
            {
                // When an identifier is present, the identifier check also parses the site id, so
                // the separate site id check runs only when there is no identifier.
                if (dic.ContainsKey("identifier") && dic.ContainsKey("siteid"))
                {
                    // NodeLogic is resolved from the request's service provider, because an
                    // attribute cannot take constructor injection.
                    var nodeLogic = actionContext.HttpContext.RequestServices.GetService<NodeLogic>();
                    result = ContentApiValidationHelper.CheckIdentifier(nodeLogic, Convert.ToString(dic["identifier"]), dic["siteid"]);
                    if (result.Result == false) break;
                }
                else if (dic.ContainsKey("siteid"))
                {
                    result = ContentApiValidationHelper.CheckSiteId(dic["siteid"]);
                    if (result.Result == false) break;
                }
                if (dic.ContainsKey("contentid"))
                {
                    result = ContentApiValidationHelper.CheckContentId(dic["contentid"]);
                    if (result.Result == false) break;
                }
                if (dic.ContainsKey("count"))
                {
                    result = ContentApiValidationHelper.CheckCount(dic["count"]);
                    if (result.Result == false) break;
                }
                if (dic.ContainsKey("orderby"))
                {
                    result = ContentApiValidationHelper.CheckOrder(dic["orderby"]);
                    if (result.Result == false) break;
                }

                break;
            }

            // result stays null when none of the recognised arguments are present, and then the
            // action runs unchanged.
            if (result != null && result.Result == false)
            {
                var webResult = new WebApiResult()
                {
                    Code = result.StatusCode,
                    Message = result.Message,
                    ResultContent = new object()
                };
                actionContext.Result = new Microsoft.AspNetCore.Mvc.JsonResult(webResult);
            }
        }
    }
}
