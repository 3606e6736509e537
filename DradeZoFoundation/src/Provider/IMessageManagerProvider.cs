namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 站内消息
    /// </summary>
    public interface IMessageManagerProvider
    {
        /// <summary>
        /// 以系统的名义给管理员（或会员）发送站内消息；siteId 为 0 时为当前站点
        /// </summary>
        void SystemSendMessage(string receiver, string title, string content, int messageType = 0, int siteId = 0);

        /// <summary>
        /// 以系统的名义给多个接收者发送站内消息
        /// </summary>
        void SystemSendMessage(string[] receivers, string title, string content, int messageType = 0, int siteId = 0);
    }
}
