using System;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 手机短信发送队列
    /// </summary>
    public interface IPhoneMessageHandleProvider
    {
        /// <summary>
        /// 加入待发短信；sendTime 为空时立即发送
        /// </summary>
        void Add(string phoneNumber, string content, string moduleName, int siteId, string templateCode = null, DateTime? sendTime = null);
    }
}
