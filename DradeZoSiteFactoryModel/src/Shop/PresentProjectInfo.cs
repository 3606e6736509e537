/*
 * Describes a promotion scheme that runs between two dates for orders within a money range,
 * together with the rewards it grants and a disabled switch. The rewards are a trade-in price for
 * listed promotional products, cash back, credits and points. The reward kinds and the product ids
 * are kept as raw comma-separated strings, so any splitting or lookup is done by the code that
 * reads them. Properties are plain get/set, and IsNull is fixed at construction.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 促销方案（PE_PresentProject）
    /// </summary>
    [Serializable]
    public class PresentProjectInfo
    {
        /// <summary>
        /// 初始化 PresentProjectInfo 类的新实例。
        /// </summary>
        public PresentProjectInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public PresentProjectInfo(bool isNull)
        {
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

        private int m_ProjectId;
        /// <summary>
        /// 方案ID
        /// </summary>
        public int ProjectId
        {
            get { return m_ProjectId; }
            set { m_ProjectId = value; }
        }

        private string m_ProjectName;
        /// <summary>
        /// 方案名称
        /// </summary>
        public string ProjectName
        {
            get { return m_ProjectName; }
            set { m_ProjectName = value; }
        }

        /// <summary>
        /// BeginDate and EndDate are not compared here, so an end date before the start is
        /// accepted; if unset, both are DateTime.MinValue.
        /// </summary>
        private DateTime m_BeginDate;
        /// <summary>
        /// 开始日期
        /// </summary>
        public DateTime BeginDate
        {
            get { return m_BeginDate; }
            set { m_BeginDate = value; }
        }

        private DateTime m_EndDate;
        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }

        /// <summary>
        /// MinMoney and MaxMoney are likewise not checked against each other, and whether each
        /// bound is inclusive is decided by the code that compares order totals with them.
        /// </summary>
        private decimal m_MinMoney;
        /// <summary>
        /// 订单金额下限
        /// </summary>
        public decimal MinMoney
        {
            get { return m_MinMoney; }
            set { m_MinMoney = value; }
        }

        private decimal m_MaxMoney;
        /// <summary>
        /// 订单金额上限
        /// </summary>
        public decimal MaxMoney
        {
            get { return m_MaxMoney; }
            set { m_MaxMoney = value; }
        }

        /// <summary>
        /// Stored unparsed: a value such as "1,3" stays a single string, and nothing here checks
        /// the codes or removes duplicates.
        /// </summary>
        private string m_PresentContent;
        /// <summary>
        /// 促销内容（1 换购，2 返现金券，3 赠积分，4 赠点券，以逗号分隔）
        /// </summary>
        public string PresentContent
        {
            get { return m_PresentContent; }
            set { m_PresentContent = value; }
        }

        private decimal m_Price;
        /// <summary>
        /// 换购价
        /// </summary>
        public decimal Price
        {
            get { return m_Price; }
            set { m_Price = value; }
        }

        /// <summary>
        /// A string rather than an int so that it can hold a list such as "12,15"; nothing here
        /// splits it or checks that each id exists, and it is null until set.
        /// </summary>
        private string m_PresentId;
        /// <summary>
        /// 换购或赠送的促销商品ID，以逗号分隔
        /// </summary>
        public string PresentId
        {
            get { return m_PresentId; }
            set { m_PresentId = value; }
        }

        /// <summary>
        /// Cash is decimal while PresentExp and PresentPoint are ints; none of them is checked
        /// against PresentContent, so an amount can be set for a reward kind the scheme does not
        /// list.
        /// </summary>
        private decimal m_Cash;
        /// <summary>
        /// 返还的现金
        /// </summary>
        public decimal Cash
        {
            get { return m_Cash; }
            set { m_Cash = value; }
        }

        private int m_PresentExp;
        /// <summary>
        /// 赠送的积分
        /// </summary>
        public int PresentExp
        {
            get { return m_PresentExp; }
            set { m_PresentExp = value; }
        }

        private int m_PresentPoint;
        /// <summary>
        /// 赠送的点券
        /// </summary>
        public int PresentPoint
        {
            get { return m_PresentPoint; }
            set { m_PresentPoint = value; }
        }

        private bool m_Disabled;
        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool Disabled
        {
            get { return m_Disabled; }
            set { m_Disabled = value; }
        }

        #endregion
    }
}
