using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.IDal.Crm
{
    /// <summary>
    /// 问题回复的数据访问接口
    /// </summary>
    public interface IReply
    {
        /// <summary>
        /// 添加回复（ID 由调用方给出）
        /// </summary>
        bool Add(ReplyInfo info);

        /// <summary>
        /// 更新回复
        /// </summary>
        bool Update(ReplyInfo info);

        /// <summary>
        /// 删除回复
        /// </summary>
        bool DeleteById(int replyId);

        /// <summary>
        /// 删除问题的全部回复
        /// </summary>
        bool DeleteByQuestionId(int questionId);

        /// <summary>
        /// 获取最大回复ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 根据ID获取回复，没有时 IsNull 为 true
        /// </summary>
        ReplyInfo GetReplyById(int replyId);

        /// <summary>
        /// 问题的最后一条回复，没有时 IsNull 为 true
        /// </summary>
        ReplyInfo GetLastReplyById(int questionId);

        /// <summary>
        /// 问题的回复，按时间先后
        /// </summary>
        IList<ReplyInfo> GetReplyListByQuestionId(int questionId);

        /// <summary>
        /// 是否有提问人以外的人回复过
        /// </summary>
        bool HasOtherReplyer(int questionId);

        /// <summary>
        /// 按回复人（提问人除外）统计：ReplyCreator、QuestionCount（回复过的问题数）、ReplyCount
        /// </summary>
        DataTable GetReplyStatistic();
    }
}
