/*
 * Writes Data as JSON with Newtonsoft.Json, using Settings when they are given.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 以 Newtonsoft.Json 序列化的 JSON 结果
    /// </summary>
    public class JsonNetResult : ActionResult
    {
        public object Data { get; set; }

        public JsonSerializerSettings Settings { get; set; }

        public override async Task ExecuteResultAsync(ActionContext context)
        {
            var response = context.HttpContext.Response;
            response.ContentType = "application/json; charset=utf-8";
            // Without Settings, reference loops are ignored, so an object graph that points back
            // to itself is written without the looping property instead of throwing.
            await response.WriteAsync(JsonConvert.SerializeObject(Data, Settings ?? new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
        }
    }
}
