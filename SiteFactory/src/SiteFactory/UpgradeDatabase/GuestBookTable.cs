/*
 * Moves old guestbook rows from PE_GuestBook into the new content model, reading them in ascending
 * GuestID order. Upgrade first loads the guestbook model ID, the highest existing GeneralId and
 * CommentId, and a KindID-to-node map from AppDomain data. InsertRecord then turns each top-level
 * message into a PE_CommonModel row plus a PE_U_GuestBook row, and each reply into a PE_Comment
 * row attached to its topic's GeneralId. New IDs come from incrementing the two stored maximums.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace SiteFactory.UpgradeDatabase
{
    public class GuestBookTable : AbstractTable
    {
        private int m_ModelId;
        private int m_MaxGeneralId;
        private int m_MaxCommentId;
        /// <summary>
        /// Upgrade fills this from AppDomain data. It must hold every KindID found in a top-level
        /// message, since a missing key makes the indexer throw KeyNotFoundException.
        /// </summary>
        private Dictionary<int, int> m_GuestKindIdToNodeId;
        public GuestBookTable()
        {
            // The paging settings read PE_GuestBook with no filter and all columns, sorted by
            // GuestID ascending.
            this.PageingTableName = "PE_GuestBook";
            this.Filter = "";
            this.SortColumn = "GuestID";
            this.Sorts = "ASC";
            this.StrColumn = "*";
        }
        public override bool IsPageingSelect
        {
            get
            {
                return true;
            }
        }
        public override bool Upgrade()
        {
            this.LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级留言内容....\r\n");
            m_GuestKindIdToNodeId = (Dictionary<int, int>)AppDomain.CurrentDomain.GetData("GuestKindIdToNodeId");
            // These three lookups must run before base.Upgrade, because InsertRecord relies on the
            // model ID and both maximums. Each lookup opens and closes ConnTarget itself.
            InitModelId();
            GetMaxGeneralId();
            GetMaxCommentId();

            // The result of base.Upgrade is discarded, so this method returns true either way.
            base.Upgrade();
            return true;
        }
        public override string NewTableName
        {
            get
            {
                return "PE_U_GuestBook";
            }
        }
        protected override string CountCommandText
        {
            get
            {
                return "SELECT COUNT(*) FROM PE_GuestBook";
            }
        }
        protected override string SelectCommandText
        {
            get
            {
                return "SELECT * FROM PE_GuestBook ORDER BY GuestID";
            }
        }

        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            int intOldKindId = rdrSource.GetInt32("KindID");

            int intOldGuestId = rdrSource.GetInt32("GuestID");
            int intOldTopicId = rdrSource.GetInt32("TopicID");

            // A row is a top-level message when TopicID is 0 or equals its own GuestID. For
            // example, GuestID 7 with TopicID 7 is a message, and GuestID 9 with TopicID 7 is a
            // reply to it.
            if (intOldTopicId == 0 || intOldGuestId == intOldTopicId)//留言
            {
                int intOldPassed = 0;
                if (rdrSource.GetBoolean("GuestIsPassed"))
                {
                    intOldPassed = 99;
                }
                // Incrementing before use gives the next free ID: if PE_CommonModel's highest
                // GeneralId was 120, the first message gets 121 and the next gets 122.
                m_MaxGeneralId++;
                // ItemId keeps the old GuestID so GetGeneralId can find this row later for
                // replies. The post time fills UpdateTime, CreateTime and InputTime, the hit
                // counters start at 0, and Status is 99 for passed messages and 0 otherwise.
                cmdTarget.CommandText = "INSERT INTO PE_CommonModel (GeneralId, NodeId, ModelId, ItemId, TableName, Title, Inputer, Hits, DayHits, WeekHits, MonthHits, LinkType, UpdateTime, CreateTime, InputTime , TemplateFile, Status, EliteLevel, Priority, CommentAudited, CommentUnAudited) VALUES (" +
                    m_MaxGeneralId.ToString() + "," +
                    m_GuestKindIdToNodeId[intOldKindId].ToString() + "," +
                    m_ModelId.ToString() + "," +
                    rdrSource.GetInt32("GuestID") + ",'PE_U_GuestBook'," +
					rdrSource.GetInsertString("GuestTitle") + "," +
					rdrSource.GetInsertString("GuestName") + ",0,0,0,0,0," +
					rdrSource.GetInsertDateTime("GuestDatetime") + "," +
					rdrSource.GetInsertDateTime("GuestDatetime") + "," +
					rdrSource.GetInsertDateTime("GuestDatetime") +
                    ",''," + intOldPassed.ToString() + ",0,0,0,0)";
                cmdTarget.ExecuteNonQuery();

                // The detail row takes the same new GeneralId as its ID. Here GuestContent goes
                // through the un-HTML-decode variant, unlike the reply path, which uses the plain
                // insert string.
                cmdTarget.CommandText = "INSERT INTO PE_U_GuestBook (ID, GuestName, GuestOicq, GuestMsn, GuestEmail, GuestHomepage, GuestImages, GuestContent,GuestIsPrivate,GuestFace,AdminReply,AdminReplyTime) VALUES (" +
                    m_MaxGeneralId.ToString() + "," +
					rdrSource.GetInsertString("GuestName") + "," +
					rdrSource.GetInsertString("GuestOicq") + "," +
					rdrSource.GetInsertString("GuestMsn") + "," +
					rdrSource.GetInsertString("GuestEmail") + "," +
					rdrSource.GetInsertString("GuestHomepage") + "," +
					rdrSource.GetInsertString("GuestImages") + "," +
					rdrSource.GetUnHtmlDecodeInsertString("GuestContent") + "," +
					rdrSource.GetInsertBoolean("GuestIsPrivate") + "," +
					rdrSource.GetInsertString("GuestFace") + "," +
					rdrSource.GetInsertString("GuestReply") + "," +
					rdrSource.GetInsertDateTime("GuestReplyDatetime") + ")";
                cmdTarget.ExecuteNonQuery();
            }
            else//评论
            {
                // A reply finds its topic only if the topic was inserted already, which with
                // ascending GuestID order holds only when the topic's GuestID is smaller.
                int intGeneralId = GetGeneralId(intOldTopicId);
                // The counter advances even when the reply is skipped below, so skipped replies
                // leave gaps in CommentId.
                m_MaxCommentId++;
                // A value of 0 means no topic row was found or the lookup threw, and the reply is
                // then dropped.
                if (intGeneralId > 0)
                {
                    // TopicId is written as 0, and Status takes GuestIsPassed directly as a
                    // boolean.
                    cmdTarget.CommandText = "INSERT INTO PE_Comment (CommentId, GeneralId, TopicId, CommentTitle, Email, [Content], Face, UpdateTime, Position, Status, Agree, Oppose, Neutral, Score, IP, IsElite, IsPrivate, UserName, Reply, ReplyAdmin, ReplyDatetime, ReplyIsPrivate) VALUES (" +
                        m_MaxCommentId.ToString() + "," +
                        intGeneralId.ToString() + ",0," +
						rdrSource.GetInsertString("GuestTitle") + "," +
						rdrSource.GetInsertString("GuestEmail") + "," +
						rdrSource.GetInsertString("GuestContent") + "," +
						rdrSource.GetInsertString("GuestFace") + "," +
						rdrSource.GetInsertDateTime("GuestDatetime") + ",0," +
						rdrSource.GetInsertBoolean("GuestIsPassed") + ",0,0,0,0," +
						rdrSource.GetInsertString("GuestIP") + ",0," +
						rdrSource.GetInsertBoolean("GuestIsPrivate") + "," +
						rdrSource.GetInsertString("GuestName") + "," +
						rdrSource.GetInsertString("GuestReply") + "," +
						rdrSource.GetInsertString("GuestReplyAdmin") + "," +
						rdrSource.GetInsertDateTime("GuestReplyDatetime") + "," +
						rdrSource.GetInsertBoolean("ReplyIsPrivate") + ")";
                    cmdTarget.ExecuteNonQuery();
                }
            }
        }

        //得到留言的公共ID
        private int GetGeneralId(int infoId)
        {
            int returnValue = 0;
            // This runs on ConnTarget without opening it, and any exception, including one from a
            // closed connection, yields 0. It matches on both ItemId and m_ModelId, so the model
            // ID must be the one used when the message was inserted.
            DbCommand Cmd = ConnTarget.CreateCommand();
            Cmd.CommandText = "SELECT GeneralId FROM PE_CommonModel WHERE ItemId=" + infoId.ToString() + " AND ModelId=" + m_ModelId;

            try
            {
                returnValue = CLng(Cmd.ExecuteScalar());
            }
            catch
            {
                returnValue = 0;
            }

            return returnValue;
        }
        //得到评论最大ID
        private void GetMaxCommentId()
        {
            // If the query throws, numbering starts from 0, so the first reply gets CommentId 1.
            DbCommand Cmd = ConnTarget.CreateCommand();
            Cmd.CommandText = "SELECT max(CommentId) FROM PE_Comment";
            try
            {
                ConnTarget.Open();
                m_MaxCommentId = CLng(Cmd.ExecuteScalar());
            }
            catch
            {
                m_MaxCommentId = 0;
            }
            finally
            {
                ConnTarget.Close();
            }
        }
        //得到最大ID
        public void GetMaxGeneralId()
        {
            DbCommand Cmd = ConnTarget.CreateCommand();
            // InsertRecord numbers new messages from this maximum; if the query throws, the
            // counter starts at 0 and the first message gets GeneralId 1.
            Cmd.CommandText = "SELECT max(GeneralId) FROM PE_CommonModel";
            try
            {
                ConnTarget.Open();
                m_MaxGeneralId = CLng(Cmd.ExecuteScalar());
            }
            catch
            {
                m_MaxGeneralId = 0;
            }
            finally
            {
                ConnTarget.Close();
            }
        }
        //得到ModelId
        private void InitModelId()
        {
            DbCommand Cmd = ConnTarget.CreateCommand();
            // The model is found by its table name. If no row matches, or the value is not an int,
            // m_ModelId keeps its prior value (0 unless set earlier) and the error is swallowed.
            Cmd.CommandText = "SELECT ModelID FROM PE_Model WHERE [TableName]='PE_U_GuestBook'";
            try
            {
                ConnTarget.Open();
                object queriedModelId = Cmd.ExecuteScalar();
                if (queriedModelId != null)
                {
                    m_ModelId = (int)queriedModelId;
                }
            }
            catch
            {
            }
            finally
            {
                ConnTarget.Close();
            }
        }
    }
}
