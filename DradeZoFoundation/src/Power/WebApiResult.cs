/*
 * The envelope an API returns: a numeric code, a message and untyped content.
 */
namespace DradeZo.Foundation.Power
{
    /// <summary>
    /// 接口返回的结果：状态码、提示和内容
    /// </summary>
    public class WebApiResult
    {
        public int Code { get; set; }

        public string Message { get; set; }

        public object ResultContent { get; set; }
    }
}
