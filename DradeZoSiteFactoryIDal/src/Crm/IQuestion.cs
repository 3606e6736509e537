using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.IDal.Crm
{
    /// <summary>
    /// 客户服务中心问题的数据访问接口
    /// </summary>
    public interface IQuestion
    {
        /// <summary>
        /// 添加问题（ID 由调用方给出）
        /// </summary>
        bool Add(QuestionInfo info);

        /// <summary>
        /// 更新问题
        /// </summary>
        bool Update(QuestionInfo info);

        /// <summary>
        /// 提问人继续提问后记下最后回复人与时间
        /// </summary>
        bool Update(int questionId, string replyCreator, DateTime replyTime);

        /// <summary>
        /// 管理员回复后记下最后回复人与时间、回复/公开/解决状态与难度积分
        /// </summary>
        bool Update(int questionId, string replyCreator, DateTime replyTime, bool isReply, bool isPublic, bool isSolved, int score);

        /// <summary>
        /// 更新提问时间
        /// </summary>
        bool UpdateCreateTime(DateTime createTime, int questionId);

        /// <summary>
        /// 保存问题的类型、难度积分、公开与解决状态
        /// </summary>
        bool SaveQuestionSetting(int questionId, int typeId, int score, bool isPublic, bool isSolved);

        /// <summary>
        /// 删除问题及其关注记录
        /// </summary>
        bool Delete(int questionId);

        /// <summary>
        /// 获取最大问题ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 根据ID获取问题，没有时 IsNull 为 true
        /// </summary>
        QuestionInfo GetQuestionById(int questionId);

        /// <summary>
        /// 会员可用的站点币：会员的站点币减去其未解决问题占用的
        /// </summary>
        int GetUserPointByUserName(string userName);

        /// <summary>
        /// 管理员关注问题
        /// </summary>
        void AddFavorite(int questionId, int adminId);

        /// <summary>
        /// 会员未解决、最后由别人回复的问题数
        /// </summary>
        int GetAdminReplyJustNow(string userName);

        /// <summary>
        /// 会员的问题：searchType 1 已回复未解决、2 已解决、3 标题含 keyword
        /// </summary>
        IList<QuestionInfo> GetListByUser(int startRowIndex, int maximumRows, int searchType, string keyword, string userName);

        /// <summary>
        /// 知识库（公开且已解决的问题）：searchType 1 标题含 keyword、2 类型ID为 keyword
        /// </summary>
        IList<QuestionInfo> GetKnowledgeList(int startRowIndex, int maximumRows, int searchType, string keyword);

        /// <summary>
        /// 上一次列表的记录总数
        /// </summary>
        int GetTotal();

        /// <summary>
        /// 按提问人统计：QuestionCreator、QuestionCount、IsReply（已回复数）、IsSolved（已解决数）
        /// </summary>
        DataTable GetQuestionStatistic();

        /// <summary>
        /// 超时回复统计：提问（或继续提问）后超过 minute 分钟才有别人回复的次数，按问题列出
        /// </summary>
        DataTable GetOverTimeReplyStatistic(int minute);
    }
}
