/*
 * Prices one product line for a cart or order. GetItemInfo copies the product's data and picks the
 * price list, using the property combination's own list when its price is positive. For a known
 * user it lowers the price through GetUserPrice and, with wholesale rights, through
 * GetWholesalePrice. It then adjusts for tax and invoice before computing the subtotal.
 */
using System;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单中的一种商品（一种属性组合）：实价为零售价（属性组合有自己的价格时用它），会员取会员价（-1 时按会员组定价，
    /// 0 时按会员组的折扣率），代理商取代理价，有批发权限且数量达到批发数量时取批发价；再按商品的含税方式调整
    /// </summary>
    [Serializable]
    public class ConcreteProductInfo : AbstractItemInfo
    {
        private readonly ProductInfo m_ProductInfo;
        private readonly UserInfo m_UserInfo;
        private readonly bool m_NeedInvoice;
        private readonly bool m_HaveWholesalePurview;

        /// <summary>
        /// 会员 userInfo（可为空）购买 amount 件属性为 property 的商品 productInfo；needInvoice 为是否要发票，
        /// isOrder 为是否加入订单（而不是预览），haveWholesalePurview 为是否有批发权限
        /// </summary>
        public ConcreteProductInfo(int amount, string property, ProductInfo productInfo, UserInfo userInfo, bool needInvoice, bool isOrder, bool haveWholesalePurview)
        {
            Amount = amount;
            // A null property is treated as none, so the combination lookup below is skipped.
            Property = property ?? string.Empty;
            m_ProductInfo = productInfo;
            m_UserInfo = userInfo;
            m_NeedInvoice = needInvoice;
            m_HaveWholesalePurview = haveWholesalePurview;
        }

        /// <summary>
        /// 算出实价、小计与重量
        /// </summary>
        public override void GetItemInfo()
        {
            IsNull = m_ProductInfo == null || m_ProductInfo.IsNull;
            if (IsNull)
            {
                return;
            }
            Id = m_ProductInfo.ProductId;
            TableName = m_ProductInfo.TableName;
            ProductName = m_ProductInfo.ProductName;
            Unit = m_ProductInfo.Unit;
            PriceMarket = m_ProductInfo.PriceMarket;
            ProductCharacter = m_ProductInfo.ProductCharacter;
            ServiceTerm = m_ProductInfo.ServiceTerm;
            ServiceTermUnit = m_ProductInfo.ServiceTermUnit;
            // Gifts and weight scale with the quantity: 2 units of a product that gives 10 points
            // give 20.
            PresentExp = m_ProductInfo.PresentExp * Amount;
            PresentPoint = m_ProductInfo.PresentPoint * Amount;
            PresentMoney = m_ProductInfo.PresentMoney * Amount;
            TotalWeight = m_ProductInfo.Weight * Amount;
            SaleType = 1;

            PriceInfo priceInfo = m_ProductInfo.PriceInfo ?? new PriceInfo();
            if (Property.Length > 0)
            {
                ProductDataInfo data = ProductData.GetProductDataByPropertyValue(Id, TableName, Property);
                // A combination price of zero or less falls back to the product's own price list.
                if (data != null && data.PriceInfo != null && data.PriceInfo.Price > 0)
                {
                    priceInfo = data.PriceInfo;
                }
            }
            decimal price = priceInfo.Price;
            if (m_UserInfo != null && !m_UserInfo.IsNull)
            {
                // Min keeps the lower price, so a user price above retail is ignored: with retail
                // 100 and member 110, the price stays 100.
                price = Math.Min(price, GetUserPrice(priceInfo, price));
                if (m_HaveWholesalePurview && m_ProductInfo.EnableWholesale)
                {
                    decimal wholesale = GetWholesalePrice(priceInfo);
                    // A wholesale price replaces the price only when it is lower, and it marks the
                    // line as sale type 4. This is reached only for a known user.
                    if (wholesale > 0 && wholesale < price)
                    {
                        price = wholesale;
                        SaleType = 4;
                    }
                }
            }
            // TaxRate is read as a percentage and divided by 100.
            double taxRate = m_ProductInfo.TaxRate / 100;
            if (m_ProductInfo.IncludeTax == TaxRateType.CanRaise && !m_NeedInvoice)
            {
                // For CanRaise products without an invoice, the tax is taken out: 117.00 at a rate
                // of 0.17 gives 100.00.
                price = Math.Round(price / (decimal)(1 + taxRate), 2);
            }
            else if (m_ProductInfo.IncludeTax == TaxRateType.BarringTaxNeedInvoiceAddTax && m_NeedInvoice)
            {
                // For BarringTaxNeedInvoiceAddTax products with an invoice, tax is added: 100.00
                // at 0.17 gives 117.00. Every other combination keeps the price.
                price = Math.Round(price * (decimal)(1 + taxRate), 2);
            }
            Price = price;
            // The subtotal uses the rounded unit price, so 33.33 for 3 units gives 99.99.
            SubTotal = price * Amount;
        }

        /// <summary>
        /// 会员的价格：代理商组取代理价，其他会员组取会员价；-1 为按会员组定价，0 为按会员组的折扣率
        /// </summary>
        private decimal GetUserPrice(PriceInfo priceInfo, decimal price)
        {
            UserGroupsInfo group = UserGroups.GetUserGroupById(m_UserInfo.GroupId);
            // Agent groups read the agent price and all other groups the member price; the -1 and
            // 0 codes apply to either.
            decimal userPrice = group.GroupType == GroupType.Agent ? priceInfo.PriceAgent : priceInfo.PriceMember;
            if (userPrice == -1)
            {
                // Under -1, the group prices for this product and property are searched. If the
                // user's group has no entry, the current price is returned.
                foreach (ProductPriceInfo groupPrice in ProductPrice.GetProductPrice(Id, TableName, Property))
                {
                    if (groupPrice.GroupId == m_UserInfo.GroupId)
                    {
                        return groupPrice.Price;
                    }
                }
                return price;
            }
            if (userPrice == 0)
            {
                double discount = m_UserInfo.UserPurview == null ? 0 : m_UserInfo.UserPurview.Discount;
                // Under 0, the discount is a percentage of the current price: 85 on 200.00 gives
                // 170.00. A missing or zero discount keeps the price.
                return discount > 0 ? Math.Round(price * (decimal)discount / 100, 2) : price;
            }
            return userPrice;
        }

        /// <summary>
        /// 数量达到的最高一级批发价，没有时为 0
        /// </summary>
        private decimal GetWholesalePrice(PriceInfo priceInfo)
        {
            // Tiers are checked from the third down, so the highest tier reached wins: with tiers
            // at 10, 50 and 100 units, an order of 60 gets the second price. A tier quantity of
            // zero disables that tier.
            if (priceInfo.NumberWholesale3 > 0 && Amount >= priceInfo.NumberWholesale3)
            {
                return priceInfo.PriceWholesale3;
            }
            if (priceInfo.NumberWholesale2 > 0 && Amount >= priceInfo.NumberWholesale2)
            {
                return priceInfo.PriceWholesale2;
            }
            if (priceInfo.NumberWholesale1 > 0 && Amount >= priceInfo.NumberWholesale1)
            {
                return priceInfo.PriceWholesale1;
            }
            return 0;
        }
    }
}
