using System;
using System.Collections.Generic;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.Bll.Contents
{
    /// <summary>
    /// 评论：修改、审核、推荐为精华、管理员回复与列表
    /// </summary>
    public sealed class Comment
    {
        private Comment() { }

        private static readonly IComment dal = DataAccess.CreateComment();

        /// <summary>
        /// 取得评论；没有时 IsNull 为 true
        /// </summary>
        public static CommentInfo GetCommentInfo(int commentId)
        {
            return dal.GetCommentInfo(commentId);
        }

        /// <summary>
        /// 修改评论
        /// </summary>
        public static bool Update(CommentInfo commentInfo)
        {
            return dal.Update(commentInfo);
        }

        /// <summary>
        /// 当前管理员回复评论，回复时间为现在
        /// </summary>
        public static bool AdministratorReply(CommentInfo commentInfo)
        {
            commentInfo.ReplyAdmin = PEContext.Current.Admin.AdminName;
            commentInfo.ReplyDateTime = DateTime.Now;
            return dal.Reply(commentInfo);
        }

        /// <summary>
        /// 删除评论
        /// </summary>
        public static bool Delete(int commentId)
        {
            return dal.Delete(commentId);
        }

        /// <summary>
        /// 审核（status 为 true）或取消审核
        /// </summary>
        public static bool SetStatus(int commentId, bool status)
        {
            return dal.SetStatus(commentId, status);
        }

        /// <summary>
        /// 设为或取消精华
        /// </summary>
        public static bool Elite(int commentId, bool isElite)
        {
            return dal.SetElite(commentId, isElite);
        }

        /// <summary>
        /// 内容的评论，分页；listType 0 全部，1 已审核，2 未审核
        /// </summary>
        public static IList<CommentInfo> GetList(int startRowIndexId, int maxNumberRows, int generalId, int listType)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, generalId, listType);
        }

        /// <summary>
        /// 上一次 GetList 的评论总数
        /// </summary>
        public static int GetTotalOfCommentInfo()
        {
            return dal.GetTotal();
        }

        /// <summary>
        /// 评论数；listType 0 全部，1 已审核，2 未审核
        /// </summary>
        public static int GetCountByStatus(int listType)
        {
            return dal.GetCountByStatus(listType);
        }
    }
}
