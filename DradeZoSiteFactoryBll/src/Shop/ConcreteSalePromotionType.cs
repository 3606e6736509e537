/*
 * Turns a product's promotion settings into the free item given with a purchase: the constructor
 * records the bought quantity, and GetItemInfo fills the inherited item fields with either a
 * promotion gift or a zero-priced copy of the product.
 */
using System;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 商品的促销赠送：SalePromotionType 1 买满最低数量送同样的商品，2 买满送促销商品，3 买就送同样的商品，4 买就送促销商品；
    /// 每次赠送 PresentNumber 件，价格为 0
    /// </summary>
    [Serializable]
    public class ConcreteSalePromotionType : AbstractItemInfo
    {
        private readonly ProductInfo m_ProductInfo;

        /// <summary>
        /// 购买 amount 件商品 productInfo 得到的赠送；property 为赠送同样商品时的属性
        /// </summary>
        public ConcreteSalePromotionType(int amount, ProductInfo productInfo, bool isOrder, string property)
        {
            // Holds the bought quantity until GetItemInfo replaces it with the gift quantity, so
            // that method should run only once.
            Amount = amount;
            m_ProductInfo = productInfo;
            Property = property ?? string.Empty;
        }

        /// <summary>
        /// 算出赠送的商品与数量；没有赠送时 IsNull 为 true
        /// </summary>
        public override void GetItemInfo()
        {
            int type = m_ProductInfo.SalePromotionType;
            int buyAmount = Amount;
            IsNull = type <= 0 || m_ProductInfo.PresentNumber <= 0 || ((type == 1 || type == 2) && buyAmount < m_ProductInfo.MinNumber);
            if (IsNull)
            {
                return;
            }
            // Example: type 1, MinNumber 3, PresentNumber 1 and 7 bought give 2 rounds, so 2 free
            // items; types 3 and 4 always give one round.
            int times = (type == 1 || type == 2) && m_ProductInfo.MinNumber > 0 ? buyAmount / m_ProductInfo.MinNumber : 1;
            int amount = times * m_ProductInfo.PresentNumber;
            if (type == 2 || type == 4)
            {
                SetPresent(Present.GetPresentById(m_ProductInfo.PresentId), amount, 0, 2, "促销赠品");
                return;
            }
            // Types 1, 3 and any other positive type copy the product itself at zero price.
            Id = m_ProductInfo.ProductId;
            TableName = m_ProductInfo.TableName;
            ProductName = m_ProductInfo.ProductName;
            Unit = m_ProductInfo.Unit;
            Amount = amount;
            PriceMarket = m_ProductInfo.PriceMarket;
            Price = 0;
            SubTotal = 0;
            TotalWeight = m_ProductInfo.Weight * amount;
            SaleType = 2;
            ProductCharacter = m_ProductInfo.ProductCharacter;
            Remark = "促销赠品";
        }
    }
}
