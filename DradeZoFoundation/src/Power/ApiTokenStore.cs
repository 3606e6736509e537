using System;
using System.Security.Cryptography;
using DradeZo.Foundation.Web;

namespace DradeZo.Foundation.Power
{
    /// <summary>
    /// 本站群发出的接口访问令牌：令牌对应接口Id，有效期内可用（存于 <see cref="PowerCache"/>）
    /// </summary>
    public static class ApiTokenStore
    {
        /// <summary>
        /// 令牌有效期（分钟）
        /// </summary>
        public const int ExpiresMinutes = 120;

        private const string KeyPrefix = "Power::ApiToken::";

        /// <summary>
        /// 为接口发一个新令牌
        /// </summary>
        public static string Issue(int dataExchangeInterfaceId)
        {
            var token = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            PowerCache.Set(KeyPrefix + token, dataExchangeInterfaceId, ExpiresMinutes);
            return token;
        }

        /// <summary>
        /// 令牌所属的接口Id；令牌无效或过期时为 null
        /// </summary>
        public static int? Validate(string token)
        {
            return string.IsNullOrEmpty(token) ? null : PowerCache.Get(KeyPrefix + token) as int?;
        }
    }
}
