/*
 * Carries a handler name and its message text through either queue.
 */
namespace DradeZo.Foundation.RabbitMQ
{
    /// <summary>
    /// 队列中的一条消息：处理程序名称与内容
    /// </summary>
    public class MessageEnvelope
    {
        public string Name { get; set; }

        public string Message { get; set; }
    }
}
