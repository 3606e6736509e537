/*
 * Holds one process-wide unbounded channel that RabbitMQHelper writes envelopes to and
 * MessageConsumerService reads from when no broker host is set.
 */
using System.Threading.Channels;

namespace DradeZo.Foundation.RabbitMQ
{
    /// <summary>
    /// 没有消息队列服务器时的进程内队列，由 <see cref="MessageConsumerService"/> 取出处理
    /// </summary>
    public static class InProcessMessageQueue
    {
        public static Channel<MessageEnvelope> Channel { get; } = System.Threading.Channels.Channel.CreateUnbounded<MessageEnvelope>();
    }
}
