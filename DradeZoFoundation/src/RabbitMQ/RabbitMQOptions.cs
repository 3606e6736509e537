/*
 * Binds the "RabbitMQ" configuration section to broker settings and decides whether the broker is
 * used at all.
 */
using Microsoft.Extensions.Configuration;

namespace DradeZo.Foundation.RabbitMQ
{
    /// <summary>
    /// 消息队列的设置（配置节 "RabbitMQ"）；没有 HostName 时消息在进程内传递
    /// </summary>
    public class RabbitMQOptions
    {
        /// <summary>
        /// 所有消息共用的队列
        /// </summary>
        public const string QueueName = "DradeZo.MessageProcess";

        public string HostName { get; set; }

        /// <summary>
        /// Bind only sets keys present in the section, so these defaults apply to any key left out.
        /// </summary>
        public int Port { get; set; } = 5672;

        public string UserName { get; set; } = "guest";

        public string Password { get; set; } = "guest";

        public string VirtualHost { get; set; } = "/";

        /// <summary>
        /// An empty or missing host makes both sender and consumer fall back to the in-process
        /// channel.
        /// </summary>
        public bool Enabled => !string.IsNullOrEmpty(HostName);

        public static RabbitMQOptions From(IConfiguration configuration)
        {
            var options = new RabbitMQOptions();
            // A null configuration yields all defaults, so Enabled is false.
            configuration?.GetSection("RabbitMQ").Bind(options);
            return options;
        }
    }
}
