using System.Collections.Generic;
using DradeZo.SiteFactory.Model.QA;

namespace DradeZo.SiteFactory.IDal.QA
{
    /// <summary>
    /// 回复数据访问接口
    /// </summary>
    public interface IReplyManage
    {
        /// <summary>
        /// 获取最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 增加一个回复对象实体
        /// </summary>
        bool Add(ReplyInfo replyInfo);

        /// <summary>
        /// 更新一个回复对象实体
        /// </summary>
        bool Update(ReplyInfo replyInfo);

        /// <summary>
        /// 删除一个或多个回复
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string arrayId);

        /// <summary>
        /// 获取ReplyId
        /// </summary>
        string GetReplyId(string questionId);

        /// <summary>
        /// 审核
        /// </summary>
        bool Review(int id, int status);

        /// <summary>
        /// 审核
        /// </summary>
        bool Review(string arrayId, int status);

        /// <summary>
        /// Only this reply's row changes.
        /// </summary>
        bool SetTheBestAnswer(int id, bool isBest, string replyComment);

        /// <summary>
        /// 判断问答是否存在已通过的回复
        /// </summary>
        bool ExistBestAnswerQuestion(string arrayId);

        /// <summary>
        /// 获取回复对象实体
        /// </summary>
        ReplyInfo GetReplyById(int id);

        /// <summary>
        /// 获取ReplyById
        /// </summary>
        ReplyInfo GetReplyById(int id, string userName);

        /// <summary>
        /// 获取已采纳的回复对象实体
        /// </summary>
        ReplyInfo GetBestReplyInfoByReplyId(int replyId);

        /// <summary>
        /// 返回回复对象实体列表
        /// </summary>
        IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 分页获取列表
        /// </summary>
        IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows, int status);

        /// <summary>
        /// 分页获取列表
        /// </summary>
        IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows, int questionId, int status);

        /// <summary>
        /// 分页获取列表
        /// </summary>
        IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows, int questionId, string categoryId, int status, int searchType, string searchKeyword, string beginDate, string endDate);

        /// <summary>
        /// 获取回复总数
        /// </summary>
        int GetTotalOfReply();

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfReply(int status);

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfReply(int questionId, int status);

        /// <summary>
        /// 上一次获取列表的记录总数
        /// </summary>
        int GetTotalOfReply(int questionId, int status, int searchType, string searchKeyword, string beginDate, string endDate);

        /// <summary>
        /// 获取指定问题的已采纳的回复对象实体
        /// </summary>
        ReplyInfo GetBestReplyInfoByQuestionId(int questionId);

        /// <summary>
        /// 获取会员最近回复
        /// </summary>
        IList<ReplyInfo> GetReplyListByUserName(string userName, int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 查询是否可以重复回复
        /// </summary>
        bool GetReplyViewsByIDAndName(int questionId, string userName);
    }
}
