using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.IDal.Accessories
{
    /// <summary>
    /// 邮件订阅人数据访问接口
    /// </summary>
    public interface IMailSubscribes
    {
        /// <summary>
        /// 添加邮件订阅：地址已有时以 itemIds（逗号分隔的订阅项目ID）替换它原来订阅的项目
        /// </summary>
        bool AddMailSubscribes(MailSubscribeInfo mailSubscribe, string itemIds);

        /// <summary>
        /// 删除订阅人（逗号分隔的ID）及其订阅的项目
        /// </summary>
        bool DeleteMailSubcribes(string emailIds);

        /// <summary>
        /// 某邮件地址退订所有项目
        /// </summary>
        bool UnSubscribeAllByEmail(string email);

        /// <summary>
        /// 分页取得订阅人，按ID倒序
        /// </summary>
        IList<MailSubscribeInfo> GetListMailSubscribe(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 上一次 GetListMailSubscribe 的订阅人总数
        /// </summary>
        int GetTotalOfMailSubcribe();
    }
}
