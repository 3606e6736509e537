using Newtonsoft.Json;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 带数据的前台 Ajax 应答：{ Succeed, Message, Data }
    /// </summary>
    public class ResponseModel<T> : ResponseModel
    {
        public T Data { get; set; }

        /// <summary>
        /// 成功应答的 JSON 文本
        /// </summary>
        public static string SucceedJson(T data)
        {
            return JsonConvert.SerializeObject(new ResponseModel<T> { Succeed = true, Data = data });
        }
    }
}
