/*
 * Handles client IPv4 addresses and address ranges. It reads the caller's address from the current
 * request and converts range text to and from a stored form of numeric start-end pairs joined by
 * pipes. It tests an address against that stored form and serialises IP limit objects as JSON. The
 * encode, decode and test methods share one number scheme, built by TryToNumber and reversed by
 * ToAddress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 客户端IP与IP段
    /// </summary>
    public static class IPHelper
    {
        /// <summary>
        /// 客户端IP：X-Forwarded-For 的第一个地址，否则连接的远端地址；不在请求中时为 127.0.0.1
        /// </summary>
        public static string GetClientIP()
        {
            var context = HttpContextTemp.Current;
            if (context == null)
            {
                // Outside a request there is no context, so the loopback address is returned.
                return "127.0.0.1";
            }
            var forwarded = context.Request.Headers["X-Forwarded-For"].ToString();
            if (!string.IsNullOrWhiteSpace(forwarded))
            {
                // Only the first comma-separated entry of the header is used, taken as sent.
                return forwarded.Split(',')[0].Trim();
            }
            var address = context.Connection.RemoteIpAddress;
            if (address == null)
            {
                return "127.0.0.1";
            }
            // IPv4-mapped IPv6 addresses are turned back into dotted IPv4, so TryToNumber can
            // parse them.
            return (address.IsIPv4MappedToIPv6 ? address.MapToIPv4() : address).ToString();
        }

        /// <summary>
        /// IP段文字（每行一段，"起始IP-结束IP" 或单个IP）转为存储形式（"起始数值-结束数值"，以 | 分隔）
        /// </summary>
        public static string GetEncodeIPRang(string ipRanges)
        {
            if (string.IsNullOrWhiteSpace(ipRanges))
            {
                return string.Empty;
            }
            var encoded = new List<string>();
            // Line breaks, pipes and commas all separate entries, and empty ones are dropped.
            foreach (var line in ipRanges.Split(new[] { '\r', '\n', '|', ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var parts = line.Split('-');
                if (TryToNumber(parts[0].Trim(), out var start) && TryToNumber((parts.Length > 1 ? parts[1] : parts[0]).Trim(), out var end))
                {
                    encoded.Add(start + "-" + end);
                }
            }
            return string.Join("|", encoded);
        }

        /// <summary>
        /// 存储形式转回IP段文字（每行一段）
        /// </summary>
        public static string GetDecodeIPRange(string encoded)
        {
            if (string.IsNullOrWhiteSpace(encoded))
            {
                return string.Empty;
            }
            return string.Join("\r\n", encoded.Split('|', StringSplitOptions.RemoveEmptyEntries).Select(range =>
            {
                var parts = range.Split('-');
                // long.Parse throws on a non-numeric part, so input must be in the stored form.
                var start = ToAddress(long.Parse(parts[0]));
                var end = ToAddress(long.Parse(parts.Length > 1 ? parts[1] : parts[0]));
                return start == end ? start : start + "-" + end;
            }));
        }

        /// <summary>
        /// IP是否在存储形式的某个IP段中
        /// </summary>
        public static bool IsInRange(string ip, string encoded)
        {
            if (!TryToNumber(ip, out var value) || string.IsNullOrWhiteSpace(encoded))
            {
                return false;
            }
            // A range matches when start <= value <= end. Ranges that fail to parse count as
            // non-matching.
            return encoded.Split('|', StringSplitOptions.RemoveEmptyEntries).Any(range =>
            {
                var parts = range.Split('-');
                return long.TryParse(parts[0], out var start) && long.TryParse(parts.Length > 1 ? parts[1] : parts[0], out var end) && value >= start && value <= end;
            });
        }

        private static bool TryToNumber(string ip, out long value)
        {
            value = 0;
            if (!IPAddress.TryParse(ip, out var address) || address.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
            {
                return false;
            }
            foreach (var b in address.GetAddressBytes())
            {
                value = value * 256 + b;
            }
            return true;
        }

        private static string ToAddress(long value)
        {
            return string.Join(".", new[] { (value >> 24) & 255, (value >> 16) & 255, (value >> 8) & 255, value & 255 });
        }

        /// <summary>
        /// 读出保存的 IP 访问限定（JSON）；为空时为 T 的默认值（不限定）
        /// </summary>
        public static T DeserializeIPLimit<T>(string ipLimit) where T : new()
        {
            // Empty text, or JSON that deserialises to null, gives a new T.
            return string.IsNullOrWhiteSpace(ipLimit) ? new T() : Newtonsoft.Json.JsonConvert.DeserializeObject<T>(ipLimit) ?? new T();
        }

        /// <summary>
        /// 保存 IP 访问限定为 JSON
        /// </summary>
        public static string SerializeIPLimit<T>(T ipLimit)
        {
            return ipLimit == null ? null : Newtonsoft.Json.JsonConvert.SerializeObject(ipLimit);
        }
    }
}
