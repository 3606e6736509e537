/*
 * Copies comments from the old PE_Comment table into the new one, linking each to its content item
 * in PE_CommonModel. For each source row, InsertRecord asks GetGeneralId, which reads the item's
 * ChannelID from the old module table. It then finds that channel's model in a list taken from
 * AppDomain data and looks up the GeneralId in the target. Rows that resolve to 0 are not
 * inserted. After the base copy finishes, Upgrade recounts audited and unaudited comments for
 * every PE_CommonModel row.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;

namespace UpgradeDatabase
{
    public class CommentTable : AbstractTable
    {
        private List<ChannelModelRelation> m_ChannelModelRelationList;

        public override string NewTableName
        {
            get
            {
                return "PE_Comment";
            }
        }
        protected override string CountCommandText
        {
            get
            {
                return "SELECT COUNT(*) FROM PE_Comment";
            }
        }
        protected override string SelectCommandText
        {
            get
            {
                return "SELECT * FROM PE_Comment ORDER BY CommentID ASC";
            }
        }

        /// <summary>
        /// 根据文章ID等查找所属模型。
        /// </summary>
        /// <param name="infoId">文档ID</param>
        /// <param name="moduleType">模型类型：在数据库里的数字：1——文章，2——下栽，3——图片，5——产品，如果是6--单页面,7--视频</param>
        /// <returns></returns>
        private int GetGeneralId(int infoId, int moduleType)
        {
            // Both arrays are indexed by ModuleType: 1 article, 2 download, 3 photo, 5 product.
            // Slot 0 is empty, and slot 4 names a table but no item field, so neither is queried.
            string[] arrOldModuleName = new string[6] { "", "PE_Article", "PE_Soft", "PE_Photo", "PE_GuestBook", "PE_Product" };
            string[] arrOldModuleID = new string[6] { "", "ArticleID", "SoftID", "PhotoID", "", "ProductID" };
            int generalId = 0;
            // Types above 5, or with no table or item field here, return 0 without any query, so
            // their comments are dropped by InsertRecord.
            if (moduleType <= 5 && arrOldModuleName[moduleType] != "" && arrOldModuleID[moduleType] != "")
            {
                DbCommand cmdSource = this.ConnSourceTemp.CreateCommand();
                cmdSource.CommandText = "SELECT ChannelID FROM " + arrOldModuleName[moduleType] + " WHERE " + arrOldModuleID[moduleType] + "=" + infoId;
                object channelIdOfInfo = cmdSource.ExecuteScalar();
                // No matching item in the old table gives null, and the comment is dropped.
                if (channelIdOfInfo == null)
                {
                    return 0;
                }
                int channelId = (int)channelIdOfInfo;
                // BinarySearch needs m_ChannelModelRelationList sorted by channel ID under
                // ChannelIDComparer. A channel that is not found falls back to a new
                // ChannelModelRelation built for that ID.
                int index = this.m_ChannelModelRelationList.BinarySearch(new ChannelModelRelation(channelId), new ChannelIDComparer());
                ChannelModelRelation channelModel = null;
                if (index < 0)
                {
                    channelModel = new ChannelModelRelation(channelId);
                }
                else
                {
                    channelModel = this.m_ChannelModelRelationList[index];
                }
                DbCommand cmdTarget = this.ConnTarget.CreateCommand();
                // The lookup joins on ItemId and ModelId, so PE_CommonModel must still hold the
                // old item IDs in ItemId; RemoveTempResources overwrites them later.
                cmdTarget.CommandText = "SELECT GeneralId FROM PE_CommonModel WHERE ItemId=" + infoId + " AND ModelId=" + channelModel.ModelId;
                try
                {
                    // Any failure in the query or in CLng counts as no match, which skips the
                    // comment.
                    generalId = CLng(cmdTarget.ExecuteScalar());
                }
                catch
                {
                    generalId = 0;
                }
            }
            return generalId;
        }
        /// <summary>
        /// 插入数据记录
        /// </summary>
        /// <param name="cmdTarget"></param>
        /// <param name="rdrSource"></param>
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            int infoId = rdrSource.GetInt32("InfoID");
            int moduleType = rdrSource.GetInt32("ModuleType");
            int generalId = GetGeneralId(infoId, moduleType);
            if (generalId > 0)
            {
                // cmdTarget is handed in for each row, so clearing it keeps a @Score parameter
                // from an earlier call from piling up.
                cmdTarget.Parameters.Clear();
                DbParameter scoreParam = cmdTarget.CreateParameter();
                scoreParam.ParameterName = "@Score";
                string score = rdrSource.GetString("Score");
                // Score is the only value sent as a parameter, and a null score is stored as
                // DBNull. The other values are spliced into the SQL text by the GetInsert helpers.
                scoreParam.Value = (object)score ?? DBNull.Value;
                cmdTarget.Parameters.Add(scoreParam);
                // CommentID is kept, and Passed becomes Status. TopicId, Face, UpdateDateTime, the
                // vote counters, IsElite, IsPrivate and ReplyIsPrivate get fixed values.
                cmdTarget.CommandText = "INSERT INTO PE_Comment (CommentId, GeneralId, TopicId, [Content], Face, UpdateDateTime, Position, Status, Agree, Oppose, Neutral, Score, IP, IsElite, IsPrivate, UserName, Reply, ReplyAdmin, ReplyDatetime, ReplyIsPrivate)"
                            + " VALUES (" + rdrSource.GetInt32("CommentID") + "," + generalId + ",0," + rdrSource.GetInsertString("Content") + ",'','',0,"
                            + rdrSource.GetInsertBoolean("Passed") + ",0,0,0,@Score," + rdrSource.GetInsertString("IP") + ",0,0,"
                            + this.ReplaceUserNameLabel(rdrSource.GetInsertString("UserName")) + "," + rdrSource.GetInsertString("ReplyContent") + "," + rdrSource.GetInsertString("ReplyName") + "," + rdrSource.GetInsertDateTime("ReplyTime") + ",0)";
                cmdTarget.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// 替换用户名标签,注意检测数据库中游客发的评论输出却变成访问评论的人的名字
        /// </summary>
        /// <param name="userName"></param>
        protected string ReplaceUserNameLabel(string userName)
        {
            if (!String.IsNullOrEmpty(userName))
            {
                // The value already includes the SQL quotes. "'{$UserName}'" alone becomes the
                // guest name, and "'Tom,&nbsp;{$UserName}'" becomes "'Tom'".
                if (userName == "'{$UserName}'")
                {
                    return "'游客'";
                }
                else
                {
                    return userName.Replace(",&nbsp;{$UserName}", "");
                }
            }
            return "''";
        }
        
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级评论....\r\n");
            // The list must be in AppDomain data before base.Upgrade, because GetGeneralId
            // searches it for every row.
            this.m_ChannelModelRelationList = (List<ChannelModelRelation>)AppDomain.CurrentDomain.GetData("ChannelModelRelationList_Key");
            bool flag = base.Upgrade();
            // Runs after the copy so the counts reflect the comments just inserted.
            this.UpdateCommonModelContent();
            return flag;
        }
        /// <summary>
        /// 因为PE_Comment表与PE_CommonModel表是最后升级，此时相应的
        /// 统计字段才能根据已升级表的实际内容进行修改升级
        /// </summary>
        protected void UpdateCommonModelContent()
        {
            DbCommand cmdTarget = this.ConnTarget.CreateCommand();
            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE PE_CommonModel SET ");

            //更新点评数统计数据
            sb.Append("CommentAudited=");
            // Status 1 counts as audited and 0 as unaudited; comments with any other Status are
            // counted in neither column.
            sb.Append("(SELECT COUNT(*) FROM PE_Comment WHERE PE_Comment.GeneralId=PE_CommonModel.GeneralId AND Status=1),");
            sb.Append("CommentUnAudited=");
            sb.Append("(SELECT COUNT(*) FROM PE_Comment WHERE PE_Comment.GeneralId=PE_CommonModel.GeneralId AND Status=0)");
            cmdTarget.CommandText = sb.ToString();
            // This method opens and closes ConnTarget itself around the single UPDATE.
            this.ConnTarget.Open();
            cmdTarget.ExecuteNonQuery();
            this.ConnTarget.Close();
        }
    }
}
