/*
 * Copies comments from the source PE_Comment table into the target PE_Comment and replaces each
 * comment's item reference with the target's GeneralId. The constructor's paging settings and
 * IsPageingSelect returning true ask the base class for paged reads. InsertRecord handles one
 * source row at a time and drops any row whose GeneralId lookup yields 0. Upgrade must load the
 * channel-to-model list before base.Upgrade runs, because GetGeneralId searches it. Afterwards
 * UpdateCommonModelContent recounts the audited and unaudited comments for each item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;
using System.Data.SqlClient;

namespace SiteFactory.UpgradeDatabase
{
    public class CommentTable : AbstractTable
    {
        /// <summary>
        /// Channel-to-model mappings taken from AppDomain data in Upgrade. GetGeneralId searches
        /// this list with BinarySearch, so it must be sorted by channel id under ChannelIDComparer,
        /// or lookups can miss.
        /// </summary>
        List<ChannelModelRelation> m_ChannelModelRelationList;

        /// <summary>
        /// The paging settings read whole rows from PE_Comment with no filter, in ascending
        /// CommentID order, which matches SelectCommandText.
        /// </summary>
        public CommentTable()
        {
            PageingTableName = "PE_Comment";
            Filter = "";
            SortColumn = "CommentID";
            Sorts = "ASC";
            StrColumn = "*";
        }

        public override bool IsPageingSelect
        {
            get
            {
                return true;
            }
        }


        public override string NewTableName
        {
            get
            {
                return "PE_Comment";
            }
        }

        protected override string CountCommandText { get { return "SELECT COUNT(*) FROM PE_Comment"; } }

        protected override string SelectCommandText { get { return "SELECT * FROM PE_Comment ORDER BY CommentID ASC"; } }

        /// <summary>
        /// Resolves a comment's target GeneralId in three steps. It reads the item's ChannelID from
        /// the source table chosen by moduleType, finds that channel's model, then queries
        /// PE_CommonModel in the target by ItemId and ModelId. Type 0 has an empty table and field,
        /// and type 4 has an empty field. For example, moduleType 1 with infoId 25 runs SELECT
        /// ChannelID FROM PE_Article WHERE ArticleID=25.
        /// </summary>
        private int GetGeneralId(int infoId, int moduleType)
        {
            string[] tableNameArray = new string[] { "", "PE_Article", "PE_Soft", "PE_Photo", "PE_GuestBook", "PE_Product" };
            string[] fieldNameArray = new string[] { "", "ArticleID", "SoftID", "PhotoID", "", "ProductID" };
            int generalId = 0;
            // Types above 5, or with no table or item field here, yield 0.
            if (moduleType <= 5 && tableNameArray[moduleType] != "" && fieldNameArray[moduleType] != "")
            {
                DbCommand cmdTemp = ConnSourceTemp.CreateCommand();
                cmdTemp.CommandText = "SELECT ChannelID FROM " + tableNameArray[moduleType] + " WHERE " + fieldNameArray[moduleType] + "=" + infoId.ToString();
                object channelIdObj = cmdTemp.ExecuteScalar();
                // A null result means the source item no longer exists, so 0 is returned and the
                // comment is skipped.
                if (channelIdObj == null) return 0;
                int channelId = (int)channelIdObj;//获取文章的频道id。
                int index = m_ChannelModelRelationList.BinarySearch(new ChannelModelRelation(channelId), new ChannelIDComparer());//根据频道的id获取带int值的ChannelModelRelation对象。
                ChannelModelRelation entity = null;
                // A negative index means the channel has no entry in the list. A relation built
                // from the channel id alone stands in, so the GeneralId query still runs.
                if (index < 0)
                {
                    entity = new ChannelModelRelation(channelId);
                }
                else
                {
                    entity = m_ChannelModelRelationList[index];//获取模型的id。
                }
                DbCommand cmdSelect = ConnTarget.CreateCommand();
                cmdSelect.CommandText = "SELECT GeneralId FROM PE_CommonModel WHERE ItemId=" + infoId.ToString() + " AND ModelId=" + entity.ModelId;
                // Any exception thrown by the query or by CLng leaves the GeneralId as 0.
                try
                {
                    generalId = CLng(cmdSelect.ExecuteScalar());
                }
                catch
                {
                    generalId = 0;
                }
            }
            return generalId;
        }

        /// <summary>
        /// Builds one INSERT per source row. TopicId, Face, Position, the three vote counts,
        /// IsElite, IsPrivate and ReplyIsPrivate get fixed values, and Status comes from the source
        /// Passed flag.
        /// </summary>
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            int infoId = rdrSource.GetInt32("InfoID");
            int moduleType = rdrSource.GetInt32("ModuleType");
            int generalId = GetGeneralId(infoId, moduleType);
            if (generalId > 0)
            {
                DbParameter scoreParam = cmdTarget.CreateParameter();
                scoreParam.ParameterName = "@Score";
                // Score is bound as a parameter instead of being built into the SQL text. A null
                // score becomes DBNull.
                scoreParam.Value = (object)rdrSource.GetString("Score") ?? DBNull.Value;
                cmdTarget.CommandText = "INSERT INTO PE_Comment ("
                    + "CommentId" //1
                    + ", GeneralId"//2
                    + ", TopicId" //3
                    + ", [Content]" //4
                    + ", Face" //5
                    + ", UpdateTime" //6
                    + ", Position" //7
                    + ", Status" //8
                    + ", Agree" //9
                    + ", Oppose" //10
                    + ", Neutral"//11
                    + ", Score" //12
                    + ", IP" //13
                    + ", IsElite"//14
                    + ", IsPrivate"//15
                    + ", UserName"//16
                    + ", Reply"//17
                    + ", ReplyAdmin"//18
                    + ", ReplyDatetime"//19
                    + ", ReplyIsPrivate) VALUES ("//20
                    + rdrSource.GetInt32("CommentID")//1
                    + "," + generalId//2
                    + ",0"//3
                    + "," + rdrSource.GetUnHtmlDecodeInsertString("Content")//4
                    + ",''"//5
                    + "," + rdrSource.GetInsertDateTime("WriteTime")//6
                    + ",0"//7
                    + "," + rdrSource.GetInsertBoolean("Passed")//8
                    + ",0,0,0"//9,10,11
                    + ",@Score"//12
                    + "," + rdrSource.GetInsertString("IP")//13
                    + ",0,0" //14,15
                    + "," + ReplaceUserNameLabel(rdrSource.GetInsertString("UserName"))//16
                    + "," + rdrSource.GetUnHtmlDecodeInsertString("ReplyContent")//17
                    + "," + rdrSource.GetInsertString("ReplyName")//18
                    + "," + rdrSource.GetInsertDateTime("ReplyTime")//19
                    + ",0)";//20
                // The parameter is added only for this one execution and removed in finally. This
                // keeps the command object that was passed in from carrying a leftover @Score into
                // the next call, even when the insert throws.
                cmdTarget.Parameters.Add(scoreParam);
                try
                {
                    cmdTarget.ExecuteNonQuery();
                }
                finally
                {
                    cmdTarget.Parameters.Remove(scoreParam);
                }
            }
        }

        /// <summary>
        /// The input is already a quoted SQL literal from GetInsertString. An exact '{$UserName}'
        /// becomes the fixed guest name literal. Otherwise ",&amp;nbsp;{$UserName}" is removed
        /// wherever it appears, so 'Tom,&amp;nbsp;{$UserName}' becomes 'Tom'. Null or empty input
        /// gives the empty literal ''.
        /// </summary>
        protected string ReplaceUserNameLabel(string userName)
        {
            if (!string.IsNullOrEmpty(userName))
            {
                if (userName == "'{$UserName}'")
                {
                    return "'游客'";
                }
                return userName.Replace(",&nbsp;{$UserName}", "");
            }
            return "''";
        }

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级评论....\r\n");
            // The list must have been stored under this key by an earlier step before comments are
            // upgraded.
            m_ChannelModelRelationList = (List<ChannelModelRelation>)System.AppDomain.CurrentDomain.GetData("ChannelModelRelationList_Key");

            var result = base.Upgrade();
            // This runs after base.Upgrade, so the counts cover every comment just inserted.
            UpdateCommonModelContent();

            return result;
        }


        /// <summary>
        /// A single UPDATE covers every PE_CommonModel row. Status 1 counts as audited and Status 0
        /// as unaudited, and items with no comments get 0 for both. The method opens and closes
        /// ConnTarget itself, so the connection must be closed when it is called.
        /// </summary>
        protected void UpdateCommonModelContent()
        {
            DbCommand cmdUpdate = ConnTarget.CreateCommand();
            System.Text.StringBuilder sq_Update = new System.Text.StringBuilder();
            sq_Update.Append("UPDATE PE_CommonModel SET ");
            sq_Update.Append("CommentAudited=");
            sq_Update.Append("(SELECT COUNT(*) FROM PE_Comment WHERE PE_Comment.GeneralId=PE_CommonModel.GeneralId AND Status=1),");
            sq_Update.Append("CommentUnAudited=");
            sq_Update.Append("(SELECT COUNT(*) FROM PE_Comment WHERE PE_Comment.GeneralId=PE_CommonModel.GeneralId AND Status=0)");
            cmdUpdate.CommandText = sq_Update.ToString();
            ConnTarget.Open();
            cmdUpdate.ExecuteNonQuery();
            ConnTarget.Close();
        }
    }
}
