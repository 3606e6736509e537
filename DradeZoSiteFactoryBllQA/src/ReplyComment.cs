/*
 * Manages comments on replies through an IReplyComment instance and adjusts the commenter's points
 * whenever a comment's status changes. Add, Update, Delete and Review all go through
 * SetCommentPoint, which loads the stored comment and compares its status number with the new one.
 * A move to a lower number deducts BeDeleteCommentPoint, a move to a higher one grants
 * CommentPoint, and an unchanged status of 2 grants CommentPoint only on add. Deletion is scored
 * as a move to status 1. The member-centre methods take the user from PEContext.Current for every
 * operation.
 */
using System;
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Model.QA;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.UserManage;

namespace DradeZo.SiteFactory.Bll.QA
{
    /// <summary>
    /// 回复评论
    /// </summary>
    public sealed class ReplyComment
    {
        /// <summary>
        /// Static and readonly: one instance from DataAccess.CreateReplyComment is shared by all
        /// calls.
        /// </summary>
        private static readonly IReplyComment dal = DataAccess.CreateReplyComment();
        private ReplyComment() { }

        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(ReplyCommentInfo replyCommentInfo)
        {
            if (dal.Add(replyCommentInfo))
            {
                #region 积分
                // This runs after the insert, so the stored status equals the new one and only the
                // unchanged-status branch can apply. A comment added with status 2 earns
                // CommentPoint; any other status earns nothing.
                SetCommentPoint(replyCommentInfo.CommentID, replyCommentInfo.Status, "add");
                #endregion
                return true;
            }
            return false;
        }


        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(ReplyCommentInfo replyCommentInfo)
        {
            #region 积分
            // Scoring comes before the store update so the comparison uses the old status. For
            // example, changing 1 to 2 grants CommentPoint, and changing 2 to 1 deducts
            // BeDeleteCommentPoint.
            SetCommentPoint( replyCommentInfo.CommentID, replyCommentInfo.Status);
            #endregion
            return dal.Update(replyCommentInfo);
        }

        /// <summary>
        /// 通过ID删除记录
        /// </summary>
        public static bool Delete(int id)
        {
            // Deletion is scored as a move to status 1: a stored status above 1 costs
            // BeDeleteCommentPoint, and a stored status of exactly 1 changes nothing.
            SetCommentPoint(id, 1);
            return dal.Delete(id);
        }

        /// <summary>
        /// 通过ID删除记录
        /// </summary>
        public static bool Delete(string arrayId)
        {
            if (DataValidator.IsValidId(arrayId))
            {
                // Empty pieces are dropped. Each remaining id is scored one by one, then a single
                // batch delete runs with the original string.
                string[] strarrayId = arrayId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int i_qid;
                foreach (string s_qid in strarrayId)
                {
                    i_qid = DataConverter.CLng(s_qid);
                    SetCommentPoint(i_qid, 1);
                }
                return dal.Delete(arrayId);
            }
            return false;
        }

        /// <summary>
        /// 通过ReplyId删除记录
        /// </summary>
        public static bool DeleteByReplyId(string arrayId)
        {
            if (DataValidator.IsValidId(arrayId))
            {
                // The ids of the comments under the given replies come back as one string and go
                // through Delete(string), where they are validated again and each comment is
                // scored.
                string replyCommentId = GetReplyCommentId(arrayId);
                return Delete(replyCommentId);
            }
            return false;
        }

        /// <summary>
        /// 得到当前ReplyId下的评论Id
        /// </summary>
        public static string GetReplyCommentId(string replyId)
        {
            return dal.GetReplyCommentId(replyId);
        }

        /// <summary>
        /// 审核
        /// </summary>
        public static bool Review(int id, int status)
        {
            // Scored before the store change so the old status is compared with the new one.
            SetCommentPoint(id, status);
            return dal.Review(id, status);
        }

        /// <summary>
        /// 审核
        /// </summary>
        public static bool Review(string arrayId, int status)
        {
            // Same pattern as the batch delete: validate, score each parsed id against the new
            // status, then one store call with the original string.
            if (DataValidator.IsValidId(arrayId))
            {
                string[] strarrayId = arrayId.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int i_qid;
                foreach (string s_qid in strarrayId)
                {
                    i_qid = DataConverter.CLng(s_qid);
                    SetCommentPoint(i_qid, status);
                }
                return dal.Review(arrayId, status);
            }
            return false;
        }

        /// <summary>
        /// Uses an empty action, so when the status is unchanged no points are ever earned through
        /// this overload.
        /// </summary>
        private static void SetCommentPoint(int commentId, int status)
        {
            SetCommentPoint(commentId, status, string.Empty);
        }

