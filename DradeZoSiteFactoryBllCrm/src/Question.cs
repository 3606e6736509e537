using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.Bll.Crm
{
    /// <summary>
    /// 客户服务中心的问题
    /// </summary>
    public sealed class Question
    {
        private static readonly IQuestion dal = DataAccess.CreateQuestion();

        private Question()
        {
        }

        /// <summary>
        /// 添加问题
        /// </summary>
        public static bool Add(QuestionInfo info)
        {
            return dal.Add(info);
        }

        /// <summary>
        /// 更新问题
        /// </summary>
        public static bool Update(QuestionInfo info)
        {
            return dal.Update(info);
        }

        /// <summary>
        /// 提问人继续提问后记下最后回复人与时间
        /// </summary>
        public static bool Update(int questionId, string replyCreator, DateTime replyTime)
        {
            return dal.Update(questionId, replyCreator, replyTime);
        }

        /// <summary>
        /// 管理员回复后记下最后回复人与时间、回复/公开/解决状态与难度积分
        /// </summary>
        public static bool Update(int questionId, string replyCreator, DateTime replyTime, bool isReply, bool isPublic, bool isSolved, int score)
        {
            return dal.Update(questionId, replyCreator, replyTime, isReply, isPublic, isSolved, score);
        }

        /// <summary>
        /// 更新提问时间
        /// </summary>
        public static bool UpdateCreateTime(DateTime createTime, int questionId)
        {
            return dal.UpdateCreateTime(createTime, questionId);
        }

        /// <summary>
        /// 保存问题的类型、难度积分、公开与解决状态
        /// </summary>
        public static bool SaveQuestionSetting(int questionId, int typeId, int score, bool isPublic, bool isSolved)
        {
            return dal.SaveQuestionSetting(questionId, typeId, score, isPublic, isSolved);
        }

        /// <summary>
        /// 删除问题
        /// </summary>
        public static bool Delete(int questionId)
        {
            return dal.Delete(questionId);
        }

        /// <summary>
        /// 获取最大问题ID
        /// </summary>
        public static int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 根据ID获取问题
        /// </summary>
        public static QuestionInfo GetQuestionById(int questionId)
        {
            return dal.GetQuestionById(questionId);
        }

        /// <summary>
        /// 会员可用于提问的站点币
        /// </summary>
        public static int GetUserPointByUserName(string userName)
        {
            return dal.GetUserPointByUserName(userName);
        }

        /// <summary>
        /// 当前管理员关注问题
        /// </summary>
        public static void AddFavorite(int questionId)
        {
            dal.AddFavorite(questionId, PEContext.Current.Admin.AdministratorInfo.AdminId);
        }

        /// <summary>
        /// 当前会员未解决、最后由管理员回复的问题数
        /// </summary>
        public static int GetAdminReplyJustNow()
        {
            return dal.GetAdminReplyJustNow(PEContext.Current.User.UserName);
        }

        /// <summary>
        /// 会员的问题：searchType 0 全部、1 已回复、2 已解决、3 标题含 keyword
        /// </summary>
        public static IList<QuestionInfo> GetListByUser(int startRowIndex, int maximumRows, int searchType, string keyword, string userName)
        {
            return dal.GetListByUser(startRowIndex, maximumRows, searchType, keyword, userName);
        }

        /// <summary>
        /// 会员问题列表的记录总数
        /// </summary>
        public static int GetTotalByUser(int searchType, string keyword, string userName)
        {
            return dal.GetTotal();
        }

        /// <summary>
        /// 知识库：searchType 0 全部、1 标题含 keyword、2 类型ID为 keyword
        /// </summary>
        public static IList<QuestionInfo> GetKnowledgeList(int startRowIndex, int maximumRows, int searchType, string keyword)
        {
            return dal.GetKnowledgeList(startRowIndex, maximumRows, searchType, keyword);
        }

        /// <summary>
        /// 知识库的记录总数
        /// </summary>
        public static int GetTotalOfKnowledge(int searchType, string keyword)
        {
            return dal.GetTotal();
        }

        /// <summary>
        /// 按提问人统计问题
        /// </summary>
        public static DataTable GetQuestionStatistic()
        {
            return dal.GetQuestionStatistic();
        }

        /// <summary>
        /// 超过 minute 分钟才回复的统计
        /// </summary>
        public static DataTable GetOverTimeReplyStatistic(int minute)
        {
            return dal.GetOverTimeReplyStatistic(minute);
        }
    }
}
