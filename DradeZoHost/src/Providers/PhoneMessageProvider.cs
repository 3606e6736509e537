using System;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Provider;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// Stand-in for the SMS gateway (an outside service, not available here): text messages are off, and a message
    /// handed in anyway is written to the file log instead of being sent.
    /// </summary>
    public class PhoneMessageProvider : IPhoneMessageHandleProvider, IPhoneMessageEnabledProvider
    {
        public bool IsEnabled() => false;

        public void Add(string phoneNumber, string content, string moduleName, int siteId, string templateCode = null, DateTime? sendTime = null)
        {
            Logger.AddFileLog("短信未发送（没有短信网关）：" + phoneNumber + " " + moduleName + " " + content);
        }
    }
}
