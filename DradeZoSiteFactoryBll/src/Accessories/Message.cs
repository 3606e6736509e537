/*
 * Adds short messages and counts a receiver's unread messages. Both calls go to one shared
 * data-access object made once by DataAccess.CreateMessage, and no logic is added on this side.
 */
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Accessories;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.Bll.Accessories
{
    /// <summary>
    /// 短消息
    /// </summary>
    public sealed class Message
    {
        private Message() { }

        private static readonly IMessage dal = DataAccess.CreateMessage();

        /// <summary>
        /// 添加短消息
        /// </summary>
        public static bool Add(MessageInfo messageInfo)
        {
            return dal.Add(messageInfo);
        }

        /// <summary>
        /// 某会员未读的短消息数
        /// </summary>
        public static int UnreadMessageCount(string incept)
        {
            return dal.UnreadMessageCount(incept);
        }
    }
}
