/*
 * Looks up, lists and updates prepaid cards through one shared data-access instance, and maps card
 * type and unit codes to display names. Order-item lookups pass a table name, product id and order
 * item id together, and GetCardByOrderItemId narrows that list to its first card.
 */
using System.Collections.Generic;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 充值卡
    /// </summary>
    public sealed class Cards
    {
        private Cards() { }

        private static readonly ICards dal = DataAccess.CreateCards();

        /// <summary>
        /// 按ID取得，没有时 IsNull 为 true
        /// </summary>
        public static CardInfo GetCardById(int cardId)
        {
            return dal.GetCardById(cardId);
        }

        /// <summary>
        /// 按卡号和密码（Base64）取得，没有时 IsNull 为 true
        /// </summary>
        public static CardInfo GetCardByNumAndPassword(string cardNum, string password)
        {
            return dal.GetCardByNumAndPassword(cardNum, password);
        }

        /// <summary>
        /// 售给某订单项的第一张卡，还没有时 IsNull 为 true
        /// </summary>
        public static CardInfo GetCardByOrderItemId(int productId, string tableName, int orderItemId)
        {
            IList<CardInfo> cards = dal.GetCardList(tableName, productId, orderItemId);
            // With no sold cards, new CardInfo(true) is returned as the empty marker, so callers
            // test IsNull rather than null; with several, only the first is kept.
            return cards.Count > 0 ? cards[0] : new CardInfo(true);
        }

        /// <summary>
        /// 售给某订单项的卡
        /// </summary>
        public static IList<CardInfo> GetCardList(string tableName, int productId, int orderItemId)
        {
            return dal.GetCardList(tableName, productId, orderItemId);
        }

        /// <summary>
        /// 某商品未售、未用的卡中的前 amount 张
        /// </summary>
        public static IList<CardInfo> GetUnsoldCard(string tableName, int productId, int amount)
        {
            return dal.GetUnsoldCard(tableName, productId, amount);
        }

        /// <summary>
        /// 修改卡
        /// </summary>
        public static bool Update(CardInfo cardInfo)
        {
            return dal.Update(cardInfo);
        }

        /// <summary>
        /// 卡类别的名称
        /// </summary>
        public static string GetCardType(int cardType)
        {
            // Only 0 means a card of this site; every other value, negative included, names
            // another company.
            return cardType == 0 ? "本站充值卡" : "其他公司卡";
        }

        /// <summary>
        /// 充值单位的名称：0 为会员设置中点券的单位
        /// </summary>
        public static string GetValidUnitType(int validUnit)
        {
            switch (validUnit)
            {
                case 0:
                    // Unit 0 reads the point unit from the member settings on each call, so a
                    // change there shows at once; codes above 4 give an empty string.
                    return SiteConfig.UserConfig.PointUnit;
                case 1:
                    return "天";
                case 2:
                    return "月";
                case 3:
                    return "年";
                case 4:
                    return "元";
                default:
                    return string.Empty;
            }
        }
    }
}