        private static void SetCommentPoint(int commentId, int status, string action)
        {
            QAConfig qaConfig = SiteConfig.QAConfig;
            ReplyCommentInfo rc = GetReplyCommentById(commentId);
            // A comment that is not found (IsNull) leaves points untouched.
            if (!rc.IsNull)
            {
                // Statuses are compared as plain numbers. For example, stored 2 reviewed to 0
                // deducts BeDeleteCommentPoint, and stored 0 reviewed to 2 grants CommentPoint,
                // each only when its configured amount is positive.
                if (rc.Status > status )
                {
                    if (qaConfig.BeDeleteCommentPoint > 0)
                    {
                        string remark = StringHelper.GetGlobalString("QAResource", "BLL_RComment_SetCommentPoint_BeDeleteComment").Replace("{$CommentID}", rc.CommentID.ToString()).Replace("{$BeDeleteCommentPoint}", qaConfig.BeDeleteCommentPoint.ToString());
                        SetQAPoint(rc.UserName, 1, qaConfig.BeDeleteCommentPoint, remark);
                    }
                }
                else if (rc.Status < status)
                {
                    if (qaConfig.CommentPoint > 0)
                    {
                        string remark = StringHelper.GetGlobalString("QAResource", "BLL_RComment_SetCommentPoint_CommentPoint").Replace("{$CommentPoint}", qaConfig.CommentPoint.ToString());
                        SetQAPoint(rc.UserName, 0, qaConfig.CommentPoint, remark);
                    }
                }
                else
                {
                    // With the status unchanged, CommentPoint is earned only when the status is 2
                    // and the action equals "add", compared ignoring case.
                    if (status == 2)
                    {
                        if (string.Compare(action, "add", true) == 0 && qaConfig.CommentPoint > 0)
                        {
                            string remark = StringHelper.GetGlobalString("QAResource", "BLL_RComment_SetCommentPoint_CommentPoint").Replace("{$CommentPoint}", qaConfig.CommentPoint.ToString());
                            SetQAPoint(rc.UserName, 0, qaConfig.CommentPoint, remark);
                        }
                       }
                }
            }
        }

        /// <summary>
        /// Same credit/debit rule as the question scorer, but the log type is always
        /// ReplyCommentDecuceMark and the inputer is always "System".
        /// </summary>
        private static void SetQAPoint(string userName, int type, int point, string remark)
        {
            if (type == 0)
            {
                Users.AddQAPoint(point, DataSecurity.FilterBadChar(userName));
            }
            else
            {
                Users.MinusQAPoint(point, DataSecurity.FilterBadChar(userName));
                // Users gets the positive amount, while the log keeps the deduction as a negative
                // number, for example -3 for 3 points.
                point = -point;
            }

            PointLogInfo log = new PointLogInfo();
            log.UserName = userName;
            log.Type = QAPointLog.ReplyCommentDecuceMark;
            log.Point = point;
            log.Remark = remark;
            log.Inputer = "System";
            log.LogTime = DateTime.Now;
            log.IP = PEContext.Current.UserHostAddress;
            PointLog.Add(log);
        }

        /// <summary>
        /// 得到回复评论信息
        /// </summary>
        public static ReplyCommentInfo GetReplyCommentById(int id)
        {
            return dal.GetReplyCommentById(id);
        }

        /// <summary>
        /// 分页获取回复评论信息列表
        /// </summary>
        public static IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            return dal.GetList(startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 根据不同状况获取回复评论列表
        /// </summary>
        public static IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows, int status)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, status);
        }

        /// <summary>
        /// 分页获取回复评论信息列表
        /// </summary>
        public static IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows, int replyId, int status)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, replyId, status);
        }

        /// <summary>
        /// 评论搜索
        /// </summary>
        public static IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows, int replyId, string categoryId, int status, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, replyId, categoryId, status, searchType, searchKeyword, beginDate, endDate);
        }

        /// <summary>
        /// 得到回复评论总记录
        /// </summary>
        public static int GetTotalOfReplyComment()
        {
            return dal.GetTotalOfReplyComment();
        }

        /// <summary>
        /// 得到指定状态的回复评论总记录
        /// </summary>
        public static int GetTotalOfReplyComment(int status)
        {
            return dal.GetTotalOfReplyComment(status);
        }

        /// <summary>
        /// 得到指定回复ID 以及 状态的回复评论总记录
        /// </summary>
        public static int GetTotalOfReplyComment(int replyId, int status)
        {
            return dal.GetTotalOfReplyComment(replyId, status);
        }

        /// <summary>
        /// 评论列表
        /// </summary>
        public static int GetTotalOfReplyComment(int replyId, string categoryId, int status, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            return dal.GetTotalOfReplyComment(replyId, status, searchType, searchKeyword, beginDate, endDate);
        }

        #region 会员中心用=================================

        /// <summary>
        /// 获取回复评论信息记录的信息列表。
        /// </summary>
        /// <returns>分页后的回复评论信息记录信息列表</returns>
        public static IList<ReplyCommentInfo> GetReplyCommentListByUserName(int startRowIndexId, int maxNumberRows)
        {
            string userName = PEContext.Current.User.UserName;
            return dal.GetReplyCommentListByUserName(userName, startRowIndexId, maxNumberRows);
        }

        /// <summary>
        /// 删除评论数据
        /// </summary>
        public static bool DeleteByUserName(int commentId)
        {
            // The current user's name is sent to the store with the id; no point handling happens
            // on this path, unlike Delete.
            return dal.DeleteByUserName(PEContext.Current.User.UserName, commentId);
        }

        /// <summary>
        /// 更新评论数据
        /// </summary>
        public static bool UpdateByUserName(ReplyCommentInfo commentInfo)
        {
            // Whatever name the caller set is overwritten, so the update is always made under the
            // current user's name.
            commentInfo.UserName = PEContext.Current.User.UserName;

            return dal.UpdateByUserName(commentInfo);
        }

        /// <summary>
        /// 得到回复评论信息
        /// </summary>
        public static ReplyCommentInfo GetReplyCommentByUserName(int commentId)
        {
            // The lookup is made under the current user's name together with the id, so the result
            // depends on that user as well as on commentId.
            return dal.GetReplyCommentByUserName(PEContext.Current.User.UserName, commentId);
        }
        #endregion
    }

}
