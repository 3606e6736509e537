/*
 * Wraps one lazily created, process-wide Redis connection and stores objects as JSON strings under
 * plain keys. The host sets ConnectionString first. IsEnable only checks that it is not blank, and
 * the first member that reads Connection performs the connect.
 */
using System;
using Newtonsoft.Json;
using StackExchange.Redis;

namespace DradeZo.Foundation.Redis
{
    /// <summary>
    /// Redis 缓存（StackExchange.Redis）：连接字符串由宿主设置（<see cref="ConnectionString"/>），为空时不启用
    /// </summary>
    public static class RedisHelper
    {
        private static readonly object Locker = new object();
        private static ConnectionMultiplexer connection;

        /// <summary>
        /// Redis 连接字符串
        /// </summary>
        public static string ConnectionString { get; set; }

        public static bool IsEnable()
        {
            return !string.IsNullOrWhiteSpace(ConnectionString);
        }

        /// <summary>
        /// 是否连不上 Redis
        /// </summary>
        public static bool RedisIsDown()
        {
            try
            {
                // Reading Connection may connect here for the first time, so a failed connect is
                // reported as down instead of being thrown.
                return !Connection.IsConnected;
            }
            catch (RedisConnectionException)
            {
                return true;
            }
        }

        public static T GetObject<T>(string key)
        {
            var value = Connection.GetDatabase().StringGet(key);
            // A missing key or an empty value gives default(T), e.g. null for a class or 0 for
            // int.
            return value.IsNullOrEmpty ? default : JsonConvert.DeserializeObject<T>(value.ToString());
        }

        public static void SetObject<T>(string key, T value)
        {
            Connection.GetDatabase().StringSet(key, JsonConvert.SerializeObject(value));
        }

        public static void Delete(string key)
        {
            Connection.GetDatabase().KeyDelete(key);
        }

        private static ConnectionMultiplexer Connection
        {
            get
            {
                lock (Locker)
                {
                    // The lock lets only one thread connect; if Connect throws, connection stays
                    // null and the next access tries again.
                    return connection ??= ConnectionMultiplexer.Connect(ConnectionString);
                }
            }
        }
    }
}
