using System;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 推广设置
    /// </summary>
    [Serializable]
    public class PromotionConfig
    {
        /// <summary>
        /// 是否按月结算，"true" 或 "false"
        /// </summary>
        public string IsPayMonthly { get; set; }

        /// <summary>
        /// 最低提款金额
        /// </summary>
        public decimal MinimumAmount { get; set; }

        /// <summary>
        /// 提款金额的单位
        /// </summary>
        public decimal UnitAmount { get; set; }

        /// <summary>
        /// 是否按单位提款
        /// </summary>
        public bool IsEnabledUnitAmount { get; set; }

        /// <summary>
        /// 推广注册的佣金
        /// </summary>
        public decimal RegisterCommission { get; set; }

        /// <summary>
        /// 推广注册是否要管理员审核，"true" 或 "false"
        /// </summary>
        public string IsAdminApproval { get; set; }

        /// <summary>
        /// 是否限制同一 IP，"true" 或 "false"
        /// </summary>
        public string IsExistIP { get; set; }

        /// <summary>
        /// 同一 IP 的间隔时间
        /// </summary>
        public double IPIntervalTime { get; set; }

        /// <summary>
        /// 间隔时间的单位
        /// </summary>
        public string DateUnits { get; set; }
    }
}
