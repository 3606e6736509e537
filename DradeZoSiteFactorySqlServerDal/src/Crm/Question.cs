using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Crm;
using DradeZo.SiteFactory.Model.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Crm
{
    /// <summary>
    /// 客户服务中心的问题（PE_SC_Question）的数据访问
    /// </summary>
    public class Question : IQuestion
    {
        /// <summary>
        /// 问题的字段（ID 之外）
        /// </summary>
        private const string Columns = "TypeID, QuestionTitle, QuestionContent, QuestionCreator, QuestionCreateTime, ProductVersion, ProductDBType, SystemType, AntiVirus, FireWall, ErrorCode, ErrorText, Url, IP, Score, IsPublic, IsReply, IsSolved, ReplyCreator, ReplyTime, LastUpdateTime";

        /// <summary>
        /// 问题连同类型名称的查询语句
        /// </summary>
        private const string SelectSql = "SELECT Q.*, T.TypeName FROM PE_SC_Question Q LEFT JOIN PE_SC_QuestionType T ON T.TypeID = Q.TypeID";

        /// <summary>
        /// 上次查询的问题总数
        /// </summary>
        private int m_Total;

        #region IQuestion 成员

        /// <summary>
        /// 添加问题（ID 由调用方给出）
        /// </summary>
        public bool Add(QuestionInfo info)
        {
            string strSql = "INSERT INTO PE_SC_Question (ID, " + Columns + ") VALUES (@ID, @" + Columns.Replace(", ", ", @") + ")";
            return DBHelper.ExecuteSql(strSql, GetParameters(info));
        }

        /// <summary>
        /// 更新问题
        /// </summary>
        public bool Update(QuestionInfo info)
        {
            StringBuilder sb = new StringBuilder("UPDATE PE_SC_Question SET ID = @ID");
            foreach (string column in Columns.Split(new string[] { ", " }, StringSplitOptions.None))
            {
                sb.Append(", ").Append(column).Append(" = @").Append(column);
            }
            sb.Append(" WHERE ID = @ID");
            return DBHelper.ExecuteSql(sb.ToString(), GetParameters(info));
        }

        /// <summary>
        /// 提问人继续提问后记下最后回复人与时间
        /// </summary>
        public bool Update(int questionId, string replyCreator, DateTime replyTime)
        {
            Parameters parameters = new Parameters("@ReplyCreator", DbType.String, replyCreator);
            parameters.AddInParameter("@ReplyTime", DbType.DateTime, replyTime);
            parameters.AddInParameter("@ID", DbType.Int32, questionId);
            return DBHelper.ExecuteSql("UPDATE PE_SC_Question SET ReplyCreator = @ReplyCreator, ReplyTime = @ReplyTime, LastUpdateTime = @ReplyTime WHERE ID = @ID", parameters);
        }

        /// <summary>
        /// 管理员回复后记下最后回复人与时间、回复/公开/解决状态与难度积分
        /// </summary>
        public bool Update(int questionId, string replyCreator, DateTime replyTime, bool isReply, bool isPublic, bool isSolved, int score)
        {
            Parameters parameters = new Parameters("@ReplyCreator", DbType.String, replyCreator);
            parameters.AddInParameter("@ReplyTime", DbType.DateTime, replyTime);
            parameters.AddInParameter("@IsReply", DbType.Boolean, isReply);
            parameters.AddInParameter("@IsPublic", DbType.Boolean, isPublic);
            parameters.AddInParameter("@IsSolved", DbType.Boolean, isSolved);
            parameters.AddInParameter("@Score", DbType.Int32, score);
            parameters.AddInParameter("@ID", DbType.Int32, questionId);
            return DBHelper.ExecuteSql("UPDATE PE_SC_Question SET ReplyCreator = @ReplyCreator, ReplyTime = @ReplyTime, LastUpdateTime = @ReplyTime, IsReply = @IsReply, IsPublic = @IsPublic, IsSolved = @IsSolved, Score = @Score WHERE ID = @ID", parameters);
        }

        /// <summary>
        /// 更新提问时间
        /// </summary>
        public bool UpdateCreateTime(DateTime createTime, int questionId)
        {
            Parameters parameters = new Parameters("@QuestionCreateTime", DbType.DateTime, createTime);
            parameters.AddInParameter("@ID", DbType.Int32, questionId);
            return DBHelper.ExecuteSql("UPDATE PE_SC_Question SET QuestionCreateTime = @QuestionCreateTime WHERE ID = @ID", parameters);
        }

        /// <summary>
        /// 保存问题的类型、难度积分、公开与解决状态
        /// </summary>
        public bool SaveQuestionSetting(int questionId, int typeId, int score, bool isPublic, bool isSolved)
        {
            Parameters parameters = new Parameters("@TypeID", DbType.Int32, typeId);
            parameters.AddInParameter("@Score", DbType.Int32, score);
            parameters.AddInParameter("@IsPublic", DbType.Boolean, isPublic);
            parameters.AddInParameter("@IsSolved", DbType.Boolean, isSolved);
            parameters.AddInParameter("@ID", DbType.Int32, questionId);
            return DBHelper.ExecuteSql("UPDATE PE_SC_Question SET TypeID = @TypeID, Score = @Score, IsPublic = @IsPublic, IsSolved = @IsSolved WHERE ID = @ID", parameters);
        }

        /// <summary>
        /// 删除问题及其关注记录
        /// </summary>
        public bool Delete(int questionId)
        {
            Parameters parameters = new Parameters("@ID", DbType.Int32, questionId);
            return DBHelper.ExecuteSql("DELETE FROM PE_SC_QuestionFavorite WHERE QuestionID = @ID DELETE FROM PE_SC_Question WHERE ID = @ID", parameters);
        }

        /// <summary>
        /// 获取最大问题ID
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SC_Question", "ID");
        }

        /// <summary>
        /// 根据ID获取问题，没有时 IsNull 为 true
        /// </summary>
        public QuestionInfo GetQuestionById(int questionId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(SelectSql + " WHERE Q.ID = @ID", new Parameters("@ID", DbType.Int32, questionId)))
            {
                if (rdr.Read())
                {
                    return QuestionFromrdr(rdr);
                }
            }
            return new QuestionInfo(true);
        }

        /// <summary>
        /// 会员可用的站点币：会员的站点币减去其未解决问题占用的
        /// </summary>
        public int GetUserPointByUserName(string userName)
        {
            Parameters parameters = new Parameters("@UserName", DbType.String, userName);
            int point = DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT UserPoint FROM PE_Users WHERE UserName = @UserName", parameters));
            int locked = DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT SUM(Score) FROM PE_SC_Question WHERE QuestionCreator = @UserName AND IsSolved = 0", parameters));
            return point - locked;
        }

        /// <summary>
        /// 管理员关注问题
        /// </summary>
        public void AddFavorite(int questionId, int adminId)
        {
            Parameters parameters = new Parameters("@QuestionID", DbType.Int32, questionId);
            parameters.AddInParameter("@AdminID", DbType.Int32, adminId);
            DBHelper.ExecuteNonQuerySql("IF NOT EXISTS (SELECT * FROM PE_SC_QuestionFavorite WHERE QuestionID = @QuestionID AND AdminID = @AdminID) INSERT INTO PE_SC_QuestionFavorite (QuestionID, AdminID) VALUES (@QuestionID, @AdminID)", parameters);
        }

        /// <summary>
        /// 会员未解决、最后由别人回复的问题数
        /// </summary>
        public int GetAdminReplyJustNow(string userName)
        {
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_SC_Question WHERE IsSolved = 0 AND IsReply = 1 AND QuestionCreator = @UserName AND ReplyCreator <> QuestionCreator", new Parameters("@UserName", DbType.String, userName)));
        }

        /// <summary>
        /// 会员的问题：searchType 1 已回复未解决、2 已解决、3 标题含 keyword
        /// </summary>
        public IList<QuestionInfo> GetListByUser(int startRowIndex, int maximumRows, int searchType, string keyword, string userName)
        {
            Parameters parameters = new Parameters("@UserName", DbType.String, userName);
            StringBuilder sb = new StringBuilder(SelectSql + " WHERE Q.QuestionCreator = @UserName");
            switch (searchType)
            {
                case 1:
                    sb.Append(" AND Q.IsReply = 1 AND Q.IsSolved = 0");
                    break;
                case 2:
                    sb.Append(" AND Q.IsSolved = 1");
                    break;
                case 3:
                    sb.Append(" AND Q.QuestionTitle LIKE @Keyword");
                    parameters.AddInParameter("@Keyword", DbType.String, "%" + keyword + "%");
                    break;
            }
            sb.Append(" ORDER BY Q.LastUpdateTime DESC");
            return PagedQuery.GetList(sb.ToString(), parameters, startRowIndex, maximumRows, QuestionFromrdr, out m_Total);
        }

        /// <summary>
        /// 知识库（公开且已解决的问题）：searchType 1 标题含 keyword、2 类型ID为 keyword
        /// </summary>
        public IList<QuestionInfo> GetKnowledgeList(int startRowIndex, int maximumRows, int searchType, string keyword)
        {
            Parameters parameters = new Parameters();
            StringBuilder sb = new StringBuilder(SelectSql + " WHERE Q.IsPublic = 1 AND Q.IsSolved = 1");
            if (searchType == 1)
            {
                sb.Append(" AND Q.QuestionTitle LIKE @Keyword");
                parameters.AddInParameter("@Keyword", DbType.String, "%" + keyword + "%");
            }
            else if (searchType == 2)
            {
                sb.Append(" AND Q.TypeID = @TypeID");
                parameters.AddInParameter("@TypeID", DbType.Int32, DataConverter.CLng(keyword));
            }
            sb.Append(" ORDER BY Q.LastUpdateTime DESC");
            return PagedQuery.GetList(sb.ToString(), parameters, startRowIndex, maximumRows, QuestionFromrdr, out m_Total);
        }

        /// <summary>
        /// 上一次列表的记录总数
        /// </summary>
        public int GetTotal()
        {
            return m_Total;
        }

        /// <summary>
        /// 按提问人统计：QuestionCreator、QuestionCount、IsReply（已回复数）、IsSolved（已解决数）
        /// </summary>
        public DataTable GetQuestionStatistic()
        {
            return DBHelper.ExecuteDataSetSql("SELECT QuestionCreator, COUNT(*) AS QuestionCount, SUM(CASE WHEN IsReply = 1 THEN 1 ELSE 0 END) AS IsReply, SUM(CASE WHEN IsSolved = 1 THEN 1 ELSE 0 END) AS IsSolved FROM PE_SC_Question GROUP BY QuestionCreator ORDER BY QuestionCount DESC").Tables[0];
        }

        /// <summary>
        /// 超时回复统计：提问（或继续提问）后超过 minute 分钟才有别人回复的次数，按问题列出
        /// </summary>
        public DataTable GetOverTimeReplyStatistic(int minute)
        {
            DataTable table = new DataTable();
            table.Columns.Add("QuestionID", typeof(int));
            table.Columns.Add("QuestionTitle", typeof(string));
            table.Columns.Add("QuestionCreator", typeof(string));
            table.Columns.Add("QuestionCreateTime", typeof(DateTime));
            table.Columns.Add("OvertimeCount", typeof(int));
            DataSet ds = DBHelper.ExecuteDataSetSql("SELECT ID, QuestionTitle, QuestionCreator, QuestionCreateTime FROM PE_SC_Question ORDER BY ID SELECT QuestionID, ReplyCreator, ReplyTime FROM PE_SC_Reply ORDER BY QuestionID, ReplyTime, ID");
            foreach (DataRow question in ds.Tables[0].Rows)
            {
                string creator = question["QuestionCreator"].ToString();
                DateTime? asked = Convert.ToDateTime(question["QuestionCreateTime"]);
                int count = 0;
                foreach (DataRow reply in ds.Tables[1].Select("QuestionID = " + question["ID"]))
                {
                    DateTime time = Convert.ToDateTime(reply["ReplyTime"]);
                    if (string.Compare(reply["ReplyCreator"].ToString(), creator, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        asked = asked ?? time;
                    }
                    else if (asked.HasValue)
                    {
                        if ((time - asked.Value).TotalMinutes > minute)
                        {
                            count++;
                        }
                        asked = null;
                    }
                }
                if (count > 0)
                {
                    table.Rows.Add(question["ID"], question["QuestionTitle"], creator, question["QuestionCreateTime"], count);
                }
            }
            table.DefaultView.Sort = "OvertimeCount DESC";
            return table.DefaultView.ToTable();
        }

        #endregion

        /// <summary>
        /// 问题实体的全部字段参数
        /// </summary>
        private static Parameters GetParameters(QuestionInfo info)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ID", DbType.Int32, info.Id);
            parameters.AddInParameter("@TypeID", DbType.Int32, info.TypeId);
            parameters.AddInParameter("@QuestionTitle", DbType.String, info.QuestionTitle);
            parameters.AddInParameter("@QuestionContent", DbType.String, info.QuestionContent);
            parameters.AddInParameter("@QuestionCreator", DbType.String, info.QuestionCreator);
            parameters.AddInParameter("@QuestionCreateTime", DbType.DateTime, info.QuestionCreateTime);
            parameters.AddInParameter("@ProductVersion", DbType.String, info.ProductVersion);
            parameters.AddInParameter("@ProductDBType", DbType.String, info.ProductDBType);
            parameters.AddInParameter("@SystemType", DbType.String, info.SystemType);
            parameters.AddInParameter("@AntiVirus", DbType.String, info.AntiVirus);
            parameters.AddInParameter("@FireWall", DbType.String, info.FireWall);
            parameters.AddInParameter("@ErrorCode", DbType.String, info.ErrorCode);
            parameters.AddInParameter("@ErrorText", DbType.String, info.ErrorText);
            parameters.AddInParameter("@Url", DbType.String, info.Url);
            parameters.AddInParameter("@IP", DbType.String, info.IP);
            parameters.AddInParameter("@Score", DbType.Int32, info.Score);
            parameters.AddInParameter("@IsPublic", DbType.Boolean, info.IsPublic);
            parameters.AddInParameter("@IsReply", DbType.Boolean, info.IsReply);
            parameters.AddInParameter("@IsSolved", DbType.Boolean, info.IsSolved);
            parameters.AddInParameter("@ReplyCreator", DbType.String, info.ReplyCreator);
            parameters.AddInParameter("@ReplyTime", DbType.DateTime, info.ReplyTime);
            parameters.AddInParameter("@LastUpdateTime", DbType.DateTime, info.LastUpdateTime);
            return parameters;
        }

        /// <summary>
        /// 从读取器生成问题实体
        /// </summary>
        private static QuestionInfo QuestionFromrdr(NullableDataReader rdr)
        {
            QuestionInfo info = new QuestionInfo();
            info.Id = rdr.GetInt32("ID");
            info.TypeId = rdr.GetInt32("TypeID");
            info.TypeName = rdr.GetString("TypeName");
            info.QuestionTitle = rdr.GetString("QuestionTitle");
            info.QuestionContent = rdr.GetString("QuestionContent");
            info.QuestionCreator = rdr.GetString("QuestionCreator");
            info.QuestionCreateTime = rdr.GetDateTime("QuestionCreateTime");
            info.ProductVersion = rdr.GetString("ProductVersion");
            info.ProductDBType = rdr.GetString("ProductDBType");
            info.SystemType = rdr.GetString("SystemType");
            info.AntiVirus = rdr.GetString("AntiVirus");
            info.FireWall = rdr.GetString("FireWall");
            info.ErrorCode = rdr.GetString("ErrorCode");
            info.ErrorText = rdr.GetString("ErrorText");
            info.Url = rdr.GetString("Url");
            info.IP = rdr.GetString("IP");
            info.Score = rdr.GetInt32("Score");
            info.IsPublic = rdr.GetBoolean("IsPublic");
            info.IsReply = rdr.GetBoolean("IsReply");
            info.IsSolved = rdr.GetBoolean("IsSolved");
            info.ReplyCreator = rdr.GetString("ReplyCreator");
            info.ReplyTime = rdr.GetNullableDateTime("ReplyTime");
            info.LastUpdateTime = rdr.GetDateTime("LastUpdateTime");
            return info;
        }
    }
}
