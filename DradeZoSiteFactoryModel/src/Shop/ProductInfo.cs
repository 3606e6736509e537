/*
 * Models one product as a serializable record covering identity, naming, pricing, promotion, tax,
 * stock, sale rules, descriptive text and the model's field table. It only stores and returns
 * values, and no property derives from another. Setting Stocks leaves OrderNum and AlarmNum
 * unchanged, and setting Discount does not alter the price. The bool constructor builds a
 * missing-record placeholder whose IsNull can never be cleared afterwards. Every instance starts
 * with its own price object, while the field table and all strings stay null until assigned. The
 * listing record subclass reuses all of this state.
 */
using System;
using System.Data;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Shop
{
    /// <summary>
    /// 商品（PE_CommonProduct），商品模型的内容
    /// </summary>
    [Serializable]
    public class ProductInfo
    {
        /// <summary>
        /// 初始化 ProductInfo 类的新实例。
        /// </summary>
        public ProductInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ProductInfo(bool isNull)
        {
            // IsNull has no setter, so this constructor is the only way to mark the instance as a
            // placeholder. Its other values stay at their defaults and do not describe any
            // product.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// False by default, so the parameterless constructor and the derived listing type both
        /// produce ordinary records.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        /// <summary>
        /// Zero until assigned. The class does not check that the value matches any content id.
        /// </summary>
        private int m_ProductId;
        /// <summary>
        /// 商品ID（= 内容的 GeneralID）
        /// </summary>
        public int ProductId
        {
            get { return m_ProductId; }
            set { m_ProductId = value; }
        }

        private string m_TableName;
        /// <summary>
        /// 商品所在的模型表
        /// </summary>
        public string TableName
        {
            get { return m_TableName; }
            set { m_TableName = value; }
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

        /// <summary>
        /// An unassigned instance holds the enum's zero value. Because the property is enum-typed,
        /// numbers outside the declared members can still be stored by casting.
        /// </summary>
        private ProductType m_ProductType;
        /// <summary>
        /// 商品类型（正常、特价……）
        /// </summary>
        public ProductType ProductType
        {
            get { return m_ProductType; }
            set { m_ProductType = value; }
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

        private string m_ProductPic;
        /// <summary>
        /// 商品图片
        /// </summary>
        public string ProductPic
        {
            get { return m_ProductPic; }
            set { m_ProductPic = value; }
        }

        /// <summary>
        /// ServiceTermUnit and ServiceTerm are stored independently. A term of 0 with any unit is
        /// accepted, and this class does not combine the two into a duration.
        /// </summary>
        private ServiceTermUnit m_ServiceTermUnit;
        /// <summary>
        /// 服务期限的单位
        /// </summary>
        public ServiceTermUnit ServiceTermUnit
        {
            get { return m_ServiceTermUnit; }
            set { m_ServiceTermUnit = value; }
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

        /// <summary>
        /// Created per instance, so a new product never returns null here. Assigning null changes
        /// that. Assigning one object to several products means a change made through one is seen
        /// by all of them.
        /// </summary>
        private PriceInfo m_PriceInfo = new PriceInfo();
        /// <summary>
        /// 价格
        /// </summary>
        public PriceInfo PriceInfo
        {
            get { return m_PriceInfo; }
            set { m_PriceInfo = value; }
        }

        /// <summary>
        /// Decimal, whereas Discount and TaxRate are double. Arithmetic mixing them needs an
        /// explicit conversion in C#.
        /// </summary>
        private decimal m_PriceMarket;
        /// <summary>
        /// 市场参考价
        /// </summary>
        public decimal PriceMarket
        {
            get { return m_PriceMarket; }
            set { m_PriceMarket = value; }
        }

        private bool m_EnableWholesale;
        /// <summary>
        /// 是否允许批发
        /// </summary>
        public bool EnableWholesale
        {
            get { return m_EnableWholesale; }
            set { m_EnableWholesale = value; }
        }

        /// <summary>
        /// PresentId and PresentNumber default to 0. Nothing here checks that the id names an
        /// existing product or that the number is positive.
        /// </summary>
        private int m_PresentId;
        /// <summary>
        /// 促销赠送的商品ID
        /// </summary>
        public int PresentId
        {
            get { return m_PresentId; }
            set { m_PresentId = value; }
        }

        private int m_PresentNumber;
        /// <summary>
        /// 促销赠送的数量
        /// </summary>
        public int PresentNumber
        {
            get { return m_PresentNumber; }
            set { m_PresentNumber = value; }
        }

        /// <summary>
        /// PresentPoint, PresentExp and PresentMoney are independent amounts. None is derived from
        /// the price or a purchase quantity in this class.
        /// </summary>
        private int m_PresentPoint;
        /// <summary>
        /// 赠送的点券
        /// </summary>
        public int PresentPoint
        {
            get { return m_PresentPoint; }
            set { m_PresentPoint = value; }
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

        private decimal m_PresentMoney;
        /// <summary>
        /// 返还的现金券
        /// </summary>
        public decimal PresentMoney
        {
            get { return m_PresentMoney; }
            set { m_PresentMoney = value; }
        }

        private StocksProject m_StocksProject;
        /// <summary>
        /// 库存计算方式
        /// </summary>
        public StocksProject StocksProject
        {
            get { return m_StocksProject; }
            set { m_StocksProject = value; }
        }

        /// <summary>
        /// SalePromotionType, MinNumber and Discount are stored side by side but not validated
        /// against one another. A Discount can be set while the type is 0.
        /// </summary>
        private int m_SalePromotionType;
        /// <summary>
        /// 促销方式（0 为不促销）
        /// </summary>
        public int SalePromotionType
        {
            get { return m_SalePromotionType; }
            set { m_SalePromotionType = value; }
        }

        private int m_MinNumber;
        /// <summary>
        /// 参加促销的最低购买数量
        /// </summary>
        public int MinNumber
        {
            get { return m_MinNumber; }
            set { m_MinNumber = value; }
        }

        /// <summary>
        /// Held as a double with no range check. The class neither scales it nor applies it to
        /// PriceInfo.
        /// </summary>
        private double m_Discount;
        /// <summary>
        /// 折扣率
        /// </summary>
        public double Discount
        {
            get { return m_Discount; }
            set { m_Discount = value; }
        }

        /// <summary>
        /// IncludeTax and TaxRate are independent. The rate is stored whatever the tax mode, and
        /// nothing here converts between a percentage and a fraction.
        /// </summary>
        private TaxRateType m_IncludeTax;
        /// <summary>
        /// 含税方式
        /// </summary>
        public TaxRateType IncludeTax
        {
            get { return m_IncludeTax; }
            set { m_IncludeTax = value; }
        }

        private double m_TaxRate;
        /// <summary>
        /// 税率
        /// </summary>
        public double TaxRate
        {
            get { return m_TaxRate; }
            set { m_TaxRate = value; }
        }

        /// <summary>
        /// Stored as one raw string. Nothing in this class splits it into lines, on $$$ or on |, or
        /// checks that sub-product PropertyValue strings match it.
        /// </summary>
        private string m_Properties;
        /// <summary>
        /// 商品属性：每行 "属性名$$$值1|值2"，样式行以 * 开头
        /// </summary>
        public string Properties
        {
            get { return m_Properties; }
            set { m_Properties = value; }
        }

        private double m_Weight;
        /// <summary>
        /// 重量（千克）
        /// </summary>
        public double Weight
        {
            get { return m_Weight; }
            set { m_Weight = value; }
        }

        private int m_LimitNum;
        /// <summary>
        /// 限购数量（0 为不限）
        /// </summary>
        public int LimitNum
        {
            get { return m_LimitNum; }
            set { m_LimitNum = value; }
        }

        private bool m_EnableSale;
        /// <summary>
        /// 是否销售中
        /// </summary>
        public bool EnableSale
        {
            get { return m_EnableSale; }
            set { m_EnableSale = value; }
        }

        private bool m_EnableSingleSell;
        /// <summary>
        /// 是否允许单独销售
        /// </summary>
        public bool EnableSingleSell
        {
            get { return m_EnableSingleSell; }
            set { m_EnableSingleSell = value; }
        }

        /// <summary>
        /// Kept as the comma-separated string without parsing. An empty string, spaces or duplicate
        /// ids pass through unchanged.
        /// </summary>
        private string m_DependentProducts;
        /// <summary>
        /// 捆绑销售的商品ID，以逗号分隔
        /// </summary>
        public string DependentProducts
        {
            get { return m_DependentProducts; }
            set { m_DependentProducts = value; }
        }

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
        /// 下载说明
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }

        /// <summary>
        /// Because values are combined bit by bit, one stored value can hold several flags at once.
        /// Testing for a single flag therefore needs a bitwise test, since plain equality fails
        /// once two flags are set.
        /// </summary>
        private ProductCharacter m_ProductCharacter;
        /// <summary>
        /// 商品性质（按位组合）
        /// </summary>
        public ProductCharacter ProductCharacter
        {
            get { return m_ProductCharacter; }
            set { m_ProductCharacter = value; }
        }

        /// <summary>
        /// Stocks, OrderNum, AlarmNum and BuyTimes are plain ints with no range check. This class
        /// neither reserves stock when OrderNum changes nor flags stock that falls below AlarmNum.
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

        private int m_OrderNum;
        /// <summary>
        /// 已订购数量
        /// </summary>
        public int OrderNum
        {
            get { return m_OrderNum; }
            set { m_OrderNum = value; }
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

        private int m_BuyTimes;
        /// <summary>
        /// 已售出次数
        /// </summary>
        public int BuyTimes
        {
            get { return m_BuyTimes; }
            set { m_BuyTimes = value; }
        }

        private string m_ProductNum;
        /// <summary>
        /// 商品编号
        /// </summary>
        public string ProductNum
        {
            get { return m_ProductNum; }
            set { m_ProductNum = value; }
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

        private string m_ProducerName;
        /// <summary>
        /// 厂商
        /// </summary>
        public string ProducerName
        {
            get { return m_ProducerName; }
            set { m_ProducerName = value; }
        }

        private string m_TrademarkName;
        /// <summary>
        /// 品牌
        /// </summary>
        public string TrademarkName
        {
            get { return m_TrademarkName; }
            set { m_TrademarkName = value; }
        }

        private string m_ProductIntro;
        /// <summary>
        /// 商品简介
        /// </summary>
        public string ProductIntro
        {
            get { return m_ProductIntro; }
            set { m_ProductIntro = value; }
        }

        private string m_ProductExplain;
        /// <summary>
        /// 商品说明
        /// </summary>
        public string ProductExplain
        {
            get { return m_ProductExplain; }
            set { m_ProductExplain = value; }
        }

        private string m_ProductThumb;
        /// <summary>
        /// 商品缩略图
        /// </summary>
        public string ProductThumb
        {
            get { return m_ProductThumb; }
            set { m_ProductThumb = value; }
        }

        private bool m_IsHot;
        /// <summary>
        /// 是否热卖
        /// </summary>
        public bool IsHot
        {
            get { return m_IsHot; }
            set { m_IsHot = value; }
        }

        private bool m_IsBest;
        /// <summary>
        /// 是否精品
        /// </summary>
        public bool IsBest
        {
            get { return m_IsBest; }
            set { m_IsBest = value; }
        }

        private bool m_IsNew;
        /// <summary>
        /// 是否新品
        /// </summary>
        public bool IsNew
        {
            get { return m_IsNew; }
            set { m_IsNew = value; }
        }

        private int m_Stars;
        /// <summary>
        /// 推荐等级
        /// </summary>
        public int Stars
        {
            get { return m_Stars; }
            set { m_Stars = value; }
        }

        /// <summary>
        /// Stored already joined by |. Nothing here splits, trims or removes duplicate keywords.
        /// </summary>
        private string m_Keyword;
        /// <summary>
        /// 关键字，以 | 分隔
        /// </summary>
        public string Keyword
        {
            get { return m_Keyword; }
            set { m_Keyword = value; }
        }

        /// <summary>
        /// Only a flag: this class does not consult Stocks when it is read.
        /// </summary>
        private bool m_EnableBuyWhenOutofstock;
        /// <summary>
        /// 缺货时是否允许购买
        /// </summary>
        public bool EnableBuyWhenOutofstock
        {
            get { return m_EnableBuyWhenOutofstock; }
            set { m_EnableBuyWhenOutofstock = value; }
        }

        /// <summary>
        /// Minimum and LimitNum are not checked against each other, so a minimum above a non-zero
        /// limit is accepted here.
        /// </summary>
        private int m_Minimum;
        /// <summary>
        /// 最低购买数量
        /// </summary>
        public int Minimum
        {
            get { return m_Minimum; }
            set { m_Minimum = value; }
        }

        /// <summary>
        /// Stored as one string. Nothing here splits it on $$$ or checks the picture paths.
        /// </summary>
        private string m_MultiplePhoto;
        /// <summary>
        /// 商品多图，以 $$$ 分隔
        /// </summary>
        public string MultiplePhoto
        {
            get { return m_MultiplePhoto; }
            set { m_MultiplePhoto = value; }
        }

        /// <summary>
        /// Null until assigned, unlike PriceInfo, so readers check it first. DataTable is
        /// serializable, so the table is included when the object is binary-serialized.
        /// </summary>
        private DataTable m_Fields;
        /// <summary>
        /// 内容数据（字段名、值、类型与级别的表）
        /// </summary>
        public DataTable Fields
        {
            get { return m_Fields; }
            set { m_Fields = value; }
        }

        #endregion
    }
}
