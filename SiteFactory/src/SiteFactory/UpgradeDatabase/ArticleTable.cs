using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 文章内容
    /// </summary>
    public class ArticleTable : AbstractTable
    {
        public ArticleTable()
        {
            // Maps a source Status to a target status, for example 3 becomes 99 and 2 becomes 4. A
            // source Status that is not one of these six keys makes the dictionary indexer in
            // InsertRecord throw KeyNotFoundException.
            m_StatusDic = new Dictionary<int, int>();
            m_StatusDic.Add(3, 99);
            m_StatusDic.Add(2, 4);
            m_StatusDic.Add(1, 2);
            m_StatusDic.Add(0, 0);
            m_StatusDic.Add(-1, -1);
            m_StatusDic.Add(-2, -2);

            // Paging settings: table PE_Article, no filter, all columns, sorted by ArticleID
            // ascending, the same order SelectCommandText uses.
            PageingTableName = "PE_Article";
            Filter = "";
            SortColumn = "ArticleID";
            Sorts = "ASC";
            StrColumn = "*";
        }
        private Dictionary<int, int> m_StatusDic;
        public override bool IsPageingSelect
        {
            get { return true; }
        }
        /// <summary>
        /// Loaded from AppDomain data in Upgrade. InsertRecord searches it with BinarySearch, so it
        /// must already be sorted in ChannelIDComparer order.
        /// </summary>
        private List<ChannelModelRelation> m_ChannelModelRelationList;
        /// <summary>
        /// Last GeneralId handed out. It starts at the target's current maximum and goes up by one
        /// for each article written. UpgradeKeyword uses its current value to link keywords to the
        /// article just inserted.
        /// </summary>
        private int m_MaxGeneralId = 0;

        public override string NewTableName
        {
            get
            {
                return "PE_Article";
            }
        }

        protected override string CountCommandText
        {
            get
            {
                return "select count(*) from PE_Article";
            }
        }

        protected override string SelectCommandText
        {
            get
            {
                return "select * from PE_Article order by ArticleID asc";
            }
        }

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级文章内容....\r\n");
            DbCommand cmd = ConnTarget.CreateCommand();
            // If the query fails, the catch block starts the counter at 0, so the first article
            // gets GeneralId 1.
            cmd.CommandText = "SELECT max(GeneralId) FROM PE_CommonModel";
            try
            {
                ConnTarget.Open();
                cmd.ExecuteNonQuery();
                m_MaxGeneralId = CLng(cmd.ExecuteScalar());
            }
            catch
            {
                m_MaxGeneralId = 0;
            }
            finally
            {
                ConnTarget.Close();
            }
            // InsertRecord reads both the counter and this list, so both are set before control
            // passes to base.Upgrade.
            m_ChannelModelRelationList = (List<ChannelModelRelation>)AppDomain.CurrentDomain.GetData("ChannelModelRelationList_Key");
            return base.Upgrade();
        }

        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            //查出模型
            int findResult = m_ChannelModelRelationList.BinarySearch(new ChannelModelRelation(rdrSource.GetInt32("ChannelID")), new ChannelIDComparer());
            // A negative findResult means the channel has no stored relation. A relation is then
            // built from the ChannelID alone, and its TableName and ModelId are used as they come.
            ChannelModelRelation channelModelRelation = null;
            if (findResult < 0)
            {
                channelModelRelation = new ChannelModelRelation(rdrSource.GetInt32("ChannelID"));
            }
            else
            {
                channelModelRelation = m_ChannelModelRelationList[findResult];
            }

            DbCommand cmdSourceTemp = ConnSourceTemp.CreateCommand();
            // Reads the channel's directories, which the path rewriting needs. If no PE_Channel
            // row exists, result stays false, nothing is written for this article and the counter
            // does not move.
            cmdSourceTemp.CommandText = "SELECT * FROM PE_Channel WHERE ChannelID=" + rdrSource.GetInt32("ChannelID");
            cmdSourceTemp.CommandTimeout = 300;

            string target_tablename = channelModelRelation.TableName;
            string channelDir = "";
            string uploadDir = "";
            bool result = false;
            using (NullableDataReader rdrSourceTemp = new NullableDataReader(cmdSourceTemp.ExecuteReader()))
            {
                if (rdrSourceTemp.Read())
                {
                    result = true;
                    channelDir = rdrSourceTemp.GetString("ChannelDir");
                    uploadDir = rdrSourceTemp.GetString("UploadDir");
                }
            }
            if (result)
            {
                // The counter moves only after the channel check passes, so GeneralIds stay
                // consecutive across the articles that are written.
                m_MaxGeneralId++;
                int classId = rdrSource.GetInt32("ClassID");
                // A ClassID of -1 becomes ChannelID plus the ClassMaxId value from AppDomain data.
                // For example, channel 5 with ClassMaxId 1000 gives NodeId 1005.
                if (classId == -1)
                {
                    classId = rdrSource.GetInt32("ChannelID") + (int)AppDomain.CurrentDomain.GetData("ClassMaxId");
                }

                int status = 0;
                if (rdrSource.GetBoolean("Deleted"))
                {
                    // Deleted takes precedence, so a deleted article gets -4 whatever its Status
                    // is.
                    status = -4;
                }
                else
                {
                    status = m_StatusDic[rdrSource.GetInt32("Status")];
                }
                string redirectLink = rdrSource.GetString("LinkUrl");
                //跳转链接/已指定外部链接文章,单独进行处理,将其转化为跳转模型文章
                if (!String.IsNullOrEmpty(redirectLink) && redirectLink.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                {
                    int modelId = (int)AppDomain.CurrentDomain.GetData("RedirectLinkModelId");
                    // The redirect row uses the RedirectLinkModelId from AppDomain data and the
                    // fixed table name PE_U_RedirectLink. UpdateTime is used for the update, input
                    // and passed times, and the pinyin title is wrapped in quotes here.
                    cmdTarget.CommandText = "INSERT INTO PE_CommonModel (GeneralId, NodeId, ModelId, ItemId, TableName, Title, Inputer, Hits, DayHits, WeekHits, MonthHits, LinkType, UpdateTime, CreateTime, TemplateFile, Status, EliteLevel, Priority, CommentAudited, CommentUnAudited,SigninType,InputTime,PassedTime,Editor,LastHitTime,DefaultPicUrl,PinyinTitle,[TitleFontColor],[TitleFontType],[IncludePic],[ShowCommentLink],[TitleHashKey]) VALUES (" +
                        m_MaxGeneralId + "," + classId.ToString() + "," + modelId + "," + rdrSource.GetInt32("ArticleID") + ",'PE_U_RedirectLink'," +
                        rdrSource.GetInsertString("Title") + "," + rdrSource.GetInsertString("Inputer") + "," + rdrSource.GetInt32("Hits") + ",0,0,0,0," +
                        rdrSource.GetInsertDateTime("UpdateTime") + ",'','',"+status.ToString()+",0,0,0,0,0," + rdrSource.GetInsertDateTime("UpdateTime") + "," + 
                        rdrSource.GetInsertDateTime("UpdateTime") + "," + rdrSource.GetInsertString("Editor") + ",'','','" + 
                        MakeSpellCode(rdrSource.GetString("Title")) + "','','','',0,0)";
                    cmdTarget.CommandTimeout = 300;
                    cmdTarget.ExecuteNonQuery();
                    StringBuilder strB = new StringBuilder();
                    // The redirect row's ID is the same GeneralId as the PE_CommonModel row, which
                    // ties the two rows together.
                    strB.Append("INSERT INTO PE_U_RedirectLink (ID, RedirectLink)VALUES(");
                    strB.Append(m_MaxGeneralId);
                    strB.Append("," + rdrSource.GetInsertString("LinkUrl") + ")");
                    cmdTarget.CommandText = strB.ToString();
                    cmdTarget.ExecuteNonQuery();
                }
                else
                {
                    List<FieldInfo> fieldInfoList = new List<FieldInfo>();
                    // The channel's custom fields, in FieldID order. Each FieldName is used both
                    // as the source column read from the article and as the target column name.
                    cmdSourceTemp.CommandText = "SELECT * FROM PE_Field WHERE ChannelID=" + rdrSource.GetInt32("ChannelID") + " ORDER BY FieldID ASC";
                    using (NullableDataReader drTemp = new NullableDataReader(cmdSourceTemp.ExecuteReader()))
                    {
                        while (drTemp.Read())
                        {
                            FieldInfo field = new FieldInfo();
                            field.Id = drTemp.GetString("FieldName");
                            field.FieldName = drTemp.GetString("FieldName");
                            field.FieldAlias = drTemp.GetString("Title");
                            field.Tips = drTemp.GetString("Tips");
                            field.DefaultValue = drTemp.GetString("DefaultValue");
                            field.EnableNull = drTemp.GetBoolean("EnableNull");
                            ConvertFieldType(field, drTemp);
                            field.FieldLevel = 1;
                            // OrderId is 1-based and follows the FieldID order. For example, the
                            // third field read gets OrderId 3.
                            field.OrderId = fieldInfoList.Count + 1;
                            fieldInfoList.Add(field);
                        }
                    }
                    //插入CommonModel
                    cmdTarget.CommandText = "INSERT INTO PE_CommonModel (GeneralId, NodeId, ModelId, ItemId, TableName, Title, Inputer, Hits, DayHits, WeekHits, MonthHits, LinkType, UpdateTime, CreateTime, TemplateFile, Status, EliteLevel, Priority, CommentAudited, CommentUnAudited,SigninType,InputTime,PassedTime,Editor,LastHitTime,DefaultPicUrl,PinyinTitle,[TitleFontColor],[TitleFontType],[IncludePic],[ShowCommentLink],[TitleHashKey]) VALUES (" +
                        m_MaxGeneralId + "," + classId.ToString() + "," + channelModelRelation.ModelId + "," + rdrSource.GetInt32("ArticleID") + ",'" + target_tablename + "'," +
                        rdrSource.GetInsertString("Title") + "," + rdrSource.GetInsertString("Inputer") + "," + rdrSource.GetInt32("Hits") + ",0,0,0,0," +
                        rdrSource.GetInsertDateTime("UpdateTime") + ",'','',"+status.ToString()+",0,0,0,0,0," + rdrSource.GetInsertDateTime("UpdateTime") + "," + 
                        rdrSource.GetInsertDateTime("UpdateTime") + "," + rdrSource.GetInsertString("Editor") + ",''," +
                        ConvertDefaultPicUrl(channelDir, uploadDir, rdrSource) + ",'" +
                        MakeSpellCode(rdrSource.GetString("Title")) + "'," +
                        rdrSource.GetInsertString("TitleFontColor") + ",''," + rdrSource.GetInsertString("Subheading") + ",0,0)";
                    // ConvertDefaultPicUrl and MakeSpellCode return values that are already quoted
                    // or escaped, so they are joined into the SQL as they are. TitleFontColor and
                    // Subheading fill the TitleFontColor and IncludePic columns.
                    cmdTarget.ExecuteNonQuery();
                    //插入ContentModel
                    StringBuilder strB = new StringBuilder();
                    // The custom columns are appended in the same list order as their values
                    // below, so each column lines up with its value.
                    strB.Append("INSERT INTO " + target_tablename + " (ID, TitleIntact, Subheading, Author, CopyFrom, Keyword, [Content], Intro , Stars , PaginationType , MaxCharPerPage ");
                    foreach (FieldInfo fieldInfo in fieldInfoList)
                    {
                        strB.Append("," + fieldInfo.Id);
                    }
                    strB.Append(") VALUES (");
                    strB.Append(m_MaxGeneralId + "," + rdrSource.GetInsertString("TitleIntact") + "," + rdrSource.GetInsertString("Subheading") + "," + rdrSource.GetInsertString("Author") + "," + rdrSource.GetInsertString("CopyFrom"));
                    // Spaces are removed from the quoted Keyword, matching the way UpgradeKeyword
                    // strips them before splitting. Content, Stars and PaginationType go through
                    // the Convert helpers, which return SQL literals.
                    strB.Append("," + rdrSource.GetInsertString("Keyword").Replace(" ", "") + "," + ConvertContent(channelDir, uploadDir, rdrSource) + "," + rdrSource.GetUnHtmlDecodeInsertString("Intro") + "," + ConvertStars(rdrSource) + "," + ConvertPaginationType(rdrSource) + "," + rdrSource.GetInt32("MaxCharPerPage"));
                    foreach (FieldInfo fieldInfo in fieldInfoList)
                    {
                        // DateTimeType fields are written as date literals, and every other field
                        // type is written as a string literal.
                        if (fieldInfo.FieldType == DradeZo.SiteFactory.Enumerations.FieldType.DateTimeType)
                        {
                            strB.Append("," + rdrSource.GetInsertDateTime(fieldInfo.Id));
                        }
                        else
                        {
                            strB.Append("," + rdrSource.GetInsertString(fieldInfo.Id));
                        }
                    }
                    strB.Append(")");
                    cmdTarget.CommandText = strB.ToString();
                    cmdTarget.ExecuteNonQuery();
                    //插入签收信息
                    bool receive = rdrSource.GetBoolean("Receive");
                    // ReceiveUser is a comma-separated list of users and Received is a
                    // pipe-separated list. For example, ReceiveUser "a,b" with Received "a|" gives
                    // log rows a=1 and b=0, and Status 0 because b has not signed.
                    if (receive == true)
                    {
                        string receiveUser = rdrSource.GetString("ReceiveUser");
                        string received = rdrSource.GetString("Received");
                        //定义所有人列表
                        List<string> allUserNameList = new List<string>();
                        //定义已签收列表
                        List<string> receivedUserList = new List<string>();
                        string[] receivedUserNameArray;
                        //是否接受所有人
                        bool receiveAll = true;
                        //如果已接受
                        if (!string.IsNullOrEmpty(received))
                        {
                            receivedUserNameArray = received.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string receivedUserName in receivedUserNameArray)
                            {
                                receivedUserList.Add(receivedUserName);
                            }
                        }
                        //如果接受给特定人
                        if (!string.IsNullOrEmpty(receiveUser))
                        {
                            string[] userNameArray = receiveUser.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string userName in userNameArray)
                            {
                                if (!receivedUserList.Contains(userName))
                                {
                                    // receiveAll stays true only if every listed user is also in
                                    // Received. It is also true when ReceiveUser is empty, and
                                    // then no log rows are written.
                                    receiveAll = false;
                                }
                                // A name listed twice in ReceiveUser is added twice, so it gets
                                // two log rows.
                                allUserNameList.Add(userName);
                            }
                        }
                        //插入信息签收表
                        StringBuilder insertSigninContentSql = new StringBuilder();
                        // SigninType is the source ReceiveType plus 1. EndTime is
                        // DateTime.MaxValue formatted with the current culture.
                        insertSigninContentSql.Append("INSERT INTO PE_SigninContent ");
                        insertSigninContentSql.Append("(GeneralID,Title,SigninType,Priority,EndTime,Status)");
                        insertSigninContentSql.Append("VALUES");
                        insertSigninContentSql.Append("(");
                        insertSigninContentSql.Append(m_MaxGeneralId);
                        insertSigninContentSql.Append(",");
                        insertSigninContentSql.Append(rdrSource.GetInsertString("Title"));
                        insertSigninContentSql.Append(",");
                        insertSigninContentSql.Append(rdrSource.GetInt32("ReceiveType") + 1);
                        insertSigninContentSql.Append(",");
                        insertSigninContentSql.Append("0,");
                        insertSigninContentSql.Append("'" + DateTime.MaxValue.ToString() + "',");
                        insertSigninContentSql.Append(receiveAll ? "1" : "0");
                        insertSigninContentSql.Append(")");
                        cmdTarget.CommandText = insertSigninContentSql.ToString();
                        cmdTarget.ExecuteNonQuery();
                        //插入签收记录表
                        foreach (string userName in allUserNameList)
                        {
                            // Single quotes in the user name are doubled so the name stays inside
                            // its SQL string literal.
                            string insertSigninLogSql = "INSERT INTO PE_SigninLog (GeneralID,UserName,IsSignin,SigninTime,IP) VALUES(" + m_MaxGeneralId + ",'" + userName.Replace("'", "''") + "'," + (receivedUserList.Contains(userName) ? "1" : "0") + ",'','')";
                            cmdTarget.CommandText = insertSigninLogSql;
                            cmdTarget.ExecuteNonQuery();
                        }
                    }
                    //插入充值表
                    string insertContentChargeSql = "INSERT INTO PE_ContentCharge (GeneralID,ChargeType,InfoPoint,PitchTime,ReadTimes,DividePercent) VALUES(" + m_MaxGeneralId + "," + rdrSource.GetInt32("ChargeType") + "," + rdrSource.GetInt32("InfoPoint") + "," + rdrSource.GetInt32("PitchTime") + "," + rdrSource.GetInt32("ReadTimes") + "," + rdrSource.GetInt32("DividePercent") + ")";
                    // Every non-redirect article gets one charge row, with its values copied as
                    // integers from the source.
                    cmdTarget.CommandText = insertContentChargeSql;
                    cmdTarget.ExecuteNonQuery();
                    //插入PE_Keywords表
                    UpgradeKeyword(cmdTarget, rdrSource);
                }

            }
        }
        /// <summary>
        /// Links each pipe-separated keyword of the current article to m_MaxGeneralId. A new
        /// keyword is inserted with QuoteTimes 1, and an existing one has its QuoteTimes raised by
        /// one.
        /// </summary>
        private void UpgradeKeyword(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            string keywordString = rdrSource.GetString("Keyword");
            //如果Keyword不为空
            if (!string.IsNullOrEmpty(keywordString))
            {
                keywordString = keywordString.Replace(" ", "");
                // Quotes are doubled before the split, so every keyword can be placed directly
                // inside a quoted SQL string.
                keywordString = keywordString.Replace("'", "''");
                //先分割
                string[] keywordArray = keywordString.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                //遍历keyword
                foreach (string keyword in keywordArray)
                {
                    //查看是否已经存在
                    cmdTarget.CommandText = "SELECT COUNT(*) FROM PE_Keywords WHERE KeywordText='" + keyword + "'";
                    // The (int) casts on ExecuteScalar assume the provider returns Int32 for COUNT
                    // and KeywordID.
                    int keywordCount = (int)cmdTarget.ExecuteScalar();
                    //如果已存在
                    if (keywordCount > 0)
                    {
                        // For a keyword repeated in one article, such as "a|a", the second pass
                        // finds it, adds 1 to QuoteTimes again, and the relation check stops a
                        // duplicate relation row.
                        cmdTarget.CommandText = "SELECT KeywordID FROM PE_Keywords WHERE KeywordText='" + keyword + "'";
                        //获得keyworkId
                        int keywordId = (int)cmdTarget.ExecuteScalar();
                        //增加关键字的量
                        cmdTarget.CommandText = "UPDATE PE_Keywords SET QuoteTimes=QuoteTimes+1 WHERE KeywordText='" + keyword + "'";
                        cmdTarget.ExecuteNonQuery();
                        //查看是否已经存在关系
                        cmdTarget.CommandText = "SELECT Count(*) FROM PE_KeywordRelationShip WHERE KeywordID=" + keywordId + " AND GeneralID=" + m_MaxGeneralId;
                        int relationCount = (int)cmdTarget.ExecuteScalar();
                        //如果不存在关系
                        if (!(relationCount > 0))
                        {
                            //插入关系
                            cmdTarget.CommandText = "INSERT INTO PE_KeywordRelationShip(KeywordID,GeneralID) VALUES(" + keywordId + "," + m_MaxGeneralId + ") ";
                            cmdTarget.ExecuteNonQuery();
                        }
                    }
                    else//如果关键字原来不存在
                    {
                        //插入关键字
                        cmdTarget.CommandText = "INSERT INTO PE_Keywords(KeywordText, KeywordType, Priority, Hits, LastUseTime, GeneralID, QuoteTimes)VALUES('" + keyword + "',1,0,0,'1900-01-01'," + m_MaxGeneralId + ",1)";
                        // The new row records the current GeneralId and a fixed LastUseTime of
                        // 1900-01-01. Its ID is read back by KeywordText, because the insert does
                        // not return it.
                        cmdTarget.ExecuteNonQuery();
                        //获得自增长keywordid
                        cmdTarget.CommandText = "SELECT KeywordID FROM PE_Keywords WHERE KeywordText='" + keyword + "'";
                        int keywordId = (int)cmdTarget.ExecuteScalar();
                        //查询关键字出现的关系
                        cmdTarget.CommandText = "SELECT Count(*) FROM PE_KeywordRelationShip WHERE KeywordID=" + keywordId + " AND GeneralID=" + m_MaxGeneralId;
                        // A keyword inserted just now cannot be linked yet, so this check only
                        // matters for a keyword text already in the table.
                        int relationCount = (int)cmdTarget.ExecuteScalar();
                        //如果不存在关系
                        if (!(relationCount > 0))
                        {
                            //插入关系
                            cmdTarget.CommandText = "INSERT INTO PE_KeywordRelationShip (KeywordID,GeneralID) VALUES(" + keywordId + "," + m_MaxGeneralId + ") ";
                            cmdTarget.ExecuteNonQuery();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 生成拼音
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private string MakeSpellCode(string input)
        {
            // The options ask ChineseSpell to write a question mark for characters it cannot
            // translate and to allow Unicode letters. Quotes are doubled because the caller wraps
            // the result in single quotes.
            input = ChineseSpell.MakeSpellCode(input, SpellOptions.TranslateUnknowWordToInterrogation | SpellOptions.EnableUnicodeLetter);
            if (!string.IsNullOrEmpty(input))
            {
                input = input.Replace("'", "''");
            }
            return input;
        }

        protected string ConvertPaginationType(NullableDataReader rdrSource)
        {
            // Source value 1 maps to the auto-paging label and 2 to the manual-paging label. Any
            // other value, including 0, keeps the no-paging label. The label is returned as a
            // quoted SQL literal.
            string paginationType = "'不分页'";
            switch (rdrSource.GetInt32("PaginationType"))
            {
                case 1:
                    paginationType = "'自动分页'";
                    break;
                case 2:
                    paginationType = "'手动分页'";
                    break;
                default:
                    break;
            }
            return paginationType;
        }

        protected string ConvertStars(NullableDataReader rdrSource)
        {
            // Writes one ★ for each star, so 3 gives '★★★'. A count of 0 or less gives the empty
            // literal ''.
            int stars = rdrSource.GetInt32("Stars");
            string strStar = "'";
            for (int i = 1; i <= stars; i++)
            {
                strStar += "★";
            }
            strStar += "'";
            return strStar;
        }

        protected string ConvertContent(string channelDir, string uploadDir, NullableDataReader rdrSource)
        {
            StringBuilder content = new StringBuilder(rdrSource.GetUnHtmlDecodeInsertString("Content"));
            if (content.Length > 0)
            {
                // The longer token must be replaced first because it starts with the shorter one.
                // Reversing the order would leave "{$UploadDir}" behind. For example, channel
                // "Article" with upload dir "UploadFiles" becomes
                // {PE.SiteConfig.ApplicationPath/}{PE.SiteConfig.uploaddir/}/Article_UploadFiles.
                content.Replace("[InstallDir_ChannelDir]{$UploadDir}", "{PE.SiteConfig.ApplicationPath/}{PE.SiteConfig.uploaddir/}/" + (channelDir + "_" + uploadDir).Replace("'", "''"));

                content.Replace("[InstallDir_ChannelDir]", "{PE.SiteConfig.ApplicationPath/}" + channelDir.Replace("'", "''"));
            }
            return content.ToString();
        }
        protected string ConvertDefaultPicUrl(string channelDir, string uploadDir, NullableDataReader rdrSource)
        {
            // Returns a quoted SQL literal. "/Article/UploadFiles/a.jpg" becomes
            // 'Article_UploadFiles/a.jpg'. Absolute URLs and other paths that start with "/" are
            // kept as they are. A bare "a.jpg" becomes 'Article_UploadFiles/a.jpg'. An empty value
            // becomes ''.
            string defaultPicUrl = rdrSource.GetString("DefaultPicUrl");
            if (!string.IsNullOrEmpty(defaultPicUrl))
            {
                if (defaultPicUrl.StartsWith("/" + channelDir + "/" + uploadDir + "/", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Replace changes every occurrence of the channel/upload prefix, not only the
                    // leading one.
                    return "'" + defaultPicUrl.Replace("/" + channelDir + "/" + uploadDir + "/", channelDir + "_" + uploadDir + "/").Replace("'", "''") + "'";
                }
                else if (defaultPicUrl.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase) ||
                    defaultPicUrl.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase) ||
                    defaultPicUrl.StartsWith("/"))
                {
                    return "'" + defaultPicUrl.Replace("'", "''") + "'";
                }
                else
                {
                    return "'" + (channelDir + "_" + uploadDir + "/" + defaultPicUrl).Replace("'", "''") + "'";
                }
            }
            else
                return "''";

        }

        protected string ConvertUploadFiles(string channelDir, string uploadDir, NullableDataReader rdrSource)
        {
            string uploadFiles = rdrSource.GetString("UploadFiles");
            // Applies the same three path rules as ConvertDefaultPicUrl to each pipe-separated
            // entry, then joins the results with "|" inside one quoted literal.
            StringBuilder strBUloadFiles = new StringBuilder("'");
            if (!string.IsNullOrEmpty(uploadFiles))
            {
                string[] uploadFileArr = uploadFiles.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string filename in uploadFileArr)
                {
                    // The builder already holds the opening quote, so a length above 1 means an
                    // entry has been written and a separator is needed. An empty input gives ''.
                    if (strBUloadFiles.Length > 1)
                    {
                        strBUloadFiles.Append("|");
                    }
                    if (filename.StartsWith("/" + channelDir + "/" + uploadDir + "/", StringComparison.CurrentCultureIgnoreCase))
                    {
                        strBUloadFiles.Append(filename.Replace("/" + channelDir + "/" + uploadDir + "/", channelDir + "_" + uploadDir + "/").Replace("'", "''"));
                    }
                    else
                    {
                        if (filename.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase) ||
                            filename.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase) ||
                            filename.StartsWith("/"))
                        {
                            strBUloadFiles.Append(filename.Replace("'", "''"));
                        }
                        else
                        {
                            strBUloadFiles.Append((channelDir + "_" + uploadDir + "/" + filename).Replace("'", "''"));
                        }
                    }
                }
            }
            strBUloadFiles.Append("'");
            return strBUloadFiles.ToString();
        }

        protected void ConvertFieldType(FieldInfo fieldInfo, NullableDataReader dr)
        {
            DradeZo.SiteFactory.Enumerations.FieldType fieldType;
            // Source codes 1 to 6 map to text, multi-line text, list box, picture, file and
            // date-time. Any other code is treated as text.
            switch (dr.GetInt32("FieldType"))
            {
                case 1:
                    fieldType = DradeZo.SiteFactory.Enumerations.FieldType.TextType;
                    break;
                case 2:
                    fieldType = DradeZo.SiteFactory.Enumerations.FieldType.MultipleTextType;
                    break;
                case 3:
                    fieldType = DradeZo.SiteFactory.Enumerations.FieldType.ListBoxType;
                    break;
                case 4:
                    fieldType = DradeZo.SiteFactory.Enumerations.FieldType.PictureType;
                    break;
                case 5:
                    fieldType = DradeZo.SiteFactory.Enumerations.FieldType.FileType;
                    break;
                case 6:
                    fieldType = DradeZo.SiteFactory.Enumerations.FieldType.DateTimeType;
                    break;
                default:
                    fieldType = DradeZo.SiteFactory.Enumerations.FieldType.TextType;
                    break;
            }
            fieldInfo.FieldType = fieldType;
        }
    }
}
