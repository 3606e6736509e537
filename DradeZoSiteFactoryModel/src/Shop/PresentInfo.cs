/*
 * Describes a promotional or credit-redeemable product. It holds the item's identity and category,
 * unit and weight, prices and the credits needed to redeem it, stock counts and the
 * stock-calculation method, product character and service-term data, a download link, images,
 * descriptive text and entry time. It shares several field names, and the ProductCharacter and
 * ServiceTermUnit enums, with OrderItemInfo. All properties are plain pass-throughs; only IsNull
 * is read-only, and it is set solely through the bool constructor.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 促销商品、积分商品（PE_Present）
    /// </summary>
    [Serializable]
    public class PresentInfo
    {
        /// <summary>
        /// 初始化 PresentInfo 类的新实例。
        /// </summary>
        public PresentInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public PresentInfo(bool isNull)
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

        private int m_PresentId;
        /// <summary>
        /// 商品ID
        /// </summary>
        public int PresentId
        {
            get { return m_PresentId; }
            set { m_PresentId = value; }
        }

        /// <summary>
        /// The string fields here have no initializer, so PresentName and the other text properties
        /// are null until assigned, unlike the string.Empty defaults in OrderItemInfo.
        /// </summary>
        private string m_PresentName;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string PresentName
        {
            get { return m_PresentName; }
            set { m_PresentName = value; }
        }

        /// <summary>
        /// PresentNum is a string, separate from the int PresentId, so it can hold codes with
        /// letters or leading zeros that an int would lose.
        /// </summary>
        private string m_PresentNum;
        /// <summary>
        /// 商品编号
        /// </summary>
        public string PresentNum
        {
            get { return m_PresentNum; }
            set { m_PresentNum = value; }
        }

        /// <summary>
        /// The class does not tie the other fields to this category: NeedCredits and Price can both
        /// hold values whatever PresentType is.
        /// </summary>
        private PresentType m_PresentType;
        /// <summary>
        /// 类别：促销商品或积分商品
        /// </summary>
        public PresentType PresentType
        {
            get { return m_PresentType; }
            set { m_PresentType = value; }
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

        private double m_Weight;
        /// <summary>
        /// 重量
        /// </summary>
        public double Weight
        {
            get { return m_Weight; }
            set { m_Weight = value; }
        }

        private decimal m_Price;
        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price
        {
            get { return m_Price; }
            set { m_Price = value; }
        }

        private decimal m_PriceMarket;
        /// <summary>
        /// 市场价
        /// </summary>
        public decimal PriceMarket
        {
            get { return m_PriceMarket; }
            set { m_PriceMarket = value; }
        }

        private int m_NeedCredits;
        /// <summary>
        /// 兑换所需的积分（积分商品）
        /// </summary>
        public int NeedCredits
        {
            get { return m_NeedCredits; }
            set { m_NeedCredits = value; }
        }

        /// <summary>
        /// Stocks, AlarmNum, OrderNum and BuyTimes are separate counters that nothing here keeps in
        /// step: setting OrderNum does not lower Stocks, and nothing reacts when Stocks reaches
        /// AlarmNum or falls below it.
        /// </summary>
        private int m_Stocks;
        /// <summary>
        /// 库存
        /// </summary>
        public int Stocks
        {
            get { return m_Stocks; }
            set { m_Stocks = value; }
        }

        private int m_AlarmNum;
        /// <summary>
        /// 库存报警下限
        /// </summary>
        public int AlarmNum
        {
            get { return m_AlarmNum; }
            set { m_AlarmNum = value; }
        }

        private int m_OrderNum;
        /// <summary>
        /// 已订购数量
        /// </summary>
        public int OrderNum
        {
            get { return m_OrderNum; }
            set { m_OrderNum = value; }
        }

        private int m_BuyTimes;
        /// <summary>
        /// 已售出次数
        /// </summary>
        public int BuyTimes
        {
            get { return m_BuyTimes; }
            set { m_BuyTimes = value; }
        }

        /// <summary>
        /// The class only stores the chosen method; nothing here applies it to Stocks.
        /// </summary>
        private StocksProject m_StocksProject;
        /// <summary>
        /// 库存计算方式
        /// </summary>
        public StocksProject StocksProject
        {
            get { return m_StocksProject; }
            set { m_StocksProject = value; }
        }

        private ProductCharacter m_ProductCharacter;
        /// <summary>
        /// 商品性质
        /// </summary>
        public ProductCharacter ProductCharacter
        {
            get { return m_ProductCharacter; }
            set { m_ProductCharacter = value; }
        }

        /// <summary>
        /// Like the other enum fields, it holds its type's zero value when never set, and the class
        /// does not check it against ProductCharacter or PresentType.
        /// </summary>
        private CreditProductProperty m_CreditProductProperty;
        /// <summary>
        /// 积分商品属性
        /// </summary>
        public CreditProductProperty CreditProductProperty
        {
            get { return m_CreditProductProperty; }
            set { m_CreditProductProperty = value; }
        }

        private int m_ServiceTerm;
        /// <summary>
        /// 服务期限
        /// </summary>
        public int ServiceTerm
        {
            get { return m_ServiceTerm; }
            set { m_ServiceTerm = value; }
        }

        private ServiceTermUnit m_ServiceTermUnit;
        /// <summary>
        /// 服务期限的单位
        /// </summary>
        public ServiceTermUnit ServiceTermUnit
        {
            get { return m_ServiceTermUnit; }
            set { m_ServiceTermUnit = value; }
        }

        /// <summary>
        /// Stored as raw text; the class does not check that it is a well-formed URL.
        /// </summary>
        private string m_DownloadUrl;
        /// <summary>
        /// 下载地址
        /// </summary>
        public string DownloadUrl
        {
            get { return m_DownloadUrl; }
            set { m_DownloadUrl = value; }
        }

        private string m_Remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }

        private string m_PresentPic;
        /// <summary>
        /// 商品图片
        /// </summary>
        public string PresentPic
        {
            get { return m_PresentPic; }
            set { m_PresentPic = value; }
        }

        private string m_PresentThumb;
        /// <summary>
        /// 商品缩略图
        /// </summary>
        public string PresentThumb
        {
            get { return m_PresentThumb; }
            set { m_PresentThumb = value; }
        }

        private string m_PresentIntro;
        /// <summary>
        /// 商品简介
        /// </summary>
        public string PresentIntro
        {
            get { return m_PresentIntro; }
            set { m_PresentIntro = value; }
        }

        private string m_PresentExplain;
        /// <summary>
        /// 商品说明
        /// </summary>
        public string PresentExplain
        {
            get { return m_PresentExplain; }
            set { m_PresentExplain = value; }
        }

        /// <summary>
        /// Holds DateTime.MinValue when it has not been set.
        /// </summary>
        private DateTime m_InputTime;
        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime InputTime
        {
            get { return m_InputTime; }
            set { m_InputTime = value; }
        }

        #endregion
    }
}
