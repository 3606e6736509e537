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

        /// <summary>
        /// 添加回复（ID 由调用方给出）
        /// </summary>
        public bool Add(ReplyInfo info)
        {
            return DBHelper.ExecuteSql("INSERT INTO PE_SC_Reply (ID, QuestionID, ReplyCreator, ReplyTime, ReplyContent) VALUES (@ID, @QuestionID, @ReplyCreator, @ReplyTime, @ReplyContent)", GetParameters(info));
        }

        /// <summary>
        /// 更新回复
        /// </summary>
        public bool Update(ReplyInfo info)
        {
            return DBHelper.ExecuteSql("UPDATE PE_SC_Reply SET QuestionID = @QuestionID, ReplyCreator = @ReplyCreator, ReplyTime = @ReplyTime, ReplyContent = @ReplyContent WHERE ID = @ID", GetParameters(info));
        }

        /// <summary>
        /// 删除回复
        /// </summary>
        public bool DeleteById(int replyId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_SC_Reply WHERE ID = @ID", new Parameters("@ID", DbType.Int32, replyId));
        }

        /// <summary>
        /// 删除问题的全部回复
        /// </summary>
        public bool DeleteByQuestionId(int questionId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_SC_Reply WHERE QuestionID = @QuestionID", new Parameters("@QuestionID", DbType.Int32, questionId));
        }

        /// <summary>
        /// 获取最大回复ID
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SC_Reply", "ID");
        }

        /// <summary>
        /// 根据ID获取回复，没有时 IsNull 为 true
        /// </summary>
        public ReplyInfo GetReplyById(int replyId)
        {
            return GetReply("SELECT * FROM PE_SC_Reply WHERE ID = @ID", replyId);
        }

        /// <summary>
        /// 问题的最后一条回复，没有时 IsNull 为 true
        /// </summary>
        public ReplyInfo GetLastReplyById(int questionId)
        {
            return GetReply("SELECT TOP 1 * FROM PE_SC_Reply WHERE QuestionID = @ID ORDER BY ReplyTime DESC, ID DESC", questionId);
        }

        /// <summary>
        /// 问题的回复，按时间先后
        /// </summary>
        public IList<ReplyInfo> GetReplyListByQuestionId(int questionId)
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_SC_Reply WHERE QuestionID = @QuestionID ORDER BY ReplyTime, ID", new Parameters("@QuestionID", DbType.Int32, questionId), 0, 0, ReplyFromrdr, out total);
        }

        /// <summary>
        /// 是否有提问人以外的人回复过
        /// </summary>
        public bool HasOtherReplyer(int questionId)
        {
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_SC_Reply R INNER JOIN PE_SC_Question Q ON Q.ID = R.QuestionID WHERE R.QuestionID = @QuestionID AND R.ReplyCreator <> Q.QuestionCreator", new Parameters("@QuestionID", DbType.Int32, questionId));
        }

        /// <summary>
        /// 按回复人（提问人除外）统计：ReplyCreator、QuestionCount（回复过的问题数）、ReplyCount
        /// </summary>
        public DataTable GetReplyStatistic()
        {
            return DBHelper.ExecuteDataSetSql("SELECT R.ReplyCreator, COUNT(DISTINCT R.QuestionID) AS QuestionCount, COUNT(*) AS ReplyCount FROM PE_SC_Reply R INNER JOIN PE_SC_Question Q ON Q.ID = R.QuestionID WHERE R.ReplyCreator <> Q.QuestionCreator GROUP BY R.ReplyCreator ORDER BY ReplyCount DESC").Tables[0];
        }

        #endregion

        /// <summary>
        /// 执行查询，返回一条回复，没有时 IsNull 为 true
        /// </summary>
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

        /// <summary>
        /// 回复实体的全部字段参数
        /// </summary>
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

        /// <summary>
        /// 从读取器生成回复实体
        /// </summary>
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
