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

        public override Task ExecuteResultAsync(ActionContext context)
        {
            var result = new JsonResult(new { Status = MessageType.ToString(), Message, DetailsMessage, Url, AutoRedirect });
            return result.ExecuteResultAsync(context);
        }
    }
}
