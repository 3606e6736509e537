/*
 * Moves photo records from the old PE_Photo layout into the new content model. Upgrade seeds a
 * GeneralId counter from PE_CommonModel and loads the channel-to-model relation list from
 * AppDomain data, then hands over to base.Upgrade. InsertRecord handles one source photo at a
 * time. It looks up the photo's channel and that channel's custom fields. If the channel exists,
 * it writes a PE_CommonModel row, a row in the channel's model table keyed by the same GeneralId,
 * and PE_Keywords links. Upgrade must run before InsertRecord, and m_MaxGeneralId carries over
 * from row to row.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Enumerations;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 图片表迁移
    /// 迁移新表名：PE_Photo
    /// </summary>
    public class PhotoTable : AbstractTable
    {

        /// <summary>
        /// Maps old status codes to new ones; a code missing from the map makes the lookup in
        /// InsertRecord throw KeyNotFoundException.
        /// </summary>
        Dictionary<int, int> m_StatusDic;//文章状态

        /// <summary>
        /// Builds the status table once per instance; InsertRecord reads it for every photo that is
        /// not flagged as deleted.
        /// </summary>
        public PhotoTable()
        {
            //文章状态：3：已审核终审=>99 2：已初审=>4 1：待审核=>2 0=>0 -1=>-1 -2=>-2
            m_StatusDic = new Dictionary<int, int>();
            m_StatusDic.Add(3, 99);
            m_StatusDic.Add(2, 4);
            m_StatusDic.Add(1, 2);
            m_StatusDic.Add(0, 0);
            m_StatusDic.Add(-1, -1);
            m_StatusDic.Add(-2, -2);
        }

        /// <summary>
        /// Set in Upgrade from AppDomain data stored under "ChannelModelRelationList_Key".
        /// InsertRecord finds each photo's channel in it with BinarySearch, which only gives
        /// correct results if the list is ordered the way ChannelIDComparer compares channel IDs.
        /// </summary>
        List<ChannelModelRelation> m_ChannelModelRelationList; //栏目-模型映射表

        /// <summary>
        /// Holds the last GeneralId assigned. It is raised by one for each photo whose channel
        /// exists and is used as the PE_CommonModel key, the photo row ID and the keyword
        /// reference.
        /// </summary>
        int m_MaxGeneralId;//通用表本次最大Id

        /// <summary>
        /// The name reported as the target; the detail rows themselves go to the table named by
        /// each channel's relation, so they can land in several tables.
        /// </summary>
        public override string NewTableName
        {
            get { return "PE_Photo"; }
        }

        protected override string CountCommandText
        {
            get { return "select count(*) from PE_Photo"; }
        }

        /// <summary>
        /// Photos are read in ascending PhotoID order. If rows are inserted in read order,
        /// GeneralIds rise with PhotoID.
        /// </summary>
        protected override string SelectCommandText
        {
            get { return "select * from PE_Photo order by PhotoID asc"; }
        }

        /// <summary>
        /// Seeds the GeneralId counter from the current table maximum, so new IDs follow rows
        /// already added by earlier migrations.
        /// </summary>
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级图片内容....\r\n");
            //获取通用表最大GeneralId
            DbCommand cmdTemp = ConnTarget.CreateCommand();
            cmdTemp.CommandText = "SELECT max(GeneralId) FROM PE_CommonModel";
            try
            {
                // The target connection is opened only for this scalar query and closed in
                // finally, so it is closed again before base.Upgrade runs.
                ConnTarget.Open();
                // An empty PE_CommonModel or any query error starts the counter at 0, so the first
                // photo gets GeneralId 1.
                m_MaxGeneralId = CLng(cmdTemp.ExecuteScalar());
            }
            catch 
            {
                 m_MaxGeneralId =0;
            }
            finally 
            { 
                ConnTarget.Close(); 
            }
            // Whatever stored this list in the AppDomain must have done so earlier in the run. If
            // nothing was stored, the cast yields null and the first lookup in InsertRecord fails.
            m_ChannelModelRelationList = (List<ChannelModelRelation>)AppDomain.CurrentDomain.GetData("ChannelModelRelationList_Key");
            return base.Upgrade();
        }

        /// <summary>
        /// Handles one source photo through cmdTarget. It reads the channel row and custom fields
        /// over ConnSourceTemp, which is not opened here. If the channel row is missing, nothing is
        /// written and no GeneralId is used.
        /// </summary>
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            //获取图片所属栏目：上传路径、栏目字符名、栏目自定义字段
            DbCommand cmdSourceTemp = ConnSourceTemp.CreateCommand();
            cmdSourceTemp.CommandText = "SELECT * FROM PE_Channel WHERE ChannelID=" + rdrSource.GetInt32("ChannelID");
            // A channel missing from the relation list gives a negative index, and this indexer
            // throws.
            ChannelModelRelation channelModelRelation = m_ChannelModelRelationList[m_ChannelModelRelationList.BinarySearch(new ChannelModelRelation(rdrSource.GetInt32("ChannelID")), new ChannelIDComparer())];
            // tableName names the per-model table that receives the detail row in the second
            // INSERT and is also stored in PE_CommonModel.TableName.
            string tableName = channelModelRelation.TableName;


            string channelDir = "";
            string uploadDir = "";
            bool channelExist = false;
            // Only the first matching channel row is read; ChannelDir and UploadDir feed the path
            // rewriting in ConvertPhotoThumb and ConvertPhotoUrl. The using block closes this
            // reader before cmdSourceTemp is reused for the PE_Field query.
            using (NullableDataReader rdrSourceTemp = new NullableDataReader(cmdSourceTemp.ExecuteReader()))
            {
                if (rdrSourceTemp.Read())
                {
                    channelExist = true;
                    channelDir = rdrSourceTemp.GetString("ChannelDir");
                    uploadDir = rdrSourceTemp.GetString("UploadDir");
                }
            }

            //栏目存在时进行迁移
            if (channelExist)
            {
                //获取该栏目的自定义字段
                List<FieldInfo> fieldList = new List<FieldInfo>();
                // Custom fields are read in FieldID order. That one order fixes both the column
                // list and the value list of the model-table insert, so the two stay aligned.
                cmdSourceTemp.CommandText = "SELECT * FROM PE_Field WHERE ChannelID=" + rdrSource.GetInt32("ChannelID") + " ORDER BY FieldID ASC";
                using (NullableDataReader rdr = new NullableDataReader(cmdSourceTemp.ExecuteReader()))
                {
                    while (rdr.Read())
                    {
                        FieldInfo fieldInfo = new FieldInfo();
                        // Id and FieldName both take the old FieldName. Id later names the target
                        // column and is also the column read from the source photo row.
                        fieldInfo.Id = rdr.GetString("FieldName");
                        fieldInfo.FieldName = rdr.GetString("FieldName");
                        fieldInfo.FieldAlias = rdr.GetString("Title");
                        fieldInfo.Tips = rdr.GetString("Tips");
                        fieldInfo.DefaultValue = rdr.GetString("DefaultValue");
                        fieldInfo.EnableNull = rdr.GetBoolean("EnableNull");
                        ConvertFieldType(fieldInfo, rdr);
                        fieldInfo.FieldLevel = 1;
                        // OrderId counts from 1 in read order, so the third field read gets 3.
                        fieldInfo.OrderId = fieldList.Count + 1;
                        fieldList.Add(fieldInfo);
                    }
                }

                // Incremented only after the channel is confirmed, so skipped photos use no ID.
                m_MaxGeneralId++;

                // ClassID becomes NodeId in PE_CommonModel. For example, a special-topic photo
                // (ClassID -1) in ChannelID 3, with ClassMaxId 120, gets NodeId 123.
                int _nodeId = rdrSource.GetInt32("ClassID");
                //-1：专题栏目，为避免与本地栏目ID冲突，将其加上总栏目数，再与框架内栏目ID错开
                if (_nodeId == -1) _nodeId = rdrSource.GetInt32("ChannelID") + (int)(AppDomain.CurrentDomain.GetData("ClassMaxId"));

                //状态转换
                int status = 0;
                if (rdrSource.GetBoolean("Deleted"))
                {
                    // A deleted flag overrides the mapped status.
                    status = -4;
                }
                else
                {
                    status = m_StatusDic[rdrSource.GetInt32("Status")];
                }

                //插入通用表
                cmdTarget.CommandText = "INSERT INTO PE_CommonModel (GeneralId, NodeId, ModelId, ItemId, TableName, Title, Inputer, "
                    + "Hits, DayHits, WeekHits, MonthHits, LinkType, UpdateTime, CreateTime, TemplateFile, Status, EliteLevel, Priority, "
                    + "CommentAudited, CommentUnAudited,SigninType,"
                    + "InputTime,PassedTime,Editor,LastHitTime,DefaultPicUrl,UploadFiles) VALUES ("
                    + m_MaxGeneralId + "," + _nodeId + "," + channelModelRelation.ModelId + "," + rdrSource.GetInt32("PhotoID")
                    + ",'" + tableName + "'," + rdrSource.GetInsertString("PhotoName") + "," + rdrSource.GetInsertString("Inputer") + "," + rdrSource.GetInt32("Hits") + ","
                    + rdrSource.GetInt32("DayHits") + "," + rdrSource.GetInt32("WeekHits") + "," + rdrSource.GetInt32("MonthHits")
                    + ",0," + rdrSource.GetInsertDateTime("UpdateTime") + ",'','',"
                    + status 
                    + ",0,0,0,0,0,"
                    + rdrSource.GetInsertDateTime("UpdateTime") + ","
                    + rdrSource.GetInsertDateTime("UpdateTime") + "," + rdrSource.GetInsertString("Editor") + ","
                    + rdrSource.GetInsertDateTime("LastHitTime") + ","
                    +ConvertPhotoThumb(channelDir,uploadDir,rdrSource) + ",'')";
                // The common row goes in first, and its GeneralId is reused as the ID of the
                // model-table row below. ItemId keeps the old PhotoID, UpdateTime also fills
                // InputTime and PassedTime, and DefaultPicUrl gets the same converted thumbnail as
                // the model row's PhotoThumb.
                cmdTarget.ExecuteNonQuery();


                //插入图片表
                //字段名
                StringBuilder strSql = new StringBuilder();
                // Eight fixed columns come first, then one column per custom field, named by
                // FieldInfo.Id.
                strSql.Append("INSERT INTO " + tableName + " (ID, Author, CopyFrom, Keyword, PhotoThumb, PhotoUrl, PhotoIntro, Stars");
                foreach (FieldInfo fieldInfo in fieldList)
                {
                    strSql.Append("," + fieldInfo.Id);
                }
                // Same builder as strSql, not a copy; the column list and the values end up in one
                // statement.
                StringBuilder strValues = strSql;
                strValues.Append(") VALUES (" + m_MaxGeneralId + ","
                    + rdrSource.GetInsertString("Author") + ","
                    + rdrSource.GetInsertString("CopyFrom") + ","
                    + rdrSource.GetInsertString("Keyword") + ","
                    + ConvertPhotoThumb(channelDir, uploadDir, rdrSource) + ","  //图片表简缩略图地址
                    + ConvertPhotoUrl(channelDir, uploadDir, rdrSource) + ","      //图片表组图地址
                    + rdrSource.GetInsertString("PhotoIntro") + ","
                    + ConvertStars(rdrSource));
                // Custom field values follow in the same fieldList order as the column names. Date
                // fields go through GetInsertDateTime and all others through GetInsertString, each
                // read from the source photo row under the field's name.
                foreach (FieldInfo fieldInfo in fieldList)
                {
                    if (fieldInfo.FieldType == DradeZo.SiteFactory.Enumerations.FieldType.DateTimeType)
                    {
                        strSql.Append("," + rdrSource.GetInsertDateTime(fieldInfo.Id));
                    }
                    else
                    {
                        strSql.Append("," + rdrSource.GetInsertString(fieldInfo.Id));
                    }
                }
                strSql.Append(")");
                cmdTarget.CommandText = strSql.ToString();
                // Runs after the PE_CommonModel insert, so the ID written here already has its
                // common row.
                cmdTarget.ExecuteNonQuery();


                //插入关键字
                string strKeywords = rdrSource.GetString("Keyword");
                if (!string.IsNullOrEmpty(strKeywords))
                {
                    // Keyword holds words separated by "|", and empty pieces are dropped, so
                    // "a||b|" gives "a" and "b". A word repeated within one photo's list is
                    // processed once per occurrence.
                    string[] keywords = strKeywords.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string keyword in keywords)
                    {
                        // Quotes are doubled once here, and the escaped text is reused in every
                        // statement below.
                        string keywordText = keyword.Replace("'", "''");
                        cmdTarget.CommandText = "SELECT COUNT(*) FROM PE_Keywords WHERE KeywordText='" + keywordText + "'";
                        int keywordCount = (int)cmdTarget.ExecuteScalar();
                        // The count decides the branch: an existing keyword gets the new GeneralId
                        // appended, and an unknown one is inserted.
                        if (keywordCount > 0)
                        {
                            cmdTarget.CommandText = "SELECT arrGeneralID FROM PE_Keywords WHERE KeywordText='" + keywordText + "'";
                            string arrGeneralID = "";
                            using (NullableDataReader rdrKeywords = new NullableDataReader(cmdTarget.ExecuteReader()))
                            {
                                if (rdrKeywords.Read())
                                {
                                    string tempID = rdrKeywords.GetString("arrGeneralID");
                                    if (string.IsNullOrEmpty(tempID))
                                    {
                                        // arrGeneralID keeps a comma-separated list of GeneralIds,
                                        // extended once for each photo that uses the keyword.
                                        arrGeneralID = m_MaxGeneralId.ToString();
                                    }
                                    else
                                    {
                                        arrGeneralID = tempID + "," + m_MaxGeneralId.ToString();
                                    }
                                }
                            }
                            // QuoteTimes grows by one each time an ID is appended. For example,
                            // arrGeneralID "5,9" with GeneralId 12 becomes "5,9,12" and QuoteTimes
                            // goes up by one.
                            cmdTarget.CommandText = "UPDATE PE_Keywords SET arrGeneralID='" + arrGeneralID.Replace("'", "''") + "',QuoteTimes=QuoteTimes+1 WHERE KeywordText='" + keywordText + "'";
                            cmdTarget.ExecuteNonQuery();
                        }
                        else
                        {
                            // A new keyword starts with one use, this photo's ID and a fixed
                            // last-used date.
                            cmdTarget.CommandText = "INSERT INTO PE_Keywords(KeywordText, KeywordType, Priority, Hits, LastUseTime, arrGeneralID, QuoteTimes)VALUES('"+keywordText+"',1,0,0,'1900-01-01','"+m_MaxGeneralId+"',1)";
                            cmdTarget.ExecuteNonQuery();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The rating becomes a quoted run of stars, e.g. 3 gives '★★★'; 0 or less gives ''.
        /// </summary>
        protected string ConvertStars(NullableDataReader rdrSource) 
        {
            int value = rdrSource.GetInt32("Stars");
            string Result = "'";
            for (int i = 1; i <= value; i++)
            {
                Result += "★";
            }
            Result += "'";
            return Result;
        }

        /// <summary>
        /// 图片地址转换
        /// </summary>
        protected string ConvertPhotoThumb(string channelDir,string uploadDir,NullableDataReader rdrSource)
        {
            string photoThumb = rdrSource.GetString("PhotoThumb");
            if (!string.IsNullOrEmpty(photoThumb))
            {
                photoThumb = photoThumb.Replace("'", "''");

                //图片带上级目录
                if (photoThumb.StartsWith("/" + channelDir + "/" + uploadDir + "/", StringComparison.CurrentCultureIgnoreCase))
                {
                    // string.Replace acts on every occurrence of the prefix in the path, not only
                    // the leading one.
                    return "'" + photoThumb.Replace("/" + channelDir + "/" + uploadDir + "/", channelDir + "_" + uploadDir + "/") + "'";
                }

                //外部链接地址或根目录地址保持不变
                if (photoThumb.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase)
                    || photoThumb.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase)
                    || photoThumb.StartsWith("/"))
                {
                    return "'" + photoThumb + "'";
                }

                //图片未带上级目录
                return "'" + channelDir + "_" + uploadDir + "/" + photoThumb + "'";
            }

            // A null or empty thumbnail becomes an empty string literal, not NULL.
            return  "''";
        }

        /// <summary>
        /// 图片地址转换
        /// </summary>
        protected string ConvertPhotoUrl(string channelDir,string uploadDir,NullableDataReader rdrSource)
        {
            string photoUrl = rdrSource.GetString("PhotoUrl");
            // The builder starts with an opening quote plus the whole raw value, and the rewrites
            // are applied to it, so separators and captions are kept. A null or empty PhotoUrl is
            // left unchanged and comes out as ''.
            StringBuilder sb = new StringBuilder("'" + photoUrl );

            if (!string.IsNullOrEmpty(photoUrl))
            {
                //图片带上级目录
                string[] photoUrlFields = photoUrl.Split(new string[] { "$$$" }, StringSplitOptions.RemoveEmptyEntries);
                string[] photoUrlDesc;
                string photoUrlField;
                foreach(string s in photoUrlFields){
                    photoUrlDesc = s.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                    if (photoUrlDesc.Length >= 2)
                    {
                        photoUrlField = photoUrlDesc[1];
                         //将/Uploads/Photo/2009-9/200992051223209070.jpg转化为Photo_2009-9/200992051223209070.jpg
                        if (photoUrlField.StartsWith("/" + channelDir + "/" + uploadDir + "/", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // StringBuilder.Replace changes every match in the whole string, so a
                            // url that also occurs inside another entry is rewritten there too.
                            sb.Replace(photoUrlField, photoUrlField.Replace("/" + channelDir + "/" + uploadDir + "/", channelDir + "_" + uploadDir + "/"));
                        }
                        //将200992051223209070.jpg转化为Photo_2009-9/200992051223209070.jpg
                        else if (!photoUrlField.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase)
                            && !photoUrlField.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase)
                            && !photoUrlField.StartsWith("/"))
                        {
                            // Bare file names are prefixed with the combined directory; absolute
                            // URLs and other root paths are left alone.
                            sb.Replace(photoUrlField, channelDir + "_" + uploadDir + "/" + photoUrlField);
                        }
                    }
                }
            }

            // Starts at index 1 so the opening quote added above is not doubled, and only quotes
            // inside the value are escaped.
            sb.Replace("'", "''", 1, sb.Length - 1);
            sb.Append("'");
            return sb.ToString();
        }

        /// <summary>
        /// 自定义表单字段类型转换
        /// </summary>
        protected void ConvertFieldType(FieldInfo fieldInfo, NullableDataReader dr)
        {
            // Old field-type codes 1 to 6 map to the new enum; any other code falls back to
            // TextType.
            int newValue = dr.GetInt32("FieldType");
            DradeZo.SiteFactory.Enumerations.FieldType targetValue;
            switch (newValue)
            {
                case 1:
                    targetValue = DradeZo.SiteFactory.Enumerations.FieldType.TextType;
                    break;
                case 2:
                    targetValue = DradeZo.SiteFactory.Enumerations.FieldType.MultipleTextType;
                    break;
                case 3:
                    targetValue = DradeZo.SiteFactory.Enumerations.FieldType.ListBoxType;
                    break;
                case 4:
                    targetValue = DradeZo.SiteFactory.Enumerations.FieldType.PictureType;
                    break;
                case 5:
                    targetValue = DradeZo.SiteFactory.Enumerations.FieldType.FileType;
                    break;
                case 6:
                    targetValue = DradeZo.SiteFactory.Enumerations.FieldType.DateTimeType;
                    break;
                default:
                    targetValue = DradeZo.SiteFactory.Enumerations.FieldType.TextType;
                    break;
            }
            fieldInfo.FieldType = targetValue;
        }
    }
}
