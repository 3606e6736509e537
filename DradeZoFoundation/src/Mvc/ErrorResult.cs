/*
 * Error message result with empty details and automatic redirect turned off.
 */
namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 错误提示
    /// </summary>
    public class ErrorResult : MessageResult
    {
        public ErrorResult(string message, string url = "") : base(MessageType.Error, message, string.Empty, url, false)
        {
        }
    }
}
