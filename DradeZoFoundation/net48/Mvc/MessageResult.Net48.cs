using System.Web.Mvc;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 操作结果的提示（.NET Framework 版）：Ajax 请求得到 JSON（Status、Message、DetailsMessage、Url），
    /// 其他请求得到提示页（视图 Message），有 Url 时可转到 Url
    /// </summary>
    public class MessageResult : ActionResult
    {
        public MessageResult(MessageType messageType, string message, string detailsMessage = "", string url = "", bool autoRedirect = true)
        {
            MessageType = messageType;
            Message = message;
            DetailsMessage = detailsMessage;
            Url = url;
            AutoRedirect = autoRedirect;
        }

        public MessageType MessageType { get; set; }

        public string Message { get; set; }

        public string DetailsMessage { get; set; }

        public string Url { get; set; }

        public bool AutoRedirect { get; set; }

        public string ErrorMessage => Message;

        public override void ExecuteResult(ControllerContext context)
        {
            var request = context.HttpContext.Request;
            if (request.IsAjaxRequest() || (request.AcceptTypes != null && System.Array.Exists(request.AcceptTypes, t => t.Contains("json"))))
            {
                new JsonResult
                {
                    Data = new { Status = MessageType.ToString(), Message, DetailsMessage, Url, AutoRedirect },
                    JsonRequestBehavior = JsonRequestBehavior.AllowGet
                }.ExecuteResult(context);
                return;
            }
            context.HttpContext.Response.StatusCode = MessageType == MessageType.Error ? 400 : 200;
            context.HttpContext.Response.TrySkipIisCustomErrors = true;
            new ViewResult { ViewName = "Message", ViewData = new ViewDataDictionary(this) }.ExecuteResult(context);
        }
    }

    /// <summary>
    /// 成功提示
    /// </summary>
    public class SuccessResult : MessageResult
    {
        public SuccessResult(string message, string url = "") : base(MessageType.Success, message, string.Empty, url, true)
        {
        }
    }
}
