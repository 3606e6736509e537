using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 充值卡数据访问接口
    /// </summary>
    public interface ICards
    {
        /// <summary>
        /// 按ID取得，没有时 IsNull 为 true
        /// </summary>
        CardInfo GetCardById(int cardId);

        /// <summary>
        /// 按卡号和密码取得，没有时 IsNull 为 true
        /// </summary>
        CardInfo GetCardByNumAndPassword(string cardNum, string password);

        /// <summary>
        /// 某商品售给某订单项的卡
        /// </summary>
        IList<CardInfo> GetCardList(string tableName, int productId, int orderItemId);

        /// <summary>
        /// 某商品未售、未用的卡中的前 amount 张
        /// </summary>
        IList<CardInfo> GetUnsoldCard(string tableName, int productId, int amount);

        /// <summary>
        /// 修改卡
        /// </summary>
        bool Update(CardInfo cardInfo);
    }
}
