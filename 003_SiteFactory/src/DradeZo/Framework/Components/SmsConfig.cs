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
    }
}
