using Microsoft.AspNetCore.Mvc;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 带数据的前台 Ajax 应答：{ Succeed, Message, Data }
    /// </summary>
    public class ResponseModel<T> : ResponseModel
    {
        public T Data { get; set; }

        public static JsonResult SucceedJson(T data)
        {
            return new JsonResult(new ResponseModel<T> { Succeed = true, Data = data });
        }
    }
}
