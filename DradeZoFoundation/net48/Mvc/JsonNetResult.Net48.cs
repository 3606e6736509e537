using System.Web.Mvc;
using Newtonsoft.Json;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 用 Json.NET 写出的 JSON
    /// </summary>
    public class JsonNetResult : ActionResult
    {
        public JsonNetResult(object data)
        {
            Data = data;
        }

        public object Data { get; }

        public override void ExecuteResult(ControllerContext context)
        {
            var response = context.HttpContext.Response;
            response.ContentType = "application/json";
            response.Write(JsonConvert.SerializeObject(Data, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore }));
        }
    }
}
