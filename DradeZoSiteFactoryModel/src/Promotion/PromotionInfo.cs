using System;

namespace DradeZo.SiteFactory.Model.Promotion
{
    /// <summary>
    /// 推广商品（PE_PM_Promotion）
    /// </summary>
    [Serializable]
    public class PromotionInfo
    {
        /// <summary>
        /// 初始化 PromotionInfo 类的新实例。
        /// </summary>
        public PromotionInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public PromotionInfo(bool isNull)
        {
            IsNull = isNull;
        }

        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull { get; private set; }

        /// <summary>
        /// 推广ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        public int ProductId { get; set; }

        /// <summary>
        /// 佣金类型：0 百分比，1 固定佣金
        /// </summary>
        public int CommissionType { get; set; }

        /// <summary>
        /// 佣金比率（%）或固定佣金（元）
        /// </summary>
        public decimal Rate { get; set; }
    }
}
