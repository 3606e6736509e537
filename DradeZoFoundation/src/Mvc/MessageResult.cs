/*
 * Carries a typed message, optional details, a follow-up URL and an auto-redirect flag, and writes
 * them as a JSON object when executed. Status is the MessageType name, such as "Error". The static
 * factory turns model-state errors into an error result.
 */
using Microsoft.AspNetCore.Mvc.ModelBinding;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 操作结果的提示：以 JSON（Status、Message、DetailsMessage、Url、AutoRedirect）返回，由页面脚本显示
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

        /// <summary>
        /// 之后转到的地址
        /// </summary>
        public string Url { get; set; }

        public bool AutoRedirect { get; set; }

        /// <summary>
        /// 同 <see cref="Message"/>
        /// </summary>
        public string ErrorMessage => Message;

        /// <summary>
        /// 模型验证失败：提示第一条错误
        /// </summary>
        public static MessageResult ValidationError(ModelStateDictionary modelState)
        {
            // Each error contributes its message, or its exception's message when the message is
            // empty; errors with neither are dropped.
            var errors = modelState.Values.SelectMany(v => v.Errors).Select(e => string.IsNullOrEmpty(e.ErrorMessage) ? e.Exception?.Message : e.ErrorMessage).Where(e => !string.IsNullOrEmpty(e)).ToList();
            // The first error becomes the main message and all errors, joined by newlines, form
            // the details. With no usable errors a generic message is used, and redirect is off.
            return new MessageResult(MessageType.Error, errors.FirstOrDefault() ?? "提交的数据不正确。", string.Join("\n", errors), string.Empty, false);
        }

        public override Task ExecuteResultAsync(ActionContext context)
        {
            var result = new JsonResult(new { Status = MessageType.ToString(), Message, DetailsMessage, Url, AutoRedirect });
            return result.ExecuteResultAsync(context);
        }
    }
}
