/*
 * Serializable display row for a card a member bought. Every value after CardID is prepared text
 * rather than raw data: product name, type, number, decoded password, formatted amount, unit and
 * date. The row can therefore be shown without further conversion.
 */
using System;

namespace DradeZo.SiteFactory.Model.Accessories
{
    /// <summary>
    /// 会员在订单中购买的、尚未使用的充值卡（会员中心的卡列表的一行）
    /// </summary>
    [Serializable]
    public class CardListInfo
    {
        #region 属性

        private int m_CardID;
        /// <summary>
        /// 卡ID
        /// </summary>
        public int CardID
        {
            get { return m_CardID; }
            set { m_CardID = value; }
        }

        private string m_ProductName;
        /// <summary>
        /// 卡所属的商品名称
        /// </summary>
        public string ProductName
        {
            get { return m_ProductName; }
            set { m_ProductName = value; }
        }

        private string m_CardType;
        /// <summary>
        /// 卡的类型（文字）
        /// </summary>
        public string CardType
        {
            get { return m_CardType; }
            set { m_CardType = value; }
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

        private string m_CardPassword;
        /// <summary>
        /// 卡的密码（解码后）
        /// </summary>
        public string CardPassword
        {
            get { return m_CardPassword; }
            set { m_CardPassword = value; }
        }

        /// <summary>
        /// A string here, unlike the decimal in CardInfo, because it holds already formatted text;
        /// it cannot be used for arithmetic without parsing.
        /// </summary>
        private string m_Money;
        /// <summary>
        /// 卡的面值（已格式化）
        /// </summary>
        public string Money
        {
            get { return m_Money; }
            set { m_Money = value; }
        }

        private string m_Unit;
        /// <summary>
        /// 卡的点数、天数、金额或会员组（文字）
        /// </summary>
        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        /// <summary>
        /// Formatted as yyyy-MM-dd, so month and day are zero-padded (the fifth day of the third
        /// month gives -03-05 after the year) and the strings sort in date order.
        /// </summary>
        private string m_EndDate;
        /// <summary>
        /// 卡的截止日期（yyyy-MM-dd）
        /// </summary>
        public string EndDate
        {
            get { return m_EndDate; }
            set { m_EndDate = value; }
        }

        #endregion
    }
}
