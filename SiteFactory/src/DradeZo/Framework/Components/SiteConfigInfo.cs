using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 全部站点设置，旧版本的 Site.config
    /// </summary>
    [Serializable]
    public class SiteConfigInfo
    {
        /// <summary>
        /// 站点信息
        /// </summary>
        public SiteInfo SiteInfo { get; set; }

        /// <summary>
        /// 站点选项
        /// </summary>
        public SiteOption SiteOption { get; set; }

        /// <summary>
        /// 会员设置
        /// </summary>
        public UserConfig UserConfig { get; set; }

        /// <summary>
        /// 商城设置
        /// </summary>
        public ShopConfig ShopConfig { get; set; }

        /// <summary>
        /// 邮件设置
        /// </summary>
        public MailConfig MailConfig { get; set; }

        /// <summary>
        /// 短信设置
        /// </summary>
        public SmsConfig SmsConfig { get; set; }

        /// <summary>
        /// IP 访问限制设置
        /// </summary>
        public IPLockConfig IPLockConfig { get; set; }

        /// <summary>
        /// 积分等级设置
        /// </summary>
        public ScoreRankConfig ScoreRankConfig { get; set; }

        /// <summary>
        /// 缩略图设置
        /// </summary>
        public ThumbsConfig ThumbsConfig { get; set; }

        /// <summary>
        /// 水印设置
        /// </summary>
        public WaterMarkConfig WaterMarkConfig { get; set; }
    }
}
