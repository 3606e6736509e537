using System;

namespace DradeZo.SiteFactory.Model.Promotion
{
    /// <summary>
    /// 会员提取佣金的申请（PE_PM_GatheringDetail）
    /// </summary>
    [Serializable]
    public class ApplyGatheringInfo
    {
        /// <summary>
        /// 初始化 ApplyGatheringInfo 类的新实例。
        /// </summary>
        public ApplyGatheringInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ApplyGatheringInfo(bool isNull)
        {
            IsNull = isNull;
        }

        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull { get; private set; }

        /// <summary>
        /// 申请ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 申请的会员
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 状态：-1 已拒绝，0 待审批，1 已审批待支付，2 已汇款
        /// </summary>
        public int State { get; set; }

        /// <summary>
        /// 申请时间
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 申请金额
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// 实际支付金额（审批时所选佣金之和）
        /// </summary>
        public decimal RealityAmount { get; set; }

        /// <summary>
        /// 审批时间
        /// </summary>
        public DateTime ProcessingTime { get; set; }

        /// <summary>
        /// 审批人
        /// </summary>
        public string ApprovalHuman { get; set; }

        /// <summary>
        /// 汇款时间
        /// </summary>
        public DateTime RemittancesTime { get; set; }

        /// <summary>
        /// 汇款人
        /// </summary>
        public string Sender { get; set; }

        /// <summary>
        /// 备注（拒绝理由或汇款说明）
        /// </summary>
        public string Remark { get; set; }
    }
}
