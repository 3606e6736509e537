/*
 * Classifies a request by User-Agent substrings, checking in order so the earlier match wins:
 * WeChat mini program, then tablet, then phone, else PC.
 */
using DradeZo.Foundation.Web;
using Microsoft.AspNetCore.Http;

namespace DradeZo.Foundation.Compatible
{
    /// <summary>
    /// 由请求的 User-Agent 判断设备
    /// </summary>
    public static class UserAgentHelper
    {
        public static DeviceType GetDeviceType(HttpContext context)
        {
            var userAgent = context?.Request.Headers["User-Agent"].ToString() ?? string.Empty;
            if (userAgent.Contains("MicroMessenger") && userAgent.Contains("miniProgram"))
            {
                return DeviceType.WeChatMiniProgram;
            }
            // Android without Mobile counts as a tablet; an Android phone string that contains
            // Mobile falls through to the next check.
            if (userAgent.Contains("iPad") || (userAgent.Contains("Android") && !userAgent.Contains("Mobile")))
            {
                return DeviceType.Pad;
            }
            if (userAgent.Contains("Mobile") || userAgent.Contains("iPhone") || userAgent.Contains("Android"))
            {
                return DeviceType.Mobile;
            }
            return DeviceType.PC;
        }
    }
}
