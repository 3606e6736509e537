/*
 * Records one change of ownership of an order: which order, when, from which member to which, who
 * paid the fee and how much, and who handled it. It is a serializable data holder. Its string
 * members start as empty strings, so an unset name reads as "" rather than null. Three member
 * names are kept apart: the original owner, the fee payer and the target. Nothing requires these
 * to be different people. An instance built with true marks a log entry that was not found.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 订单过户记录（PE_TransferLog）
    /// </summary>
    [Serializable]
    public class TransferLogInfo
    {
        /// <summary>
        /// 初始化 TransferLogInfo 类的新实例。
        /// </summary>
        public TransferLogInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public TransferLogInfo(bool isNull)
        {
            // This is the only write to the flag; IsNull has no setter.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_Id;
        /// <summary>
        /// 记录ID
        /// </summary>
        public int Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        /// <summary>
        /// OrderId and OrderNum are stored separately, and nothing checks that they name the same
        /// order.
        /// </summary>
        private int m_OrderId;
        /// <summary>
        /// 订单ID
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        private string m_OrderNum = string.Empty;
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderNum
        {
            get { return m_OrderNum; }
            set { m_OrderNum = value; }
        }

        /// <summary>
        /// Separate from OwnerUserName and TargetUserName; this class does not derive it from
        /// either.
        /// </summary>
        private string m_UserName = string.Empty;
        /// <summary>
        /// 订单的会员名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private DateTime m_TransferTime;
        /// <summary>
        /// 过户时间
        /// </summary>
        public DateTime TransferTime
        {
            get { return m_TransferTime; }
            set { m_TransferTime = value; }
        }

        private string m_OwnerUserName = string.Empty;
        /// <summary>
        /// 原订单会员
        /// </summary>
        public string OwnerUserName
        {
            get { return m_OwnerUserName; }
            set { m_OwnerUserName = value; }
        }

        private string m_PayerUserName = string.Empty;
        /// <summary>
        /// 支付手续费的会员
        /// </summary>
        public string PayerUserName
        {
            get { return m_PayerUserName; }
            set { m_PayerUserName = value; }
        }

        private string m_TargetUserName = string.Empty;
        /// <summary>
        /// 过户到的会员
        /// </summary>
        public string TargetUserName
        {
            get { return m_TargetUserName; }
            set { m_TargetUserName = value; }
        }

        /// <summary>
        /// A decimal defaulting to 0m, so an entry with no fee set reports zero poundage.
        /// </summary>
        private decimal m_Poundage;
        /// <summary>
        /// 手续费
        /// </summary>
        public decimal Poundage
        {
            get { return m_Poundage; }
            set { m_Poundage = value; }
        }

        /// <summary>
        /// Like the other strings here it starts as "", so an entry with no handler set is empty
        /// rather than null.
        /// </summary>
        private string m_Inputer = string.Empty;
        /// <summary>
        /// 经办人
        /// </summary>
        public string Inputer
        {
            get { return m_Inputer; }
            set { m_Inputer = value; }
        }

        private string m_Remark = string.Empty;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }

        #endregion
    }
}
