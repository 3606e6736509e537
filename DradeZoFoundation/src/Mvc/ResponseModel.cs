using Microsoft.AspNetCore.Mvc;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 前台 Ajax 的应答：{ Succeed, Message }
    /// </summary>
    public class ResponseModel
    {
        public bool Succeed { get; set; }

        public string Message { get; set; }

        public static JsonResult FailedJson(string message)
        {
            return new JsonResult(new ResponseModel { Succeed = false, Message = message });
        }
    }
}
