// Stand-in for the SMS platform that the site sends short messages through: the repository names no platform
// (SmsConfig holds only an account name and key), so each message is written to the site log (App_Data/Log.txt)
// as the platform would have received it.
using System;
using DradeZo.Framework.Components.Logging;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 短信
    /// </summary>
    public static class SmsMessage
    {
        /// <summary>
        /// 发送短信：sender 发送者，content 内容，sendType 发送方式，sendTime 发送时间，receiver 接收的手机号码
        /// </summary>
        public static void SendMessage(string sender, string content, string sendType, string sendTime, string receiver)
        {
            LogInfo logInfo = new LogInfo();
            logInfo.Category = LogCategory.Other;
            logInfo.Priority = LogPriority.Low;
            logInfo.Timestamp = DateTime.Now;
            logInfo.Title = "短信：" + sender + " -> " + receiver;
            logInfo.Message = content;
            logInfo.Source = "SmsMessage " + sendType + " " + sendTime;
            LogFactory.CreateLog().Add(logInfo);
        }
    }
}
