using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.Bll.Crm
{
    /// <summary>
    /// 问题的回复
    /// </summary>
    public sealed class Reply
    {
        private static readonly IReply dal = DataAccess.CreateReply();

        private Reply()
        {
        }

        /// <summary>
        /// 添加回复
        /// </summary>
        public static bool Add(ReplyInfo info)
        {
            return dal.Add(info);
        }

        /// <summary>
        /// 更新回复
        /// </summary>
        public static bool Update(ReplyInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 删除回复
        /// </summary>
        public static bool DeleteById(int replyId)
        {
            return dal.DeleteById(replyId);
        }

        /// <summary>
        /// 删除问题的全部回复
        /// </summary>
        public static bool DeleteByQuestionId(int questionId)
        {
            return dal.DeleteByQuestionId(questionId);
        }

        /// <summary>
        /// 获取最大回复ID
        /// </summary>
        public static int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 根据ID获取回复
        /// </summary>
        public static ReplyInfo GetReplyById(int replyId)
        {
            return dal.GetReplyById(replyId);
        }

        /// <summary>
        /// 问题的最后一条回复
        /// </summary>
        public static ReplyInfo GetLastReplyById(int questionId)
        {
            return dal.GetLastReplyById(questionId);
        }

        /// <summary>
        /// 问题的回复，按时间先后
        /// </summary>
        public static IList<ReplyInfo> GetReplyListByQuestionId(int questionId)
        {
            return dal.GetReplyListByQuestionId(questionId);
        }

        /// <summary>
        /// 是否有提问人以外的人回复过
        /// </summary>
        public static bool HasOtherReplyer(int questionId)
        {
            return dal.HasOtherReplyer(questionId);
        }

        /// <summary>
        /// 按回复人统计回复
        /// </summary>
        public static DataTable GetReplyStatistic()
        {
            return dal.GetReplyStatistic();
        }
    }
}
