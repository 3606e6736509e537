/*
 * Holds the outcome of an API parameter check: a pass flag, a numeric status code and a message.
 * The message defaults to the Display name of the WebApiStatusCode member.
 */
using System.ComponentModel.DataAnnotations;
using System.Reflection;

namespace DradeZo.Foundation.Power
{
    /// <summary>
    /// 接口参数检查的结果
    /// </summary>
    public class WebApiCheckResult
    {
        public WebApiCheckResult(bool result, WebApiStatusCode statusCode)
            : this(result, statusCode, GetMessage(statusCode))
        {
        }

        public WebApiCheckResult(bool result, WebApiStatusCode statusCode, string message)
        {
            Result = result;
            // Stored as the enum's numeric value; for example, ParameterRequired becomes 40003.
            StatusCode = (int)statusCode;
            Message = message;
        }

        /// <summary>
        /// 是否通过
        /// </summary>
        public bool Result { get; }

        public int StatusCode { get; }

        public string Message { get; }

        public static WebApiCheckResult GetOkResult()
        {
            return new WebApiCheckResult(true, WebApiStatusCode.Success);
        }

        /// <summary>
        /// 状态码的提示文字（Display 名称）
        /// </summary>
        public static string GetMessage(WebApiStatusCode statusCode)
        {
            var field = typeof(WebApiStatusCode).GetField(statusCode.ToString());
            // Reads the Display attribute on the enum field. An undefined value (which has no
            // field) or a missing attribute falls back to the enum's ToString.
            return field?.GetCustomAttribute<DisplayAttribute>()?.Name ?? statusCode.ToString();
        }
    }
}
