using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.SqlServerDal.Contents
{
    /// <summary>
    /// 数据访问类:评论（PE_Comment；会员的头像、积分与注册时间取自 PE_Users）
    /// </summary>
    public class Comment : IComment
    {
        #region Init

        private const string SelectSql = "SELECT C.*, U.UserFace, U.FaceWidth, U.FaceHeight, U.UserExp, U.PassedItems, U.RegTime "
            + "FROM PE_Comment C LEFT JOIN PE_Users U ON C.UserID = U.UserID AND C.UserID > 0";

        private int m_Total;

        #endregion

        #region IComment 成员

        public CommentInfo GetCommentInfo(int commentId)
        {
            IList<CommentInfo> list = GetList(SelectSql + " WHERE C.CommentID = @CommentID", new Parameters("@CommentID", DbType.Int32, commentId));
            return list.Count > 0 ? list[0] : new CommentInfo(true);
        }

        public bool Update(CommentInfo commentInfo)
        {
            var parameters = new Parameters("@CommentID", DbType.Int32, commentInfo.CommentId);
            parameters.AddInParameter("@CommentTitle", DbType.String, commentInfo.CommentTitle);
            parameters.AddInParameter("@Content", DbType.String, commentInfo.Content);
            parameters.AddInParameter("@Score", DbType.Int32, commentInfo.Score);
            parameters.AddInParameter("@Email", DbType.String, commentInfo.Email);
            parameters.AddInParameter("@UserName", DbType.String, commentInfo.UserName);
            parameters.AddInParameter("@IsPrivate", DbType.Boolean, commentInfo.IsPrivate);
            return DBHelper.ExecuteSql("UPDATE PE_Comment SET CommentTitle = @CommentTitle, [Content] = @Content, Score = @Score, Email = @Email, "
                + "UserName = @UserName, IsPrivate = @IsPrivate WHERE CommentID = @CommentID", parameters);
        }

        public bool Reply(CommentInfo commentInfo)
        {
            var parameters = new Parameters("@CommentID", DbType.Int32, commentInfo.CommentId);
            parameters.AddInParameter("@Reply", DbType.String, commentInfo.Reply);
            parameters.AddInParameter("@ReplyAdmin", DbType.String, commentInfo.ReplyAdmin);
            parameters.AddInParameter("@ReplyDatetime", DbType.DateTime, commentInfo.ReplyDateTime);
            parameters.AddInParameter("@ReplyIsPrivate", DbType.Boolean, commentInfo.ReplyIsPrivate);
            return DBHelper.ExecuteSql("UPDATE PE_Comment SET Reply = @Reply, ReplyAdmin = @ReplyAdmin, ReplyDatetime = @ReplyDatetime, "
                + "ReplyIsPrivate = @ReplyIsPrivate WHERE CommentID = @CommentID", parameters);
        }

        public bool Delete(int commentId)
        {
            CommentInfo commentInfo = GetCommentInfo(commentId);
            bool result = DBHelper.ExecuteSql("DELETE FROM PE_Comment WHERE CommentID = @CommentID", new Parameters("@CommentID", DbType.Int32, commentId));
            UpdateCommentCount(commentInfo.GeneralId);
            return result;
        }

        public bool SetStatus(int commentId, bool status)
        {
            var parameters = new Parameters("@CommentID", DbType.Int32, commentId);
            parameters.AddInParameter("@Status", DbType.Boolean, status);
            bool result = DBHelper.ExecuteSql("UPDATE PE_Comment SET Status = @Status WHERE CommentID = @CommentID", parameters);
            UpdateCommentCount(GetCommentInfo(commentId).GeneralId);
            return result;
        }

        public bool SetElite(int commentId, bool isElite)
        {
            var parameters = new Parameters("@CommentID", DbType.Int32, commentId);
            parameters.AddInParameter("@IsElite", DbType.Boolean, isElite);
            return DBHelper.ExecuteSql("UPDATE PE_Comment SET IsElite = @IsElite WHERE CommentID = @CommentID", parameters);
        }

        public IList<CommentInfo> GetList(int startRowIndexId, int maxNumberRows, int generalId, int listType)
        {
            var parameters = new Parameters();
            string where = GetWhere(parameters, generalId, listType);
            m_Total = DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_Comment C WHERE " + where, parameters));
            return GetList(SelectSql + " WHERE " + where + " AND C.CommentID NOT IN (SELECT TOP " + startRowIndexId
                + " C.CommentID FROM PE_Comment C WHERE " + where + " ORDER BY C.CommentID DESC) ORDER BY C.CommentID DESC", parameters, maxNumberRows);
        }

        public int GetTotal()
        {
            return m_Total;
        }

        public int GetCountByStatus(int listType)
        {
            var parameters = new Parameters();
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_Comment C WHERE " + GetWhere(parameters, 0, listType), parameters));
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 内容 generalId（0 为所有内容）的评论的条件；listType 1 已审核，2 未审核，其余为全部
        /// </summary>
        private static string GetWhere(Parameters parameters, int generalId, int listType)
        {
            string where = "1 = 1";
            if (generalId > 0)
            {
                where += " AND C.GeneralID = @GeneralID";
                parameters.AddInParameter("@GeneralID", DbType.Int32, generalId);
            }
            if (listType == 1 || listType == 2)
            {
                where += " AND C.Status = @Status";
                parameters.AddInParameter("@Status", DbType.Boolean, listType == 1);
            }
            return where;
        }

        /// <summary>
        /// 重算内容的已审核与未审核评论数
        /// </summary>
        private static void UpdateCommentCount(int generalId)
        {
            DBHelper.ExecuteSql("UPDATE PE_CommonModel SET "
                + "CommentAudited = (SELECT COUNT(*) FROM PE_Comment WHERE PE_Comment.GeneralID = PE_CommonModel.GeneralID AND Status = 1), "
                + "CommentUnAudited = (SELECT COUNT(*) FROM PE_Comment WHERE PE_Comment.GeneralID = PE_CommonModel.GeneralID AND Status = 0) "
                + "WHERE GeneralID = @GeneralID", new Parameters("@GeneralID", DbType.Int32, generalId));
        }

        private static IList<CommentInfo> GetList(string strSql, Parameters parameters)
        {
            return GetList(strSql, parameters, int.MaxValue);
        }

        private static IList<CommentInfo> GetList(string strSql, Parameters parameters, int maxNumberRows)
        {
            IList<CommentInfo> list = new List<CommentInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parameters))
            {
                while (list.Count < maxNumberRows && rdr.Read())
                {
                    var info = new CommentInfo();
                    info.CommentId = rdr.GetInt32("CommentID");
                    info.GeneralId = rdr.GetInt32("GeneralID");
                    info.TopicId = rdr.GetInt32("TopicID");
                    info.NodeId = rdr.GetInt32("NodeID");
                    info.CommentTitle = rdr.GetString("CommentTitle");
                    info.Content = rdr.GetString("Content");
                    info.Face = rdr.GetString("Face");
                    info.UpdateDateTime = rdr.GetDateTime("UpdateDateTime");
                    info.Position = rdr.GetInt32("Position");
                    info.Status = rdr.GetBoolean("Status");
                    info.Agree = rdr.GetInt32("Agree");
                    info.Oppose = rdr.GetInt32("Oppose");
                    info.Neutral = rdr.GetInt32("Neutral");
                    info.Score = rdr.GetInt32("Score");
                    info.IP = rdr.GetString("IP");
                    info.IsElite = rdr.GetBoolean("IsElite");
                    info.IsPrivate = rdr.GetBoolean("IsPrivate");
                    info.UserId = rdr.GetInt32("UserID");
                    info.UserName = rdr.GetString("UserName");
                    info.ReplyUserName = info.UserName;
                    info.Email = rdr.GetString("Email");
                    info.Reply = rdr.GetString("Reply");
                    info.ReplyAdmin = rdr.GetString("ReplyAdmin");
                    info.ReplyDateTime = rdr.GetNullableDateTime("ReplyDatetime");
                    info.ReplyIsPrivate = rdr.GetBoolean("ReplyIsPrivate");
                    info.UserFace = rdr.GetString("UserFace");
                    info.FaceWidth = rdr.GetInt32("FaceWidth");
                    info.FaceHeight = rdr.GetInt32("FaceHeight");
                    info.UserExp = rdr.GetInt32("UserExp");
                    info.PassedItems = rdr.GetInt32("PassedItems");
                    info.UserRegTime = rdr.GetNullableDateTime("RegTime");
                    list.Add(info);
                }
            }
            return list;
        }

        #endregion
    }
}
