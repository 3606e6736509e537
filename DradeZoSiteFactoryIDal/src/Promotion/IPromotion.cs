using System.Data;
using DradeZo.SiteFactory.Model.Promotion;

namespace DradeZo.SiteFactory.IDal.Promotion
{
    /// <summary>
    /// 推广商品数据访问接口
    /// </summary>
    public interface IPromotion
    {
        /// <summary>
        /// 增加一个推广商品（编号为最大编号加一）
        /// </summary>
        bool Add(PromotionInfo promotionInfo);

        /// <summary>
        /// 更新推广商品的佣金设置
        /// </summary>
        bool Update(PromotionInfo promotionInfo);

        /// <summary>
        /// 商品是否已是推广商品
        /// </summary>
        bool Exists(int productId);

        /// <summary>
        /// 删除一个或多个推广商品
        /// </summary>
        bool Delete(string id);

        /// <summary>
        /// 按ID取得推广商品，没有时为空记录
        /// </summary>
        PromotionInfo GetPromotionInfoById(int Id);

        /// <summary>
        /// 分页取得推广商品（后台）
        /// </summary>
        DataTable GetPromotionInfoList(int startRowIndexId, int maxNumberRows, int listType, string keyWord);

        /// <summary>
        /// 分页取得设了佣金的推广商品（会员中心）
        /// </summary>
        DataTable GetUserPromotionInfoList(int startRowIndexId, int maxNumberRows, int listType, string keyWord);

        /// <summary>
        /// 上一次分页查询的记录总数
        /// </summary>
        int GetTotalOfPromotion();
    }
}
