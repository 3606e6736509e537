/*
 * Base for API endpoints that wrap every response in a WebApiResult envelope with a numeric code,
 * a message and content. The success helpers use the Success code and its standard message. The
 * failure helpers take either a raw code with a message, or a WebApiStatusCode whose message is
 * looked up.
 */
using DradeZo.Foundation.Power;
using Microsoft.AspNetCore.Mvc;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 接口控制器基类：结果统一为 <see cref="WebApiResult"/> 的 JSON
    /// </summary>
    public class BaseApiController : Controller
    {
        /// <summary>
        /// 成功，内容为 data；msg 为空时为成功的默认提示
        /// </summary>
        protected JsonResult JsonSuccessResult(object data = null, string msg = null)
        {
            // Null data becomes an empty object, so the content serializes as {} rather than null;
            // a null or empty msg takes the standard text.
            return Json(new WebApiResult { Code = (int)WebApiStatusCode.Success, Message = string.IsNullOrEmpty(msg) ? WebApiCheckResult.GetMessage(WebApiStatusCode.Success) : msg, ResultContent = data ?? new object() });
        }

        /// <summary>
        /// 成功，内容为一页数据及总页数、总条数
        /// </summary>
        protected JsonResult JsonSuccessPageResult(object data, int pageCount, int totalCount)
        {
            return Json(new WebApiPageResult { Code = (int)WebApiStatusCode.Success, Message = WebApiCheckResult.GetMessage(WebApiStatusCode.Success), ResultContent = data ?? new object(), PageCount = pageCount, TotalCount = totalCount });
        }

        /// <summary>
        /// 失败
        /// </summary>
        protected JsonResult JsonFailedResult(int statusCode, string message)
        {
            // Failures always carry an empty object as content.
            return Json(new WebApiResult { Code = statusCode, Message = message, ResultContent = new object() });
        }

        /// <summary>
        /// 失败
        /// </summary>
        protected JsonResult JsonFailedResult(WebApiStatusCode statusCode)
        {
            return JsonFailedResult((int)statusCode, WebApiCheckResult.GetMessage(statusCode));
        }
    }
}
