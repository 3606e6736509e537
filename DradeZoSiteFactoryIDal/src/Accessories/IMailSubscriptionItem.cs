using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 邮件订阅项目数据访问接口
    /// </summary>
    public interface IMailSubscriptionItem
    {
        /// <summary>
        /// 添加订阅项目
        /// </summary>
        bool AddMailSubscriptionItem(string subscriptionName);

        /// <summary>
        /// 删除订阅项目（逗号分隔的ID）及对它们的订阅
        /// </summary>
        bool DeleteMailSubscriptionItem(string ids);

        /// <summary>
        /// 修改订阅项目的名称
        /// </summary>
        bool UpdateMailSubscriptionItem(int id, string subscriptionName);

        /// <summary>
        /// 所有订阅项目
        /// </summary>
        IList<MailSubscriptionItemInfo> GetSubscriptionItems();

        /// <summary>
        /// 分页取得订阅了某些项目（逗号分隔的ID）的订阅人；currentPage 从 1 起
        /// </summary>
        IList<MailSubscribeInfo> GetMailList(string SubscriptionItemIds, int currentPage, int pageSize);

        /// <summary>
        /// 上一次 GetMailList 的订阅人总数
        /// </summary>
        int GetTotalOfMailList();
    }
}
