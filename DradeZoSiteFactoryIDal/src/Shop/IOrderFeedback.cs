using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 订单留言（PE_OrderFeedback）数据访问接口
    /// </summary>
    public interface IOrderFeedback
    {
        /// <summary>
        /// 添加留言（ID 为最大值加一）
        /// </summary>
        bool Add(OrderFeedbackInfo orderFeedbackInfo);

        /// <summary>
        /// 修改留言（回复）
        /// </summary>
        bool Update(OrderFeedbackInfo orderFeedbackInfo);

        /// <summary>
        /// 删除留言
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 按ID取得留言，没有时 IsNull 为 true
        /// </summary>
        OrderFeedbackInfo GetOrderFeedbackById(int id);

        /// <summary>
        /// 留言列表（新的在前）：replied 为 null 时全部，true 只有已回复的，false 只有未回复的
        /// </summary>
        IList<OrderFeedbackDetailInfo> GetList(int startRowIndexId, int maxNumberRows, bool? replied, out int total);
    }
}
