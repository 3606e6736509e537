/*
 * Bundles the prices of a product or sub-product: retail, member and agent prices and three
 * wholesale quantity/price tiers. It is a plain serializable holder with no IsNull marker and no
 * pricing logic; TruePrice is a read-only alias of the retail price.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 商品或子商品的价格：零售价、会员价与代理商价（-1 为按会员组或代理商组定价，0 为按组的折扣率），三级批发的数量与价格
    /// </summary>
    [Serializable]
    public class PriceInfo
    {
        /// <summary>
        /// 初始化 PriceInfo 类的新实例。
        /// </summary>
        public PriceInfo()
        {
        }

        #region 属性

        private decimal m_Price;
        /// <summary>
        /// 零售价格
        /// </summary>
        public decimal Price
        {
            get { return m_Price; }
            set { m_Price = value; }
        }

        /// <summary>
        /// 实价：不按会员、批发调整时的售价，即零售价格
        /// </summary>
        public decimal TruePrice
        {
            // Reads m_Price directly, so it always equals Price: setting Price to 88 makes
            // TruePrice 88 as well, and it has no field or setter of its own.
            get { return m_Price; }
        }

        /// <summary>
        /// These sentinel values share the decimal range with real prices, so a caller must test
        /// for -1 and 0 before treating the value as an amount; the same holds for PriceAgent.
        /// </summary>
        private decimal m_PriceMember;
        /// <summary>
        /// 会员价格（-1 为按会员组定价，0 为按会员组的折扣率）
        /// </summary>
        public decimal PriceMember
        {
            get { return m_PriceMember; }
            set { m_PriceMember = value; }
        }

        private decimal m_PriceAgent;
        /// <summary>
        /// 代理商价格（-1 为按代理商组定价，0 为按代理商组的折扣率）
        /// </summary>
        public decimal PriceAgent
        {
            get { return m_PriceAgent; }
            set { m_PriceAgent = value; }
        }

        /// <summary>
        /// The three tiers are independent pairs: nothing here requires quantities to rise from
        /// tier one to tier three or prices to fall, and a quantity of zero is stored as is.
        /// </summary>
        private int m_NumberWholesale1;
        /// <summary>
        /// 批发数量一
        /// </summary>
        public int NumberWholesale1
        {
            get { return m_NumberWholesale1; }
            set { m_NumberWholesale1 = value; }
        }

        private int m_NumberWholesale2;
        /// <summary>
        /// 批发数量二
        /// </summary>
        public int NumberWholesale2
        {
            get { return m_NumberWholesale2; }
            set { m_NumberWholesale2 = value; }
        }

        private int m_NumberWholesale3;
        /// <summary>
        /// 批发数量三
        /// </summary>
        public int NumberWholesale3
        {
            get { return m_NumberWholesale3; }
            set { m_NumberWholesale3 = value; }
        }

        private decimal m_PriceWholesale1;
        /// <summary>
        /// 批发价格一
        /// </summary>
        public decimal PriceWholesale1
        {
            get { return m_PriceWholesale1; }
            set { m_PriceWholesale1 = value; }
        }

        private decimal m_PriceWholesale2;
        /// <summary>
        /// 批发价格二
        /// </summary>
        public decimal PriceWholesale2
        {
            get { return m_PriceWholesale2; }
            set { m_PriceWholesale2 = value; }
        }

        private decimal m_PriceWholesale3;
        /// <summary>
        /// 批发价格三
        /// </summary>
        public decimal PriceWholesale3
        {
            get { return m_PriceWholesale3; }
            set { m_PriceWholesale3 = value; }
        }

        #endregion
    }
}
