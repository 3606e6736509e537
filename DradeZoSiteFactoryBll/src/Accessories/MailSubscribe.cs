/*
 * Gives access to mail subscribers, passing each call's arguments straight to one shared
 * data-access object made by DataAccess.CreateMailSubscribes. For paging, call
 * GetListMailSubscribe first and then GetTotalOfMailSubcribe, which takes no filter of its own.
 */
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 邮件订阅人
    /// </summary>
    public sealed class MailSubscribe
    {
        private MailSubscribe() { }

        /// <summary>
        /// Created once, when the class is first used, and shared by every call.
        /// </summary>
        private static readonly IMailSubscribes dal = DataAccess.CreateMailSubscribes();

        /// <summary>
        /// 添加邮件订阅：地址已有时以 itemIds（逗号分隔的订阅项目ID）替换它原来订阅的项目
        /// </summary>
        public static bool AddMailSubscribes(MailSubscribeInfo mailSubscribe, string itemIds)
        {
            return dal.AddMailSubscribes(mailSubscribe, itemIds);
        }

        /// <summary>
        /// 删除订阅人（逗号分隔的ID）
        /// </summary>
        public static bool DeleteMailSubcribes(string emailIds)
        {
            return dal.DeleteMailSubcribes(emailIds);
        }

        /// <summary>
        /// 某邮件地址退订所有项目
        /// </summary>
        public static bool UnSubscribeAllByEmail(string email)
        {
            return dal.UnSubscribeAllByEmail(email);
        }

        /// <summary>
        /// 分页取得订阅人
        /// </summary>
        public static IList<MailSubscribeInfo> GetListMailSubscribe(int startRowIndexId, int maxNumberRows)
        {
            // startRowIndexId and maxNumberRows are passed on unchanged. Whether the start value
            // is a row index or an ID is decided by the data layer.
            return dal.GetListMailSubscribe(startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 上一次 GetListMailSubscribe 的订阅人总数
        /// </summary>
        public static int GetTotalOfMailSubcribe()
        {
            return dal.GetTotalOfMailSubcribe();
        }
    }
}
