using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 短信设置
    /// </summary>
    [Serializable]
    public class SmsConfig
    {
        /// <summary>
        /// 管理员手机号码
        /// </summary>
        public string AdminPhoneNumber { get; set; }

        /// <summary>
        /// 到货通知短信
        /// </summary>
        public string OutOfStockMessage { get; set; }

        /// <summary>
        /// 收入记录短信
        /// </summary>
        public string IncomeLogMessage { get; set; }

        /// <summary>
        /// 短信平台的发送地址
        /// </summary>
        public string SendUrl { get; set; }

        /// <summary>
        /// 短信平台用户名
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 短信平台密钥
        /// </summary>
        public string MD5Key { get; set; }

        /// <summary>
        /// 下订单时是否发短信给管理员
        /// </summary>
        public bool IsAutoSendMessage { get; set; }

        /// <summary>
        /// 订单短信
        /// </summary>
        public string OrderMessage { get; set; }

        /// <summary>
        /// 汇款短信
        /// </summary>
        public string RemitMessage { get; set; }

        /// <summary>
        /// 支出记录短信
        /// </summary>
        public string PayoutLogMessage { get; set; }

        /// <summary>
        /// 兑换点券短信
        /// </summary>
        public string ExchangePointMessage { get; set; }

        /// <summary>
        /// 奖励点券短信
        /// </summary>
        public string EncouragePointMessage { get; set; }

        /// <summary>
        /// 扣除点券短信
        /// </summary>
        public string PayoutPointMessage { get; set; }

        /// <summary>
        /// 兑换有效期短信
        /// </summary>
        public string ExchangePeriodMessage { get; set; }

        /// <summary>
        /// 奖励有效期短信
        /// </summary>
        public string EncouragePeriodMessage { get; set; }

        /// <summary>
        /// 扣除有效期短信
        /// </summary>
        public string PayoutPeriodMessage { get; set; }
    }
}
