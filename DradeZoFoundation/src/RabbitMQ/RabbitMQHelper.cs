/*
 * Sends a named message to the handler of that name, choosing the transport from options read once
 * in the constructor. Without a broker host it writes to the in-process channel. Otherwise each
 * call opens its own connection and channel, declares the shared queue, publishes the envelope as
 * JSON and disposes both.
 */
using System.Text;
using DradeZo.Foundation.Abstractions;
using global::RabbitMQ.Client;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;

namespace DradeZo.Foundation.RabbitMQ
{
    /// <summary>
    /// 发送消息给名为 name 的消息处理程序：设置了 RabbitMQ:HostName 时经 RabbitMQ 服务器的队列，否则放入进程内队列
    /// </summary>
    public class RabbitMQHelper : IInjectedService
    {
        private readonly RabbitMQOptions options;

        public RabbitMQHelper(IConfiguration configuration)
        {
            options = RabbitMQOptions.From(configuration);
        }

        public void Send(string name, string message)
        {
            var envelope = new MessageEnvelope { Name = name, Message = message };
            if (!options.Enabled)
            {
                // TryWrite on an unbounded channel succeeds unless the writer has been completed;
                // its result is ignored.
                InProcessMessageQueue.Channel.Writer.TryWrite(envelope);
                return;
            }
            var factory = new ConnectionFactory
            {
                HostName = options.HostName,
                Port = options.Port,
                UserName = options.UserName,
                Password = options.Password,
                VirtualHost = options.VirtualHost
            };
            using var connection = factory.CreateConnectionAsync().GetAwaiter().GetResult();
            using var channel = connection.CreateChannelAsync().GetAwaiter().GetResult();
            // Declaring here, with the consumer's arguments, means the queue exists even if the
            // consumer has not started yet.
            channel.QueueDeclareAsync(RabbitMQOptions.QueueName, true, false, false, null).GetAwaiter().GetResult();
            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(envelope));
            // The default exchange with the queue name as routing key delivers straight to that
            // queue; the call blocks until the publish completes.
            channel.BasicPublishAsync(string.Empty, RabbitMQOptions.QueueName, body).AsTask().GetAwaiter().GetResult();
        }
    }
}
