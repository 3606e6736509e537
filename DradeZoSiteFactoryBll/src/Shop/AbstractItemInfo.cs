/*
 * Base for one line of a cart or order. A subclass's GetItemInfo fills the protected-set
 * properties (price, subtotal, weight, sale type and gifts), or sets IsNull when there is nothing
 * to add. GetOrderItemInfo then copies those values into a new order item record for a given
 * order. Subclasses that offer promotional goods call SetPresent to fill the item from a present
 * record at a chosen price. GetItemInfo has to run first; until then the properties hold only
 * their defaults.
 */
using System;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单（购物车）中的一项：GetItemInfo 算出它的实价、小计与重量，GetOrderItemInfo 给出订单中的商品。
    /// SaleType：1 正常销售，2 促销赠送，3 满额赠品（换购），4 批发
    /// </summary>
    [Serializable]
    public abstract class AbstractItemInfo
    {
        /// <summary>
        /// 没有可以加入订单的商品时为 true
        /// </summary>
        public bool IsNull { get; protected set; }

        /// <summary>
        /// 商品（促销商品）ID
        /// </summary>
        public int Id { get; protected set; }

        /// <summary>
        /// 商品ID（同 Id）
        /// </summary>
        public int ProductId
        {
            // Exposes Id under the name the order item uses; it has no state of its own.
            get { return Id; }
        }

        /// <summary>
        /// 商品模型的表名；促销商品为空
        /// </summary>
        public string TableName { get; protected set; }

        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName { get; protected set; }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; protected set; }

        /// <summary>
        /// 商品属性
        /// </summary>
        public string Property { get; protected set; }

        /// <summary>
        /// 数量
        /// </summary>
        public int Amount { get; protected set; }

        /// <summary>
        /// 市场价
        /// </summary>
        public decimal PriceMarket { get; protected set; }

        /// <summary>
        /// 实价（单价）
        /// </summary>
        public decimal Price { get; protected set; }

        /// <summary>
        /// 小计
        /// </summary>
        public decimal SubTotal { get; protected set; }

        /// <summary>
        /// 总重量
        /// </summary>
        public double TotalWeight { get; protected set; }

        /// <summary>
        /// 销售类型
        /// </summary>
        public int SaleType { get; protected set; }

        /// <summary>
        /// 商品性质
        /// </summary>
        public ProductCharacter ProductCharacter { get; protected set; }

        /// <summary>
        /// 服务期限
        /// </summary>
        public int ServiceTerm { get; protected set; }

        /// <summary>
        /// 服务期限单位
        /// </summary>
        public ServiceTermUnit ServiceTermUnit { get; protected set; }

        /// <summary>
        /// 赠送的积分
        /// </summary>
        public int PresentExp { get; protected set; }

        /// <summary>
        /// 赠送的点券
        /// </summary>
        public int PresentPoint { get; protected set; }

        /// <summary>
        /// 返还的现金券
        /// </summary>
        public decimal PresentMoney { get; protected set; }

        /// <summary>
        /// 备注（赠品说明）
        /// </summary>
        public string Remark { get; protected set; }

        /// <summary>
        /// 算出实价、小计与重量
        /// </summary>
        public abstract void GetItemInfo();

        /// <summary>
        /// 订单 orderId 中的这一项商品
        /// </summary>
        public OrderItemInfo GetOrderItemInfo(int orderId)
        {
            // IsNull is not checked here, so an item whose GetItemInfo set IsNull still produces a
            // record, filled with default values.
            OrderItemInfo orderItemInfo = new OrderItemInfo();
            orderItemInfo.OrderId = orderId;
            orderItemInfo.ProductId = Id;
            orderItemInfo.TableName = TableName;
            orderItemInfo.ProductName = ProductName;
            orderItemInfo.Unit = Unit;
            orderItemInfo.Property = Property;
            orderItemInfo.Amount = Amount;
            orderItemInfo.PriceMarket = PriceMarket;
            orderItemInfo.Price = Price;
            // TruePrice starts equal to Price; the item applies no further adjustment of its own.
            orderItemInfo.TruePrice = Price;
            orderItemInfo.SubTotal = SubTotal;
            orderItemInfo.Weight = TotalWeight;
            orderItemInfo.SaleType = SaleType;
            orderItemInfo.ProductCharacter = ProductCharacter;
            orderItemInfo.ServiceTerm = ServiceTerm;
            orderItemInfo.ServiceTermUnit = ServiceTermUnit;
            orderItemInfo.PresentExp = PresentExp;
            orderItemInfo.PresentPoint = PresentPoint;
            orderItemInfo.PresentMoney = PresentMoney;
            orderItemInfo.Remark = Remark;
            // The begin date is the moment this record is built.
            orderItemInfo.BeginDate = DateTime.Now;
            return orderItemInfo;
        }

        /// <summary>
        /// 促销商品 presentInfo 以单价 price 加入订单的 amount 件
        /// </summary>
        protected void SetPresent(PresentInfo presentInfo, int amount, decimal price, int saleType, string remark)
        {
            // An unknown present or a zero or negative amount makes the whole item null and leaves
            // every other property untouched.
            IsNull = presentInfo.IsNull || amount <= 0;
            if (IsNull)
            {
                return;
            }
            Id = presentInfo.PresentId;
            // Presents carry no table name and no property combination.
            TableName = string.Empty;
            ProductName = presentInfo.PresentName;
            Unit = presentInfo.Unit;
            Property = string.Empty;
            Amount = amount;
            PriceMarket = presentInfo.PriceMarket;
            Price = price;
            // A price of 5.00 for 2 units gives a subtotal of 10.00, and a present weighing 0.3
            // gives a total weight of 0.6. The experience, point and money gifts are not set here.
            SubTotal = price * amount;
            TotalWeight = presentInfo.Weight * amount;
            SaleType = saleType;
            ProductCharacter = presentInfo.ProductCharacter;
            ServiceTerm = presentInfo.ServiceTerm;
            ServiceTermUnit = presentInfo.ServiceTermUnit;
            Remark = remark;
        }
    }
}
