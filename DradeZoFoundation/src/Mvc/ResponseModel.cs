using Newtonsoft.Json;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 前台 Ajax 的应答：{ Succeed, Message }
    /// </summary>
    public class ResponseModel
    {
        public bool Succeed { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// 失败应答的 JSON 文本
        /// </summary>
        public static string FailedJson(string message)
        {
            return JsonConvert.SerializeObject(new ResponseModel { Succeed = false, Message = message });
        }
    }
}
