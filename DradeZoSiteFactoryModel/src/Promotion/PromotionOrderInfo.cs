using System;

namespace DradeZo.SiteFactory.Model.Promotion
{
    /// <summary>
    /// 推广订单（PE_PM_PromotionOrder）：由推广会员带来的订单
    /// </summary>
    [Serializable]
    public class PromotionOrderInfo
    {
        /// <summary>
        /// 初始化 PromotionOrderInfo 类的新实例。
        /// </summary>
        public PromotionOrderInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public PromotionOrderInfo(bool isNull)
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
        /// 订单ID
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 推广会员
        /// </summary>
        public string UserName { get; set; }
    }
}
