/*
 * Gives access to mail subscription items and to the subscribers of chosen items. Every method
 * forwards to one shared data-access object from DataAccess.CreateMailSubscriptionItem. To page
 * through subscribers, call GetMailList with a page number counted from 1, then GetTotalOfMailList
 * for the total.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 邮件订阅项目
    /// </summary>
    public sealed class MailSubscriptionItem
    {
        private MailSubscriptionItem() { }

        /// <summary>
        /// Created once, when the class is first used, and shared by every call.
        /// </summary>
        private static readonly IMailSubscriptionItem dal = DataAccess.CreateMailSubscriptionItem();

        /// <summary>
        /// 添加订阅项目
        /// </summary>
        public static bool AddMailSubscriptionItem(string subscriptionName)
        {
            return dal.AddMailSubscriptionItem(subscriptionName);
        }

        /// <summary>
        /// 删除订阅项目（逗号分隔的ID）
        /// </summary>
        public static bool DeleteMailSubscriptionItem(string ids)
        {
            // ids is passed on as one comma-separated string, for example "3,5,8". Nothing here
            // parses or checks it.
            return dal.DeleteMailSubscriptionItem(ids);
        }

        /// <summary>
        /// 修改订阅项目的名称
        /// </summary>
        public static bool UpdateMailSubscriptionItem(int id, string subscriptionName)
        {
            return dal.UpdateMailSubscriptionItem(id, subscriptionName);
        }

        /// <summary>
        /// 所有订阅项目
        /// </summary>
        public static IList<MailSubscriptionItemInfo> GetSubscriptionItems()
        {
            return dal.GetSubscriptionItems();
        }

        /// <summary>
        /// 分页取得订阅了某些项目（逗号分隔的ID）的订阅人；currentPage 从 1 起
        /// </summary>
        public static IList<MailSubscribeInfo> GetMailList(string subscriptionItemIds, int currentPage, int pageSize)
        {
            // Unlike the other list methods in these files, this one pages by page number and page
            // size. For example, page 3 with size 20 asks for the third block of 20 subscribers.
            return dal.GetMailList(subscriptionItemIds, currentPage, pageSize);
        }

        /// <summary>
        /// 上一次 GetMailList 的订阅人总数
        /// </summary>
        public static int GetTotalOfMailList()
        {
            return dal.GetTotalOfMailList();
        }
    }
}
