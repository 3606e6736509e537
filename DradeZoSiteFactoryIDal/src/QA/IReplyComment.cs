using System.Collections.Generic;
using DradeZo.SiteFactory.Model.QA;

namespace DradeZo.SiteFactory.IDal.QA
{
    /// <summary>
    /// 回复评论数据访问接口
    /// </summary>
    public interface IReplyComment
    {
        /// <summary>
        /// 获取最大ID
        /// </summary>
        int GetMaxId();

        /// <summary>
        /// 添加
        /// </summary>
        bool Add(ReplyCommentInfo replyCommentInfo);

        /// <summary>
        /// 更新
        /// </summary>
        bool Update(ReplyCommentInfo replyCommentInfo);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(int id);

        /// <summary>
        /// 删除
        /// </summary>
        bool Delete(string arrayId);

        /// <summary>
        /// 获取回复列表下的点评ID
        /// </summary>
        string GetReplyCommentId(string replyId);

        /// <summary>
        /// 审核点评
        /// </summary>
        bool Review(int id, int status);

        /// <summary>
        /// 批量审核点评
        /// </summary>
        bool Review(string arrayId, int status);

        /// <summary>
        /// 返回一个实体对象
        /// </summary>
        ReplyCommentInfo GetReplyCommentById(int id);

        /// <summary>
        /// 返回一个实体列表
        /// </summary>
        IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows);

        /// <summary>
        /// 返回一个实体列表
        /// </summary>
        IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows, int status);

        /// <summary>
        /// 返回一个实体列表
        /// </summary>
        IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows, int replyId, int status);

        /// <summary>
        /// 返回一个实体列表
        /// </summary>
        IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows, int replyId, string categoryId, int status, int searchType, string searchKeyword, string beginDate, string endDate);

        /// <summary>
        /// 取得点评总数
        /// </summary>
        int GetTotalOfReplyComment();

        /// <summary>
        /// 取得点评总数
        /// </summary>
        int GetTotalOfReplyComment(int status);

        /// <summary>
        /// 取得点评总数
        /// </summary>
        int GetTotalOfReplyComment(int replyId, int status);

        /// <summary>
        /// 取得回复点评总数
        /// </summary>
        int GetTotalOfReplyComment(int replyId, int status, int searchType, string searchKeyword, string beginDate, string endDate);

        /// <summary>
        /// 删除会员自己发送的点评
        /// </summary>
        bool DeleteByUserName(string userName, int commentId);

        /// <summary>
        /// 修改会员的点评
        /// </summary>
        bool UpdateByUserName(ReplyCommentInfo commentInfo);

        /// <summary>
        /// 通过会员获取点评信息
        /// </summary>
        ReplyCommentInfo GetReplyCommentByUserName(string userName, int commentId);

        /// <summary>
        /// 会员点评列表
        /// </summary>
        IList<ReplyCommentInfo> GetReplyCommentListByUserName(string userName, int startRowIndexId, int maxNumberRows);
    }
}
