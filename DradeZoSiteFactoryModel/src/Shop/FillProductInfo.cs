/*
 * Describes one product or sub-product whose stock cannot cover what was ordered, with its
 * identifying and display data and the counts needed to report how much must be restocked. It is a
 * plain serializable holder with no IsNull constructor, so an absent record cannot be flagged on
 * the object itself. All its strings default to null.
 */
using System;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 需补货的商品：库存不足以满足订购的商品（子商品）及其缺少的数量
    /// </summary>
    [Serializable]
    public class FillProductInfo
    {
        /// <summary>
        /// 初始化 FillProductInfo 类的新实例。
        /// </summary>
        public FillProductInfo()
        {
        }

        #region 属性

        private int m_ProductId;
        /// <summary>
        /// 商品ID
        /// </summary>
        public int ProductId
        {
            get { return m_ProductId; }
            set { m_ProductId = value; }
        }

        private string m_ProductName;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get { return m_ProductName; }
            set { m_ProductName = value; }
        }

        private string m_PorudctNum;
        /// <summary>
        /// 商品编号
        /// </summary>
        public string PorudctNum
        {
            get { return m_PorudctNum; }
            set { m_PorudctNum = value; }
        }

        private string m_BarCode;
        /// <summary>
        /// 条形码
        /// </summary>
        public string BarCode
        {
            get { return m_BarCode; }
            set { m_BarCode = value; }
        }

        private string m_Unit;
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return m_Unit; }
            set { m_Unit = value; }
        }

        /// <summary>
        /// Free text; it may stay null for an item that has no attribute combination, since nothing
        /// here assigns a default.
        /// </summary>
        private string m_Property;
        /// <summary>
        /// 子商品的属性组合
        /// </summary>
        public string Property
        {
            get { return m_Property; }
            set { m_Property = value; }
        }

        /// <summary>
        /// Plain int with no lower bound, so a negative stock level is held exactly as given.
        /// </summary>
        private int m_Stocks;
        /// <summary>
        /// 库存数量
        /// </summary>
        public int Stocks
        {
            get { return m_Stocks; }
            set { m_Stocks = value; }
        }

        private int m_BuyNum;
        /// <summary>
        /// 已订购数量
        /// </summary>
        public int BuyNum
        {
            get { return m_BuyNum; }
            set { m_BuyNum = value; }
        }

        /// <summary>
        /// Not derived from BuyNum and Stocks; whoever fills the object sets all three. With the
        /// shortfall meaning given in the class summary, BuyNum 10 and Stocks 4 go with FillNum 6.
        /// </summary>
        private int m_FillNum;
        /// <summary>
        /// 需补充的数量
        /// </summary>
        public int FillNum
        {
            get { return m_FillNum; }
            set { m_FillNum = value; }
        }

        /// <summary>
        /// Stored as a string path or name only; nothing here checks that it points at an existing
        /// image.
        /// </summary>
        private string m_ProductThumb;
        /// <summary>
        /// 商品缩略图
        /// </summary>
        public string ProductThumb
        {
            get { return m_ProductThumb; }
            set { m_ProductThumb = value; }
        }

        #endregion
    }
}
