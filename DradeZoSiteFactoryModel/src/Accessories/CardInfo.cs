/*
 * Data holder for a prepaid recharge card. It holds the card's product link, number and encoded
 * password, face value, and what it grants (ValidNum in units of ValidUnit). It also records the
 * expiry and who used the card and when. The isNull constructor marks a missing card, and the
 * properties only store values.
 */
using System;

namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 充值卡（PE_Card）
    /// </summary>
    public class CardInfo
    {
        /// <summary>
        /// 初始化 CardInfo 类的新实例。
        /// </summary>
        public CardInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public CardInfo(bool isNull)
        {
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Has no setter; only the CardInfo(bool) constructor can make it true.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_CardId;
        /// <summary>
        /// 充值卡ID
        /// </summary>
        public int CardId
        {
            get { return m_CardId; }
            set { m_CardId = value; }
        }

        private int m_CardType;
        /// <summary>
        /// 类别：0 本站充值卡，1 其他公司卡
        /// </summary>
        public int CardType
        {
            get { return m_CardType; }
            set { m_CardType = value; }
        }

        private int m_ProductId;
        /// <summary>
        /// 所属商品ID
        /// </summary>
        public int ProductId
        {
            get { return m_ProductId; }
            set { m_ProductId = value; }
        }

        /// <summary>
        /// ProductId alone does not locate the product; it must be read together with TableName,
        /// the table where that row lives.
        /// </summary>
        private string m_TableName;
        /// <summary>
        /// 所属商品的表
        /// </summary>
        public string TableName
        {
            get { return m_TableName; }
            set { m_TableName = value; }
        }

        private string m_CardNum;
        /// <summary>
        /// 卡号
        /// </summary>
        public string CardNum
        {
            get { return m_CardNum; }
            set { m_CardNum = value; }
        }

        /// <summary>
        /// Kept in Base64 form here, whereas CardListInfo carries the decoded password for display.
        /// </summary>
        private string m_Password;
        /// <summary>
        /// 密码（Base64）
        /// </summary>
        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        private decimal m_Money;
        /// <summary>
        /// 面值
        /// </summary>
        public decimal Money
        {
            get { return m_Money; }
            set { m_Money = value; }
        }

        private int m_ValidNum;
        /// <summary>
        /// 充值数量
        /// </summary>
        public int ValidNum
        {
            get { return m_ValidNum; }
            set { m_ValidNum = value; }
        }

        /// <summary>
        /// ValidNum is read through this unit: ValidNum 30 with unit 1 grants 30 days, and with
        /// unit 4 it grants 30 yuan. With unit 5 it is not a quantity but the ID of the member
        /// group to join.
        /// </summary>
        private int m_ValidUnit;
        /// <summary>
        /// 充值单位：0 点，1 天，2 月，3 年，4 元，5 会员组（ValidNum 为会员组ID）
        /// </summary>
        public int ValidUnit
        {
            get { return m_ValidUnit; }
            set { m_ValidUnit = value; }
        }

        private DateTime m_EndDate;
        /// <summary>
        /// 截止日期
        /// </summary>
        public DateTime EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }

        private string m_UserName;
        /// <summary>
        /// 使用者
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        /// <summary>
        /// Nullable, so an unused card can have no use time, unlike EndDate, which always holds a
        /// value (DateTime.MinValue if unset).
        /// </summary>
        private DateTime? m_UseTime;
        /// <summary>
        /// 使用时间
        /// </summary>
        public DateTime? UseTime
        {
            get { return m_UseTime; }
            set { m_UseTime = value; }
        }

        /// <summary>
        /// Links the card to the order line it was sold in, separately from UserName, which names
        /// who used it.
        /// </summary>
        private int m_OrderItemId;
        /// <summary>
        /// 售出时所属的订单项ID
        /// </summary>
        public int OrderItemId
        {
            get { return m_OrderItemId; }
            set { m_OrderItemId = value; }
        }

        #endregion
    }
}
