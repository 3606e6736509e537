using System;

namespace DradeZo.SiteFactory.Model.Analytics
{
    /// <summary>
    /// 在线访问者（PE_StatOnline），以 IP 区分
    /// </summary>
    [Serializable]
    public class StatOnlineInfo
    {
        /// <summary>
        /// 访问者的 IP
        /// </summary>
        public string UserIP { get; set; }

        /// <summary>
        /// 浏览器的标识（User-Agent）
        /// </summary>
        public string UserAgent { get; set; }

        /// <summary>
        /// 正在访问的页面（统计页的来源页）
        /// </summary>
        public string UserPage { get; set; }

        /// <summary>
        /// 上线时间（这次在线的第一次访问）
        /// </summary>
        public DateTime OnTime { get; set; }

        /// <summary>
        /// 最后一次访问的时间
        /// </summary>
        public DateTime LastTime { get; set; }
    }
}
