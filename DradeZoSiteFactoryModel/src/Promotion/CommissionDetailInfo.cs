using System;

namespace DradeZo.SiteFactory.Model.Promotion
{
    /// <summary>
    /// 订单佣金（PE_PM_CommissionDetail）：推广会员从一个订单的一种商品得到的佣金
    /// </summary>
    [Serializable]
    public class CommissionDetailInfo
    {
        /// <summary>
        /// 初始化 CommissionDetailInfo 类的新实例。
        /// </summary>
        public CommissionDetailInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public CommissionDetailInfo(bool isNull)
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
        public int OrderID { get; set; }

        /// <summary>
        /// 商品ID
        /// </summary>
        public int ProductID { get; set; }

        /// <summary>
        /// 商品属性
        /// </summary>
        public string Property { get; set; }

        /// <summary>
        /// 推广会员
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 每件商品的佣金
        /// </summary>
        public decimal Commission { get; set; }

        /// <summary>
        /// 商品数量
        /// </summary>
        public int Amount { get; set; }

        /// <summary>
        /// 佣金类型：0 百分比，1 固定佣金
        /// </summary>
        public int CommissionType { get; set; }

        /// <summary>
        /// 佣金比率或固定佣金
        /// </summary>
        public decimal Rate { get; set; }

        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 所结算的提款申请ID，0 为未结算
        /// </summary>
        public int GatheringID { get; set; }
    }
}
