using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    /// <summary>
    /// 问题的回复（PE_SC_Reply）的数据访问；提问人自己的回复为继续提问
    /// </summary>
    public class Reply : IReply
    {
        #region IReply 成员

        public bool Add(ReplyInfo info)
        {
            return DBHelper.ExecuteSql("INSERT INTO PE_SC_Reply (ID, QuestionID, ReplyCreator, ReplyTime, ReplyContent) VALUES (@ID, @QuestionID, @ReplyCreator, @ReplyTime, @ReplyContent)", GetParameters(info));
        }

        public bool Update(ReplyInfo info)
        {
            return DBHelper.ExecuteSql("UPDATE PE_SC_Reply SET QuestionID = @QuestionID, ReplyCreator = @ReplyCreator, ReplyTime = @ReplyTime, ReplyContent = @ReplyContent WHERE ID = @ID", GetParameters(info));
        }

        public bool DeleteById(int replyId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_SC_Reply WHERE ID = @ID", new Parameters("@ID", DbType.Int32, replyId));
        }

        public bool DeleteByQuestionId(int questionId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_SC_Reply WHERE QuestionID = @QuestionID", new Parameters("@QuestionID", DbType.Int32, questionId));
        }

        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SC_Reply", "ID");
        }

        public ReplyInfo GetReplyById(int replyId)
        {
            return GetReply("SELECT * FROM PE_SC_Reply WHERE ID = @ID", replyId);
        }

        public ReplyInfo GetLastReplyById(int questionId)
        {
            return GetReply("SELECT TOP 1 * FROM PE_SC_Reply WHERE QuestionID = @ID ORDER BY ReplyTime DESC, ID DESC", questionId);
        }

        public IList<ReplyInfo> GetReplyListByQuestionId(int questionId)
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_SC_Reply WHERE QuestionID = @QuestionID ORDER BY ReplyTime, ID", new Parameters("@QuestionID", DbType.Int32, questionId), 0, 0, ReplyFromrdr, out total);
        }

        public bool HasOtherReplyer(int questionId)
        {
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_SC_Reply R INNER JOIN PE_SC_Question Q ON Q.ID = R.QuestionID WHERE R.QuestionID = @QuestionID AND R.ReplyCreator <> Q.QuestionCreator", new Parameters("@QuestionID", DbType.Int32, questionId));
        }

        public DataTable GetReplyStatistic()
        {
            return DBHelper.ExecuteDataSetSql("SELECT R.ReplyCreator, COUNT(DISTINCT R.QuestionID) AS QuestionCount, COUNT(*) AS ReplyCount FROM PE_SC_Reply R INNER JOIN PE_SC_Question Q ON Q.ID = R.QuestionID WHERE R.ReplyCreator <> Q.QuestionCreator GROUP BY R.ReplyCreator ORDER BY ReplyCount DESC").Tables[0];
        }

        #endregion

        private static ReplyInfo GetReply(string strSql, int id)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, new Parameters("@ID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    return ReplyFromrdr(rdr);
                }
            }
            return new ReplyInfo(true);
        }

        private static Parameters GetParameters(ReplyInfo info)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ID", DbType.Int32, info.Id);
            parameters.AddInParameter("@QuestionID", DbType.Int32, info.QuestionId);
            parameters.AddInParameter("@ReplyCreator", DbType.String, info.ReplyCreator);
            parameters.AddInParameter("@ReplyTime", DbType.DateTime, info.ReplyTime);
            parameters.AddInParameter("@ReplyContent", DbType.String, info.ReplyContent);
            return parameters;
        }

        private static ReplyInfo ReplyFromrdr(NullableDataReader rdr)
        {
            ReplyInfo info = new ReplyInfo();
            info.Id = rdr.GetInt32("ID");
            info.QuestionId = rdr.GetInt32("QuestionID");
            info.ReplyCreator = rdr.GetString("ReplyCreator");
            info.ReplyTime = rdr.GetDateTime("ReplyTime");
            info.ReplyContent = rdr.GetString("ReplyContent");
            return info;
        }
    }
}
