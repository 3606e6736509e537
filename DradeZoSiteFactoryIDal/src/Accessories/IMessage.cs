using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 短消息数据访问接口
    /// </summary>
    public interface IMessage
    {
        /// <summary>
        /// 添加短消息
        /// </summary>
        bool Add(MessageInfo messageInfo);

        /// <summary>
        /// 某会员收到的已发送而未读的短消息数
        /// </summary>
        int UnreadMessageCount(string incept);
    }
}
