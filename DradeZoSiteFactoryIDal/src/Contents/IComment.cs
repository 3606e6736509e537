using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.IDal.Contents
{
    /// <summary>
    /// 评论数据访问接口
    /// </summary>
    public interface IComment
    {
        /// <summary>
        /// 取得评论（会员的评论带会员的头像、积分与注册时间）；没有时 IsNull 为 true
        /// </summary>
        CommentInfo GetCommentInfo(int commentId);

        /// <summary>
        /// 修改评论的标题、内容、评分、电子邮件、发表者与悄悄话
        /// </summary>
        bool Update(CommentInfo commentInfo);

        /// <summary>
        /// 写入管理员的回复
        /// </summary>
        bool Reply(CommentInfo commentInfo);

        bool Delete(int commentId);

        /// <summary>
        /// 审核或取消审核，并重算内容的已审核与未审核评论数
        /// </summary>
        bool SetStatus(int commentId, bool status);

        bool SetElite(int commentId, bool isElite);

        /// <summary>
        /// 分页取得内容的评论（generalId 为 0 时为所有评论）；listType 0 全部，1 已审核，2 未审核；之后 GetTotal 为总数
        /// </summary>
        IList<CommentInfo> GetList(int startRowIndexId, int maxNumberRows, int generalId, int listType);

        int GetTotal();

        /// <summary>
        /// 评论数；listType 0 全部，1 已审核，2 未审核
        /// </summary>
        int GetCountByStatus(int listType);
    }
}
