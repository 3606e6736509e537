using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.ServiceCenter;

namespace DradeZo.SiteFactory.IDal.ServiceCenter
{
    /// <summary>
    /// 客户服务中心问题的数据访问接口
    /// </summary>
    public interface IQuestion
    {
        /// <summary>
        /// 添加
        /// </summary>
        bool Add(QuestionInfo info);

        /// <summary>
        /// 添加问题的自定义字段
        /// </summary>
        bool AddQuestionOption(QuestionInfo info);

        /// <summary>
        /// 更新问题的自定义字段，没有时添加
        /// </summary>
        bool UpdateQuestionOption(QuestionInfo info);

        /// <summary>
        /// 获取最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 客户服务中心的问题列表
        /// </summary>
        IList<QuestionInfo> GetListByServiceCenter(int startRowIndex, int maximumRows, int showType, int searchType, string keyword);

        /// <summary>
        /// 上一次列表的记录总数
        /// </summary>
        int GetTotalByServiceCenter();

        /// <summary>
        /// 根据ID获取问题，没有时以 true 构造
        /// </summary>
        QuestionInfo GetInfoById(int questionId);

        /// <summary>
        /// 问题的自定义字段
        /// </summary>
        DataTable GetQuestionOptionById(int questionId);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(int questionId);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string questionIdList);

        /// <summary>
        /// 删除问题的自定义字段
        /// </summary>
        void DeleteOptionTextByQuestionId(string questionIdList);

        /// <summary>
        /// 删除问题的自定义字段
        /// </summary>
        void DeleteOptionTextByQuestionId(int questionId);

        /// <summary>
        /// 保存问题的类型、级别、公开与解决状态
        /// </summary>
        bool SaveQuestionSetting(int questionId, int typeId, int levelId, bool isPublic, bool isSolved);

        /// <summary>
        /// 上一次统计的记录总数
        /// </summary>
        int GetTotalOfQuestion();

        /// <summary>
        /// 按提问人统计问题
        /// </summary>
        DataTable GetQuestionStatistic(int startRowIndex, int maximumRows);

        /// <summary>
        /// 上一次超时回复统计的记录总数
        /// </summary>
        int GetOverTimeReplyStatisticCount();

        /// <summary>
        /// 超时回复统计
        /// </summary>
        DataTable GetOverTimeReplyStatistic(int startRowIndex, int maximumRows, int minute);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(int questionId, string replyCreator, DateTime time);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(int questionId, string lastReplyCreator, DateTime lastReplyTime, bool isPublic, bool isSolved, int levelId, string adminName);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(QuestionInfo info);

        /// <summary>
        /// 设置是否已评级
        /// </summary>
        void SetGrade(int questionId, bool isGrade);

        /// <summary>
        /// 当前管理员关注问题
        /// </summary>
        void AddFavorite(int questionId);

        /// <summary>
        /// 取消当前管理员对所选问题的关注
        /// </summary>
        bool DeleteFavorites(string questionIdList);

        /// <summary>
        /// 删除所选问题的关注记录
        /// </summary>
        void DeleteFavoriteById(string questionIdList);

        /// <summary>
        /// 管理员是否已关注问题
        /// </summary>
        bool ExistsFavorite(int questionId, int adminId);

        /// <summary>
        /// 把所选问题转到另一问题类型
        /// </summary>
        bool ChangeQuestionType(int typeID, string questionID);

        /// <summary>
        /// 会员未解决问题占用的站点币
        /// </summary>
        int GetInUserPointByUserName(string username);

        /// <summary>
        /// 提问人继续提问、尚未回复的问题数
        /// </summary>
        int GetUserReplyJustNow();

        /// <summary>
        /// 最近受理问题的管理员
        /// </summary>
        string GetLastAdminName();

        /// <summary>
        /// 当前会员的问题列表
        /// </summary>
        IList<QuestionInfo> GetListByUser(int startRowIndex, int maximumRows, int showType, int searchType, string keyword);

        /// <summary>
        /// 知识库（公开且已解决的问题）
        /// </summary>
        IList<QuestionInfo> GetKnowledgeList(int startRowIndex, int maximumRows, int typeId, int searchType, string keyword);

        /// <summary>
        /// 当前会员未解决、最后由管理员回复的问题数
        /// </summary>
        int GetAdminReplyJustNow();
    }
}
