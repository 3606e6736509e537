/*
 * Runs as a hosted background service that takes message envelopes and hands each one to the
 * handler registered under the envelope's name. Options are read once from configuration in the
 * constructor. With no broker host it drains the in-process channel until shutdown. Otherwise it
 * connects to RabbitMQ, declares the shared durable queue and consumes from it. Both paths end in
 * Dispatch, which logs and drops messages whose name has no handler and logs handler exceptions
 * instead of letting them escape.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DradeZo.Foundation.Logging;
using global::RabbitMQ.Client;
using global::RabbitMQ.Client.Events;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace DradeZo.Foundation.RabbitMQ
{
    /// <summary>
    /// 宿主中的消息消费者：从 RabbitMQ 服务器的队列（设置了 RabbitMQ:HostName 时）或进程内队列取出消息，交给登记的消息处理程序
    /// </summary>
    public class MessageConsumerService : BackgroundService
    {
        private readonly RabbitMQOptions options;
        private readonly ILogger<MessageConsumerService> logger;

        public MessageConsumerService(IConfiguration configuration, ILogger<MessageConsumerService> logger)
        {
            options = RabbitMQOptions.From(configuration);
            this.logger = logger;
        }

        /// <summary>
        /// Handler exceptions are caught here so one failing message does not end the read loop or
        /// the broker consumer.
        /// </summary>
        private void Dispatch(MessageEnvelope envelope)
        {
            try
            {
                if (!MessageProcessProviders.Process(envelope.Name, envelope.Message))
                {
                    logger.LogWarning("没有名为 {Name} 的消息处理程序，消息被丢弃。", envelope.Name);
                }
            }
            catch (Exception ex)
            {
                logger.AddFileLog(ex, "处理消息失败：" + envelope.Name + " " + envelope.Message);
            }
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            if (!options.Enabled)
            {
                // In-process mode handles envelopes one at a time, in arrival order, until
                // stoppingToken is cancelled.
                await foreach (var envelope in InProcessMessageQueue.Channel.Reader.ReadAllAsync(stoppingToken))
                {
                    Dispatch(envelope);
                }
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
            await using var connection = await factory.CreateConnectionAsync(stoppingToken);
            await using var channel = await connection.CreateChannelAsync(cancellationToken: stoppingToken);
            // Declared with the same arguments as in RabbitMQHelper (durable, not exclusive, not
            // auto-deleted), so either side can create the queue first.
            await channel.QueueDeclareAsync(RabbitMQOptions.QueueName, true, false, false, null, cancellationToken: stoppingToken);
            var consumer = new AsyncEventingBasicConsumer(channel);
            consumer.ReceivedAsync += (sender, args) =>
            {
                var envelope = JsonConvert.DeserializeObject<MessageEnvelope>(Encoding.UTF8.GetString(args.Body.Span));
                // Bodies that deserialize to null are skipped without logging.
                if (envelope != null)
                {
                    Dispatch(envelope);
                }
                return Task.CompletedTask;
            };
            // autoAck is true, so the broker drops each message once it is delivered, before
            // Dispatch runs; a message whose handler fails is not redelivered.
            await channel.BasicConsumeAsync(RabbitMQOptions.QueueName, true, consumer, stoppingToken);
            try
            {
                // Keeps the method alive, and with it the connection and channel disposed by await
                // using, until shutdown; the cancellation exception is swallowed so the stop ends
                // quietly.
                await Task.Delay(Timeout.Infinite, stoppingToken);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
