using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// IP 访问限制设置
    /// </summary>
    [Serializable]
    public class IPLockConfig
    {
        /// <summary>
        /// IP 访问限制方式
        /// </summary>
        public string LockIPType { get; set; }

        /// <summary>
        /// IP 白名单
        /// </summary>
        public string LockIPWhite { get; set; }

        /// <summary>
        /// IP 黑名单
        /// </summary>
        public string LockIPBlack { get; set; }
    }
}
