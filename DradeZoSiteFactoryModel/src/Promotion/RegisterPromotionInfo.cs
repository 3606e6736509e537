using System;

namespace DradeZo.SiteFactory.Model.Promotion
{
    /// <summary>
    /// 推广注册（PE_PM_RegisterPromotion）：推广会员带来的注册会员
    /// </summary>
    [Serializable]
    public class RegisterPromotionInfo
    {
        /// <summary>
        /// 初始化 RegisterPromotionInfo 类的新实例。
        /// </summary>
        public RegisterPromotionInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public RegisterPromotionInfo(bool isNull)
        {
            IsNull = isNull;
        }

        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull { get; private set; }

        /// <summary>
        /// 记录ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 推广会员
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 注册的会员
        /// </summary>
        public string RegisterUserName { get; set; }

        /// <summary>
        /// 注册时的IP
        /// </summary>
        public string RegisterIP { get; set; }

        /// <summary>
        /// 注册时间
        /// </summary>
        public DateTime RegisterTime { get; set; }

        /// <summary>
        /// 注册佣金
        /// </summary>
        public decimal Commission { get; set; }

        /// <summary>
        /// 状态：0 未审核，1 已审核
        /// </summary>
        public int State { get; set; }

        /// <summary>
        /// 所结算的提款申请ID，0 为未结算
        /// </summary>
        public int GatheringId { get; set; }
    }
}
