/*
 * Migrates legacy PE_Article rows into the common-model layout. Each article whose channel still
 * has a row in PE_Channel gets a PE_CommonModel row and a detail row. The detail row goes into
 * PE_U_RedirectLink for external http links, or otherwise into the channel's model table with the
 * channel's custom PE_Field columns appended. Upgrade seeds a GeneralId counter from the target's
 * current maximum and loads the channel-to-model list from AppDomain data. InsertRecord then
 * increments that counter once per migrated article and uses the value as the key of every row it
 * writes, sign-in and keyword rows included. The Convert helpers each return a ready SQL value
 * fragment for one column.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using DradeZo.Enumerations;
using DradeZo.Model.CommonModel;

namespace UpgradeDatabase
{
    /// <summary>
    /// Supplies AbstractTable with the table name, the count and select queries, and the per-row
    /// insert logic for articles.
    /// </summary>
    public class ArticleTable : AbstractTable
    {
        /// <summary>
        /// Maps legacy Status to target Status: 3 becomes 99, 2 becomes 4, 1 becomes 2, and 0, -1
        /// and -2 stay as they are. InsertRecord indexes it directly, so a non-deleted article with
        /// a Status outside -2..3 throws KeyNotFoundException.
        /// </summary>
        private Dictionary<Int32, Int32> m_StatusDic = new Dictionary<Int32, Int32>();
        /// <summary>
        /// InsertRecord binary-searches this list with ChannelIDComparer, so it must already be
        /// sorted in that comparer's order.
        /// </summary>
        private List<ChannelModelRelation> m_ChannelModelRelationList;
        /// <summary>
        /// Running GeneralId counter. It is seeded with the target's maximum, or 0 when that read
        /// fails, and incremented before each migrated article. A maximum of 120 gives the articles
        /// 121, 122 and so on.
        /// </summary>
        private Int32 m_MaxGeneralId;

        public ArticleTable()
        {
            m_StatusDic.Add(3, 99);
            m_StatusDic.Add(2, 4);
            m_StatusDic.Add(1, 2);
            m_StatusDic.Add(0, 0);
            m_StatusDic.Add(-1, -1);
            m_StatusDic.Add(-2, -2);
        }

        public override String NewTableName
        {
            get { return "PE_Article"; }
        }

        protected override String CountCommandText
        {
            get { return "select count(*) from PE_Article"; }
        }

        protected override String SelectCommandText
        {
            get { return "select * from PE_Article order by ArticleID asc"; }
        }

        /// <summary>
        /// Sets the two fields InsertRecord depends on, then returns the result of base.Upgrade
        /// unchanged.
        /// </summary>
        public override Boolean Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级文章内容....\r\n");

            DbCommand cmdTarget = ConnTarget.CreateCommand();
            cmdTarget.CommandText = "SELECT max(GeneralId) FROM PE_CommonModel";

            try
            {
                // The target connection is opened only for this query and closed again in finally,
                // so it is left closed whether the read succeeds or not.
                ConnTarget.Open();
                cmdTarget.ExecuteNonQuery();
                // Any exception from opening the connection or reading the scalar is swallowed,
                // and the counter starts from 0, so new GeneralIds begin at 1.
                m_MaxGeneralId = CLng(cmdTarget.ExecuteScalar());
            }
            catch { m_MaxGeneralId = 0; }
            finally { ConnTarget.Close(); }

            // The cast accepts only a List<ChannelModelRelation> or null. A null here makes the
            // first BinarySearch in InsertRecord throw.
            m_ChannelModelRelationList = (List<ChannelModelRelation>)AppDomain.CurrentDomain.GetData("ChannelModelRelationList_Key");
            return base.Upgrade();
        }

        /// <summary>
        /// Migrates one source article. It finds the channel's model relation and channel row and
        /// skips the article if that row is missing. It then writes the common-model and detail
        /// rows on the branch chosen by LinkUrl. For regular articles it also writes sign-in and
        /// keyword rows. Every row shares the freshly incremented m_MaxGeneralId.
        /// </summary>
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            DbCommand cmdSource = ConnSourceTemp.CreateCommand();

            ChannelModelRelation relation;
            // ChannelIDComparer compares only by ChannelID, and a negative result means no
            // relation exists for this channel.
            Int32 comparisonIndex = m_ChannelModelRelationList.BinarySearch(new ChannelModelRelation(rdrSource.GetInt32("ChannelID")),
                                                                          new ChannelIDComparer());

            // With no mapping, a relation is built from the channel ID alone, and its TableName
            // and ModelId are used as that constructor leaves them.
            if (comparisonIndex < 0)
            {
                relation = new ChannelModelRelation(rdrSource.GetInt32("ChannelID"));
            }
            else
            {
                relation = m_ChannelModelRelationList[comparisonIndex];
            }


            // cmdSource is reused, first for the channel row here and later for the channel's
            // PE_Field rows.
            cmdSource.CommandText = "SELECT * FROM PE_Channel WHERE ChannelID=" + rdrSource.GetInt32("ChannelID");
            String tableName = relation.TableName, channelDir = String.Empty, uploadDir = String.Empty;
            Boolean blnExisted = false;

            // Only the first matching channel row is read; ChannelDir and UploadDir feed the path
            // rewriting in ConvertContent, ConvertDefaultPicUrl and ConvertUploadFiles.
            using (NullableDataReader rdr = new NullableDataReader(cmdSource.ExecuteReader()))
            {
                if (rdr.Read())
                {
                    blnExisted = true;
                    channelDir = rdr.GetString("ChannelDir");
                    uploadDir = rdr.GetString("UploadDir");
                }
            }

            // An article whose ChannelID has no PE_Channel row writes nothing and does not consume
            // a GeneralId.
            if (blnExisted)
            {
                m_MaxGeneralId += 1;
                Int32 classId = rdrSource.GetInt32("ClassID");
                // ClassID -1 becomes ChannelID plus the ClassMaxId value stored in AppDomain data.
                // For example, ChannelID 4 with ClassMaxId 250 gives NodeId 254.
                if (classId == -1) classId = rdrSource.GetInt32("ChannelID") + (Int32)AppDomain.CurrentDomain.GetData("ClassMaxId");

                Int32 status = 0;
                // Deleted takes precedence and stores -4; otherwise Status goes through
                // m_StatusDic, so legacy 1 becomes 2.
                if (rdrSource.GetBoolean("Deleted")) status = -4; else status = m_StatusDic[rdrSource.GetInt32("Status")];

                //外部链接文章
                String linkUrl = rdrSource.GetString("LinkUrl");

                if (!String.IsNullOrEmpty(linkUrl) && linkUrl.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                {
                    // The unboxing cast needs an Int32 stored under this AppDomain key.
                    Int32 redirectLinkModelId = (Int32)AppDomain.CurrentDomain.GetData("RedirectLinkModelId");
                    // UpdateTime is reused for InputTime and PassedTime. The VALUES list must keep
                    // the column list's order, so adding a column means editing both lists.
                    cmdTarget.CommandText = "INSERT INTO PE_CommonModel (GeneralId, NodeId, ModelId, ItemId, TableName, Title, Inputer, Hits, DayHits, WeekHits, " +
                                            "MonthHits, LinkType, UpdateTime, CreateTime, TemplateFile, Status, EliteLevel, Priority, CommentAudited, CommentUnAudited," +
                                            "SigninType,InputTime,PassedTime,Editor,LastHitTime,DefaultPicUrl,UploadFiles) VALUES (" +
                                            m_MaxGeneralId + ","
                                            + classId.ToString() + ","                     //NodeId
                                            + redirectLinkModelId + ","                     //ModelId
                                            + rdrSource.GetInt32("ArticleID") + ",'PE_U_RedirectLink',"   //ItemId
                                            + rdrSource.GetInsertString("Title") + ","      //Title
                                            + rdrSource.GetInsertString("Inputer") + ","    //Inputer
                                            + rdrSource.GetInt32("Hits") + ",0,0,0,0,"      //Hits DayHits WeekHits MonthHits LinkType
                                            + rdrSource.GetInsertDateTime("UpdateTime") + ",'','',"        //UpdateTime CreateTime TemplateFile
                                            + status.ToString() + ",0,0,0,0,0,"             //Status EliteLevel Priority CommentAudited CommentUnAudited SigninType
                                            + rdrSource.GetInsertDateTime("UpdateTime") + ","//InputTime
                                            + rdrSource.GetInsertDateTime("UpdateTime") + ","//PassedTime
                                            + rdrSource.GetInsertString("Editor") + ",'','','')";         //Editor LastHitTime DefaultPicUrl UploadFiles
                    cmdTarget.ExecuteNonQuery();

                    // The redirect row takes the same GeneralId as its ID, which ties it to the
                    // PE_CommonModel row just inserted.
                    StringBuilder sb = new StringBuilder();
                    sb.Append("INSERT INTO PE_U_RedirectLink (ID, RedirectLink)VALUES(");
                    sb.Append(m_MaxGeneralId);
                    sb.Append("," + rdrSource.GetInsertString("LinkUrl") + ")");

                    cmdTarget.CommandText = sb.ToString();
                    cmdTarget.ExecuteNonQuery();
                }
                else
                {
                    // Holds the channel's custom fields in FieldID order. That order decides both
                    // the extra column names and the order of their values in the detail insert
                    // below; 60 is only the initial capacity.
                    List<FieldInfo> fieldInfoList = new List<FieldInfo>(60);

                    cmdSource.CommandText = "SELECT * FROM PE_Field WHERE ChannelID=" + rdrSource.GetInt32("ChannelID") +
                                            " ORDER BY FieldID ASC";
                    using (NullableDataReader dr = new NullableDataReader(cmdSource.ExecuteReader()))
                    {
                        while (dr.Read())
                        {
                            FieldInfo fieldInfo = new FieldInfo();
                            // Id and FieldName both take the legacy FieldName. Id later serves
                            // both as the target column name and as the source column to read.
                            fieldInfo.Id = dr.GetString("FieldName");
                            fieldInfo.FieldName = dr.GetString("FieldName");
                            fieldInfo.FieldAlias = dr.GetString("Title");
                            fieldInfo.Tips = dr.GetString("Tips");
                            fieldInfo.DefaultValue = dr.GetString("DefaultValue");
                            fieldInfo.EnableNull = dr.GetBoolean("EnableNull");
                            ConvertFieldType(fieldInfo, dr);

                            fieldInfo.FieldLevel = 1;

                            // OrderId is 1-based by read position, so the third field read gets 3.
                            fieldInfo.OrderId = fieldInfoList.Count + 1;
                            fieldInfoList.Add(fieldInfo);
                        }
                    }

                    // Same layout as the redirect insert, but with the channel's ModelId and table
                    // name. DefaultPicUrl and UploadFiles are rewritten to the new upload paths,
                    // and those helpers return quoted literals, so no quotes are added around
                    // them.
                    cmdTarget.CommandText = "INSERT INTO PE_CommonModel (GeneralId, NodeId, ModelId, ItemId, TableName, Title, Inputer, Hits, DayHits, WeekHits, " +
                                            "MonthHits, LinkType, UpdateTime, CreateTime, TemplateFile, Status, EliteLevel, Priority, CommentAudited, CommentUnAudited," +
                                            "SigninType,InputTime,PassedTime,Editor,LastHitTime,DefaultPicUrl,UploadFiles) VALUES (" +
                                            m_MaxGeneralId + ","
                                            + classId.ToString() + ","                     //NodeId
                                            + relation.ModelId.ToString() + ","            //ModelId
                                            + rdrSource.GetInt32("ArticleID") + ",'" + tableName + "'," //ItemId
                                            + rdrSource.GetInsertString("Title") + ","      //Title
                                            + rdrSource.GetInsertString("Inputer") + ","    //Inputer
                                            + rdrSource.GetInt32("Hits") + ",0,0,0,0,"      //Hits DayHits WeekHits MonthHits LinkType
                                            + rdrSource.GetInsertDateTime("UpdateTime") + ",'','',"        //UpdateTime CreateTime TemplateFile
                                            + status.ToString() + ",0,0,0,0,0,"             //Status EliteLevel Priority CommentAudited CommentUnAudited SigninType
                                            + rdrSource.GetInsertDateTime("UpdateTime") + ","//InputTime
                                            + rdrSource.GetInsertDateTime("UpdateTime") + ","//PassedTime
                                            + rdrSource.GetInsertString("Editor") + ",'',"        //Editor LastHitTime
                                            + ConvertDefaultPicUrl(channelDir, uploadDir, rdrSource) + ",";  //DefaultPicUrl
                    // The statement is completed in pieces, and the closing parenthesis must come
                    // after UploadFiles for the INSERT to be well formed.
                    cmdTarget.CommandText += ConvertUploadFiles(channelDir, uploadDir, rdrSource);//UploadFiles
                    cmdTarget.CommandText += ")";

                    cmdTarget.ExecuteNonQuery();

                    StringBuilder sb = new StringBuilder();

                    // Detail row in the channel's model table: thirteen fixed columns, then one
                    // column per custom field. Both loops below walk fieldInfoList in the same
                    // order, so names and values line up.
                    sb.Append("INSERT INTO " + tableName + " (ID, TitleIntact, Subheading, Author, CopyFrom, Keyword, IncludePic, [Content], TitleFontColor, Intro " +
                              ", Stars , PaginationType , MaxCharPerPage ");

                    foreach (FieldInfo fieldInfo in fieldInfoList)
                    {
                        // Brackets quote the name as an identifier, and a ] inside it is doubled,
                        // so a]b becomes [a]]b].
                        sb.Append(",[" + fieldInfo.Id.Replace("]", "]]") + "]");
                    }
                    sb.Append(") VALUES (");
                    sb.Append(m_MaxGeneralId + ",");
                    sb.Append(rdrSource.GetInsertString("TitleIntact") + ",");
                    sb.Append(rdrSource.GetInsertString("Subheading") + ",");
                    sb.Append(rdrSource.GetInsertString("Author") + ",");
                    sb.Append(rdrSource.GetInsertString("CopyFrom") + ",");
                    sb.Append(rdrSource.GetInsertString("Keyword") + ",");
                    sb.Append(rdrSource.GetInt32("IncludePic") + ",");
                    sb.Append(ConvertContent(channelDir, uploadDir, rdrSource) + ",");
                    sb.Append(rdrSource.GetInsertString("TitleFontColor") + ",");
                    sb.Append(rdrSource.GetInsertString("Intro") + ",");
                    sb.Append(ConvertStars(rdrSource) + ",");
                    sb.Append(ConvertPaginationType(rdrSource) + ",");
                    sb.Append(rdrSource.GetInt32("MaxCharPerPage"));

                    foreach (FieldInfo fieldInfo in fieldInfoList)
                    {
                        // Date-time custom fields go through GetInsertDateTime; every other type,
                        // including picture and file fields, goes through GetInsertString.
                        if (fieldInfo.FieldType == DradeZo.Enumerations.FieldType.DateTimeType)
                        {
                            sb.Append("," + rdrSource.GetInsertDateTime(fieldInfo.Id));
                        }
                        else
                        {
                            sb.Append("," + rdrSource.GetInsertString(fieldInfo.Id));
                        }
                    }
                    sb.Append(")");

                    cmdTarget.CommandText = sb.ToString();
                    cmdTarget.ExecuteNonQuery();

                    //升级签收
                    if (rdrSource.GetBoolean("Receive"))
                    {
                        String creceiveUser = rdrSource.GetString("ReceiveUser");
                        String strReceived = rdrSource.GetString("Received");
                        List<String> lstCreceive = new List<String>();
                        List<String> lstCesigned = new List<String>();

                        if (!String.IsNullOrEmpty(strReceived))
                        {
                            String[] arrReceived = strReceived.Split(new String[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (String received in arrReceived)
                                lstCesigned.Add(received);
                        }


                        // The flag turns false when any required user is missing from the signed
                        // list, and it stays true when ReceiveUser is empty. ReceiveUser "a,b"
                        // with Received "a" gives Status 0, and with Received "a|b" it gives 1.
                        Boolean blnExecutedAll = true;
                        if (!String.IsNullOrEmpty(creceiveUser))
                        {
                            String[] arrCReceiveUser = creceiveUser.Split(new String[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (String creve in arrCReceiveUser)
                            {
                                if (!lstCesigned.Contains(creve))
                                    blnExecutedAll = false;

                                // Receivers are kept in order and with duplicates, so a name
                                // listed twice gets two log rows.
                                lstCreceive.Add(creve);
                            }
                        }


                        StringBuilder sbSigninContent = new StringBuilder();
                        sbSigninContent.Append("INSERT INTO PE_SigninContent (GeneralID,Title,SigninType,Priority,EndTime,Status)VALUES(");
                        sbSigninContent.Append(m_MaxGeneralId); sbSigninContent.Append(",");
                        sbSigninContent.Append(rdrSource.GetInsertString("Title")); sbSigninContent.Append(",");
                        // SigninType is the legacy ReceiveType plus one, so 0 becomes 1. EndTime
                        // is DateTime.MaxValue formatted with the current culture.
                        sbSigninContent.Append(rdrSource.GetInt32("ReceiveType") + 1); sbSigninContent.Append(",");
                        sbSigninContent.Append("0,"); sbSigninContent.Append("'" + DateTime.MaxValue.ToString() + "',");
                        sbSigninContent.Append(blnExecutedAll ? "1" : "0"); //Status
                        sbSigninContent.Append(")");

                        cmdTarget.CommandText = sbSigninContent.ToString();
                        cmdTarget.ExecuteNonQuery();


                        // Writes one PE_SigninLog row per required user, with IsSignin 1 if the
                        // name appears in Received. Signers not listed in ReceiveUser get no row.
                        foreach (String creceiver in lstCreceive)
                        {
                            String sqlSigninLog = "INSERT INTO PE_SigninLog (GeneralID,UserName,IsSignin,SigninTime,IP) VALUES(" + m_MaxGeneralId + ",'" +
                                               creceiver.Replace("'", "''") + "'," + (lstCesigned.Contains(creceiver) ? "1" : "0") + ",'','')";
                            cmdTarget.CommandText = sqlSigninLog;
                            cmdTarget.ExecuteNonQuery();
                        }

                    }

                    //升级关键字标签
                    String strKeyword = rdrSource.GetString("Keyword");
                    // Each |-separated tag either adds this GeneralId to its existing PE_Keywords
                    // row or creates a new row. Tags created by earlier articles are found here,
                    // so the result depends on processing order. A tag repeated within one article
                    // is referenced twice.
                    if (!String.IsNullOrEmpty(strKeyword))
                    {
                        String[] arrKeyword = strKeyword.Split(new String[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (String keyword in arrKeyword)
                        {
                            String keywordSql = keyword.Replace("'", "''");
                            cmdTarget.CommandText = "SELECT COUNT(*) FROM PE_Keywords WHERE KeywordText='" + keywordSql + "'";
                            // The unboxing cast expects COUNT(*) to come back as an Int32.
                            Int32 keywordCount = (Int32)cmdTarget.ExecuteScalar();

                            if (keywordCount > 0)
                            {
                                //数据库已有此标签
                                cmdTarget.CommandText = "SELECT arrGeneralID FROM PE_Keywords WHERE KeywordText='" + keywordSql + "'";

                                String arrGeneralIDNew = String.Empty;
                                using (NullableDataReader dr = new NullableDataReader(cmdTarget.ExecuteReader()))
                                {
                                    if (dr.Read())
                                    {
                                        String arrGeneralID = dr.GetString("arrGeneralID");
                                        if (String.IsNullOrEmpty(arrGeneralID))
                                        {
                                            // An empty list becomes just this id; otherwise the id
                                            // is appended after a comma, so "7,12" becomes
                                            // "7,12,121".
                                            arrGeneralIDNew = m_MaxGeneralId.ToString();
                                        }
                                        else
                                        {
                                            arrGeneralIDNew = arrGeneralID + "," + m_MaxGeneralId;
                                        }
                                    }
                                }

                                // Updates every row with this KeywordText and raises QuoteTimes by
                                // one per reference.
                                cmdTarget.CommandText = "UPDATE PE_Keywords SET arrGeneralID='" + arrGeneralIDNew.Replace("'", "''") + "',QuoteTimes=QuoteTimes+1 WHERE KeywordText='" + keywordSql + "'";
                                cmdTarget.ExecuteNonQuery();
                            }
                            else
                            {
                                // A new tag gets KeywordType 1, zero priority and hits,
                                // LastUseTime 1900-01-01, this GeneralId as its only reference and
                                // QuoteTimes 1.
                                cmdTarget.CommandText = "INSERT INTO PE_Keywords(KeywordText, KeywordType, Priority, Hits, LastUseTime, arrGeneralID, QuoteTimes)VALUES('" +
                                                        keywordSql + "',1,0,0,'1900-01-01','" + m_MaxGeneralId + "',1)";
                                cmdTarget.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a quoted literal naming the pagination mode: 1 gives the automatic label, 2 the
        /// manual label, and any other value, 0 included, the no-pagination label.
        /// </summary>
        protected String ConvertPaginationType(NullableDataReader rdrSource)
        {
            String convertedField = "'不分页'";
            switch (rdrSource.GetInt32("PaginationType"))
            {
                case 1:
                    convertedField = "'自动分页'";
                    break;
                case 2:
                    convertedField = "'手动分页'";
                    break;
            }
            return convertedField;
        }

        /// <summary>
        /// Returns a quoted literal with one ★ per star, so 3 gives '★★★'. A count of 0 or below
        /// gives ''.
        /// </summary>
        protected String ConvertStars(NullableDataReader rdrSource)
        {
            Int32 stars = rdrSource.GetInt32("Stars");
            String convertedField = "'";
            for (Int32 i = 1; i <= stars; i++)
            {
                convertedField += "★";
            }
            convertedField += "'";
            return convertedField;
        }

        /// <summary>
        /// Rewrites legacy path placeholders inside the insertable Content value. The combined
        /// placeholder is replaced first, because replacing [InstallDir_ChannelDir] first would
        /// break it apart. With ChannelDir Article and UploadDir UploadFiles,
        /// [InstallDir_ChannelDir]{$UploadDir} becomes
        /// {PE.SiteConfig.ApplicationPath/}{PE.SiteConfig.uploaddir/}/Article_UploadFiles.
        /// </summary>
        protected String ConvertContent(String channelDir, String uploadDir, NullableDataReader rdrSource)
        {
            StringBuilder sb = new StringBuilder(rdrSource.GetInsertString("Content"));
            if (sb.Length > 0)
            {
                // Quotes in the inserted path are doubled because the path lands inside an already
                // quoted SQL literal.
                sb.Replace("[InstallDir_ChannelDir]{$UploadDir}", "{PE.SiteConfig.ApplicationPath/}{PE.SiteConfig.uploaddir/}/" + (channelDir + "_" + uploadDir).Replace("'", "''"));
                sb.Replace("[InstallDir_ChannelDir]", "{PE.SiteConfig.ApplicationPath/}" + channelDir.Replace("'", "''"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns DefaultPicUrl as a quoted literal in the new upload layout. With ChannelDir
        /// Article and UploadDir UploadFiles, /Article/UploadFiles/2008/a.jpg becomes
        /// Article_UploadFiles/2008/a.jpg. http and https URLs and other paths starting with / are
        /// kept as they are. A bare relative path such as 2008/a.jpg gets the Article_UploadFiles/
        /// prefix, and an empty value gives ''.
        /// </summary>
        protected String ConvertDefaultPicUrl(String channelDir, String uploadDir, NullableDataReader rdrSource)
        {
            String defaultPicUrl = rdrSource.GetString("DefaultPicUrl");
            if (!String.IsNullOrEmpty(defaultPicUrl))
            {
                if (defaultPicUrl.StartsWith("/" + channelDir + "/" + uploadDir + "/", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Replace rewrites every occurrence of the old prefix, not only the leading
                    // one.
                    return ("'" + defaultPicUrl.Replace("/" + channelDir + "/" + uploadDir + "/", channelDir + "_" + uploadDir + "/").Replace("'", "''") + "'");
                }
                else if (defaultPicUrl.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase)
                      || defaultPicUrl.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase)
                      || defaultPicUrl.StartsWith("/"))
                {
                    return ("'" + defaultPicUrl.Replace("'", "''") + "'");
                }

                return ("'" + (channelDir + "_" + uploadDir + "/" + defaultPicUrl).Replace("'", "''") + "'");
            }
            return "''";
        }

        /// <summary>
        /// Applies the ConvertDefaultPicUrl rules to each |-separated entry and rejoins the entries
        /// with | inside one quoted literal. With ChannelDir Article and UploadDir UploadFiles,
        /// "a.jpg|/x/b.jpg" becomes 'Article_UploadFiles/a.jpg|/x/b.jpg', and empty input gives ''.
        /// </summary>
        protected String ConvertUploadFiles(String channelDir, String uploadDir, NullableDataReader rdrSource)
        {
            String uploadFiles = rdrSource.GetString("UploadFiles");
            StringBuilder sbUploadFiles = new StringBuilder("'");
            if (!String.IsNullOrEmpty(uploadFiles))
            {
                String[] arrUploadFiles = uploadFiles.Split(new String[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (String tempUploadFile in arrUploadFiles)
                {
                    // A length above 1 means an entry already follows the opening quote, so the
                    // separator only goes between entries.
                    if (sbUploadFiles.Length > 1) { sbUploadFiles.Append("|"); }

                    if (tempUploadFile.StartsWith("/" + channelDir + "/" + uploadDir + "/", StringComparison.CurrentCultureIgnoreCase))
                    {
                        sbUploadFiles.Append(tempUploadFile.Replace("/" + channelDir + "/" + uploadDir + "/", channelDir + "_" + uploadDir + "/").Replace("'", "''"));
                    }
                    else if (tempUploadFile.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase)
                             || tempUploadFile.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase)
                             || tempUploadFile.StartsWith("/"))
                    {
                        sbUploadFiles.Append(tempUploadFile.Replace("'", "''"));
                    }
                    else
                    {
                        sbUploadFiles.Append((channelDir + "_" + uploadDir + "/" + tempUploadFile).Replace("'", "''"));
                    }
                }
            }
            sbUploadFiles.Append("'");
            return sbUploadFiles.ToString();
        }

        /// <summary>
        /// Maps legacy FieldType codes 1 to 6 to text, multi-line text, list box, picture, file and
        /// date-time. Any other code falls back to TextType.
        /// </summary>
        protected void ConvertFieldType(FieldInfo fieldInfo, NullableDataReader dr)
        {
            Int32 fieldTypeLegacy = dr.GetInt32("FieldType");
            DradeZo.Enumerations.FieldType fieldTypeNew;
            switch (fieldTypeLegacy)
            {
                case 1:
                    fieldTypeNew = DradeZo.Enumerations.FieldType.TextType;
                    break;
                case 2:
                    fieldTypeNew = DradeZo.Enumerations.FieldType.MultipleTextType;
                    break;
                case 3:
                    fieldTypeNew = DradeZo.Enumerations.FieldType.ListBoxType;
                    break;
                case 4:
                    fieldTypeNew = DradeZo.Enumerations.FieldType.PictureType;
                    break;
                case 5:
                    fieldTypeNew = DradeZo.Enumerations.FieldType.FileType;
                    break;
                case 6:
                    fieldTypeNew = DradeZo.Enumerations.FieldType.DateTimeType;
                    break;
                default:
                    fieldTypeNew = DradeZo.Enumerations.FieldType.TextType;
                    break;
            }
            fieldInfo.FieldType = fieldTypeNew;
        }
    }
}
