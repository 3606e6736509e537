namespace DradeZo.Foundation.RabbitMQ
{
    /// <summary>
    /// 消息处理程序：处理发给它（按名称）的消息
    /// </summary>
    public interface IMessageProcessProvider
    {
        /// <summary>
        /// 消息处理程序名称
        /// </summary>
        string MessageProcessProviderName { get; }

        /// <summary>
        /// 处理一条消息
        /// </summary>
        void MessageProcess(string message);
    }
}
