/*
 * Converts each channel of the source database into a content model: a PE_Model row, a PE_U_ table
 * with the channel's custom fields as columns, and, for article, soft and photo channels, a
 * content-page label file under the website's template folder. Upgrade runs the steps in a fixed
 * order: ClearTable wipes earlier results, InitDefaultTemplateProject reads the template project
 * name, the base loop calls InsertRecord once per channel row, and InitOthorModel then runs
 * InitModel.sql, maps shop channels and fills PE_Nodes_Model_Template. InsertRecord and the later
 * steps share state through fields: the relation list, the shop channel IDs, the last assigned
 * model ID and the table names already taken. Upgrade then publishes the relation list, sorted by
 * channel, in AppDomain data under ChannelModelRelationListKey.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Resources;
using System.Reflection;
using System.IO;

using System.Data.SqlClient;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Enumerations;
using System.Collections.ObjectModel;
using DradeZo.Framework.Common;
using FieldInfo = DradeZo.SiteFactory.Model.CommonModel.FieldInfo;

namespace SiteFactory.UpgradeDatabase
{
    public class ChannelFieldToModelTable : AbstractTable
    {
        /// <summary>
        /// AppDomain data key under which Upgrade publishes the relation list once it is complete
        /// and sorted by channel ID.
        /// </summary>
        public const string ChannelModelRelationListKey = "ChannelModelRelationList_Key";

        /// <summary>
        /// Channel IDs of shop channels, collected by InsertRecord and turned into relations by
        /// UpdateShopModel after the channel loop.
        /// </summary>
        List<Int32> m_ShopChannel;

        /// <summary>
        /// Name of the default template project in the source database, used as the folder of the
        /// label files; null when no project is marked default, which makes the folder
        /// Template//标签库/.
        /// </summary>
        string m_DefaultTemplateProject;

        #region 商品默认模型

        /// <summary>
        /// One relation per converted channel, linking it to its model, table and label.
        /// InsertRecord and UpdateShopModel fill it; PredicateItemName and UpdateNodesModelTemplate
        /// read it.
        /// </summary>
        private List<ChannelModelRelation> m_ChannelModelRelationList;
        /// <summary>
        /// Last model ID handed out by InsertRecord; since ClearTable emptied PE_Model, new models
        /// get 1, 2, 3 in channel order, and ExecuteSqlText continues from the table maximum.
        /// </summary>
        private Int32 m_MaxModelId = 0;

        #endregion

        public ChannelFieldToModelTable()
        {
            m_ShopChannel = new List<Int32>();
            m_ChannelModelRelationList = new List<ChannelModelRelation>();
        }

        #region 升级后的模型表名问题

        /// <summary>
        /// Model table names chosen so far; the switch in InsertRecord gives a canonical name such
        /// as PE_U_Article only while it is not yet in this list.
        /// </summary>
        List<String> m_TableNameList = new List<string>();

        String m_CurrentItemName = "";
        /// <summary>
        /// Module type of the channel being converted, set by InsertRecord before it calls Find
        /// with PredicateItemName.
        /// </summary>
        Int32 m_CurrentModuleType = 0;
        /// <summary>
        /// Set true by ConvertFieldField when the channel has any PE_Field row; nothing sets it
        /// back except the reset at the start of InsertRecord.
        /// </summary>
        bool m_HasCustomField = false;

        /// <summary>
        /// Matches a relation of the current module type whose channel had no custom fields, so a
        /// plain channel can reuse that model instead of creating another; only the module type and
        /// the flag are compared.
        /// </summary>
        public bool PredicateItemName(ChannelModelRelation obj)
        {
            return m_CurrentModuleType == obj.ModuleType
                && !obj.HasCustomField;
        }

        #endregion


        public override string NewTableName
        {
            get { return "PE_Model"; }
        }

        protected override string CountCommandText
        {
            // Counts every channel, including outer links that InsertRecord skips.
            get { return "SELECT count(*) FROM PE_Channel "; }
        }

        /// <summary>
        /// Ascending ChannelID order decides sharing: the first plain article, soft or photo
        /// channel creates the model and later plain channels of that type reuse it.
        /// </summary>
        protected override string SelectCommandText
        {
            get { return "SELECT * FROM PE_Channel ORDER BY ChannelID ASC"; }
        }

        public override bool Upgrade()
        {
            base.LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***将原频道升级为内容模型....\r\n");

            // Removes the PE_Model rows and the four canonical PE_U_ tables, so the canonical
            // names are free again and model IDs can restart at 1.
            ClearTable();

            //在基类的前面 需要初始化一些数据，否则基类的循环调用InsertRecord的时候调用不到这些数据
            InitDefaultTemplateProject();

            // The per-channel pass; InitOthorModel must follow it, since it reads the models,
            // tables and relations this pass creates.
            base.Upgrade();

            InitOthorModel();



            // Published last so readers see the shop channel entries too, sorted by channel for
            // their BinarySearch.
            m_ChannelModelRelationList.Sort(new ChannelIDComparer());
            AppDomain.CurrentDomain.SetData(ChannelModelRelationListKey, m_ChannelModelRelationList);

            // The count includes shop relations from UpdateShopModel and channels that reused
            // another channel's model.
            base.LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 共升级频道" + m_ChannelModelRelationList.Count.ToString() + "个\r\n");

            return true;
        }

        /// <summary>
        /// 在表插入前初始化信息
        /// </summary>
        protected void InitDefaultTemplateProject()
        {
            //初始化模板项目名称根目录
            ConnSource.Open();
            DbCommand cmdSource = ConnSource.CreateCommand();
            // SQL Server takes IsDefault=1; any other provider gets the literal true.
            if (SourceProvider == "System.Data.SqlClient")
            {
                cmdSource.CommandText = @"SELECT TemplateProjectName FROM PE_TemplateProject WHERE IsDefault=1";
            }
            else
            {
                cmdSource.CommandText = @"SELECT TemplateProjectName FROM PE_TemplateProject WHERE IsDefault=true";
            }
            // ExecuteScalar returns the first column of the first row, so one project is taken
            // when several are marked default.
            m_DefaultTemplateProject = (String)cmdSource.ExecuteScalar();
            ConnSource.Close();
        }

        protected virtual void ClearTable()
        {
            ConnTarget.Open();
            DbCommand cmdTarget = ConnTarget.CreateCommand();

            // The delete also goes through ExecuteDropTable, so a SqlException from it is ignored
            // like those from the drops.
            cmdTarget.CommandText = "delete from " + this.NewTableName;
            ExecuteDropTable(cmdTarget);

            // Dropping the canonical tables makes InsertRecord's existence probe fail for them, so
            // they keep their names without a random suffix.
            cmdTarget.CommandText = @"DROP TABLE [PE_U_Article]";
            ExecuteDropTable(cmdTarget);

            cmdTarget.CommandText = @"DROP TABLE [PE_U_Photo]";
            ExecuteDropTable(cmdTarget);

            cmdTarget.CommandText = @"DROP TABLE [PE_U_Soft]";
            ExecuteDropTable(cmdTarget);

            cmdTarget.CommandText = @"DROP TABLE [PE_U_Product]";
            ExecuteDropTable(cmdTarget);

            ConnTarget.Close();
        }

        /// <summary>
        /// Runs the command and ignores a SqlException, such as one for a table that doesn't exist;
        /// exceptions of other types still propagate.
        /// </summary>
        private void ExecuteDropTable(DbCommand cmdTarget)
        {
            try
            {
                cmdTarget.ExecuteNonQuery();
            }
            catch (SqlException)
            {
            }
        }
        #region 商品模型相关

        /// <summary>
        /// 数据升级完成后执行这个方法比较合理，不过下面的方法代码多和文件加载有关，就修改了原来的方法定义，参数不对
        /// </summary>
        protected void InitOthorModel()
        {
            // UpdateShopModel and UpdateNodesModelTemplate look models up by table name, so they
            // run after the script has added its PE_Model rows; UpdateShopModel must precede the
            // node mapping so shop channels already have relations.
            ConnTarget.Open();
            DbCommand cmdTarget = ConnTarget.CreateCommand();
            //尝试插入模型的默认数据
            ExecuteSqlText(cmdTarget);

            UpdateShopModel(cmdTarget);

            UpdateNodesModelTemplate(cmdTarget);

            ConnTarget.Close();
        }

        /// <summary>
        /// 根据InitModel.sql执行比较合理
        /// </summary>
        /// <param name="cmdTarget"></param>
        protected void ExecuteSqlText(DbCommand cmdTarget)
        {
            // Reads the highest ID left by InsertRecord, so models the script inserts continue the
            // sequence.
            cmdTarget.CommandText = "SELECT Max(ModelID) FROM PE_Model";
            Int32 ModelID = (Int32)cmdTarget.ExecuteScalar();

            Stream stream;
            Assembly asm = Assembly.GetExecutingAssembly();
            string resourceName = "SiteFactory.UpgradeDatabase.UpgradeConfig.InitModel.sql";
            stream = asm.GetManifestResourceStream(resourceName);
            using (StreamReader read = new StreamReader(stream))
            {
                // Splits the embedded script into batches at lines reading GO, ignoring case and
                // surrounding spaces, and runs each batch on its own; the GO line itself is never
                // sent.
                while (!read.EndOfStream)
                {
                    StringBuilder sb = new StringBuilder();
                    while (!read.EndOfStream)
                    {
                        string line = read.ReadLine();
                        if (line != null && line.ToUpper().Trim().Equals("GO"))
                        {
                            break;
                        }
                        sb.AppendLine(line);
                    }
                    // Each batch that uses @ModelID gets the next ID for all its placeholders,
                    // e.g. with max 5 the first two such batches get 6 and 7.
                    if (sb.ToString().IndexOf("@ModelID") >= 0)
                    {
                        ModelID++;
                        sb.Replace("@ModelID", ModelID.ToString());
                    }
                    cmdTarget.CommandText = sb.ToString();
                    cmdTarget.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// 将商品频道对应商品模型
        /// </summary>
        /// <param name="cmdTarget"></param>
        protected void UpdateShopModel(DbCommand cmdTarget)
        {
            // Without a PE_U_Product model, the shop relations get model ID 0.
            cmdTarget.CommandText = "SELECT ModelID FROM PE_Model WHERE [TableName]='PE_U_Product'";
            object queriedModelId = cmdTarget.ExecuteScalar();
            Int32 modelId = 0;
            if (queriedModelId != null)
            {
                modelId = (Int32)queriedModelId;
            }
            // Shop channels get no relation in InsertRecord, because no shop content-label
            // resource exists, so they are added here with fixed item and label names.
            foreach (Int32 channelId in m_ShopChannel)
            {
                m_ChannelModelRelationList.Add(new ChannelModelRelation(
                    channelId, (Int32)ModuleType.Shop,
                    modelId, "PE_U_Product", "商品", "商品_内容页", false));
            }
        }

        /// <summary>
        /// 更新子类的模型对应关系
        /// </summary>
        /// <param name="cmdTarget"></param>
        protected void UpdateNodesModelTemplate(DbCommand cmdTarget)
        {
            // Emptied first so the rows below are the only mappings in the table.
            cmdTarget.CommandText = "delete from PE_Nodes_Model_Template";
            cmdTarget.ExecuteNonQuery();

            //获取转向链接模型的ID
            cmdTarget.CommandText = "SELECT ModelID FROM PE_Model WHERE [TableName]='PE_U_RedirectLink'";
            object queriedModelId = cmdTarget.ExecuteScalar();
            // Stays 0, and is not published, when no redirect-link model exists; article nodes
            // then get a second row with model ID 0.
            Int32 relLinkModelId = 0;
            if (queriedModelId != null)
            {
                relLinkModelId = (Int32)queriedModelId;
                AppDomain.CurrentDomain.SetData("RedirectLinkModelId", relLinkModelId);
            }

            // Converted channels sit at node IDs offset by ClassMaxId: with ClassMaxId 120,
            // channel 3 is node 123.
            Int32 classMaxId = (Int32)AppDomain.CurrentDomain.GetData("ClassMaxId");


            foreach (ChannelModelRelation obj in m_ChannelModelRelationList)
            {
                Int32 classId = classMaxId + obj.ChannelId;
                cmdTarget.CommandText = "SELECT arrChildID FROM PE_Nodes WHERE NodeId=" + classId;
                // arrChildID is a comma-separated list of node IDs; each gets a row for the
                // channel's model.
                string arrChildID = (String)cmdTarget.ExecuteScalar();
                if (!String.IsNullOrEmpty(arrChildID))
                {
                    string[] arrClassId = arrChildID.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string strClassId in arrClassId)
                    {
                        Int32 nodeId;
                        // Non-numeric entries are skipped; empty ones were already dropped by the
                        // split.
                        if (!Int32.TryParse(strClassId, out nodeId))
                        {
                            continue;
                        }

                        // The relation's ModelId is written as is, so shop nodes get 0 when no
                        // product model was found.
                        cmdTarget.CommandText = @"INSERT INTO PE_Nodes_Model_Template (NodeID,ModelID,DefaultTemplateFile) VALUES(" + nodeId + "," + obj.ModelId + ",N'')";
                        cmdTarget.ExecuteNonQuery();

                        //文章的转向链接需要插入两次
                        if (obj.ModuleType == (Int32)ModuleType.Article)
                        {
                            cmdTarget.CommandText = @"INSERT INTO PE_Nodes_Model_Template (NodeID,ModelID,DefaultTemplateFile) VALUES(" + nodeId + "," + relLinkModelId + ",N'')";
                            cmdTarget.ExecuteNonQuery();
                        }
                    }

                }

            }

        }

        #endregion

        /// <summary>
        /// Converts one channel row. Outer links and module types other than article, soft, photo
        /// and shop are skipped. A plain channel whose module type already has a plain relation
        /// only gets a relation to that model. Any other channel gets a new model ID, PE_Model row,
        /// table and columns, and, for article, soft and photo, a label file.
        /// </summary>
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            //忽略外部链接功能
            if (rdrSource.GetInt32("ChannelType") == (Int32)ChannelTypeEnum.OutLink)
                return;

            m_HasCustomField = false;

            List<Int32> moudles = new List<int>();
            moudles.Add((Int32)ModuleType.Article);
            moudles.Add((Int32)ModuleType.Soft);
            // Only these module types are converted; for any other, nothing runs beyond the
            // checks.
            moudles.Add((Int32)ModuleType.Photo);
            moudles.Add((Int32)ModuleType.Shop);

            Int32 module = rdrSource.GetInt32("ModuleType");
            // Stored before the Find below, which reads it through PredicateItemName.
            m_CurrentModuleType = module;
            Int32 channelId = rdrSource.GetInt32("ChannelID");

            // Recorded here because UpdateShopModel, not this method, adds the shop relations.
            if (module == (Int32)ModuleType.Shop)
            {
                m_ShopChannel.Add(channelId);
            }

            if (moudles.Contains(module))
            {
                String name = rdrSource.GetString("ChannelShortName");
                m_CurrentItemName = name;
                StringBuilder labelCustomFieldBuilder = new StringBuilder();
                Serialize<FieldInfo> serialize = new Serialize<FieldInfo>();
                // Also sets m_HasCustomField and fills labelCustomFieldBuilder with one XSL
                // element per custom field.
                List<FieldInfo> fieldList = ConvertFieldField(rdrSource, labelCustomFieldBuilder);

                //根据模型判断是否可用
                ChannelModelRelation obj;
                if (!m_HasCustomField)
                {
                    obj = m_ChannelModelRelationList.Find(this.PredicateItemName);

                    if (obj != null)
                    {
                        // The new relation copies the table, item name and label name of the
                        // matched relation; only the channel ID is new, and no model ID is used
                        // up.
                        m_ChannelModelRelationList.Add(new ChannelModelRelation(
                            channelId, module,
                            obj.ModelId, obj.TableName, obj.ItemName, obj.ItemContentLabelName, this.m_HasCustomField));

                        return;
                    }
                }


                // Taken only by channels that get their own model; the same value goes into the
                // PE_Model row and the relation.
                m_MaxModelId++;


                string channelDir = rdrSource.GetString("ChannelDir");
                // Default table name from the channel folder, e.g. ChannelDir News gives
                // PE_U_News; the folder Shop always maps to PE_U_Product.
                string modelTableName = "PE_U_" + channelDir;
                if (channelDir == "Shop")
                {
                    modelTableName = "PE_U_Product";
                }

                // Plain channels take the canonical name of their module type while it is free, so
                // the first plain article channel gets PE_U_Article whatever its folder; channels
                // with custom fields keep the folder-based name.
                if (!m_HasCustomField)
                {
                    switch (module)
                    {
                        case (int)ModuleType.Article:
                            if (!m_TableNameList.Contains("PE_U_Article"))
                            {
                                modelTableName = "PE_U_Article";
                            }
                            break;
                        case (int)ModuleType.Photo:
                            if (!m_TableNameList.Contains("PE_U_Photo"))
                            {
                                modelTableName = "PE_U_Photo";
                            }
                            break;
                        case (int)ModuleType.Soft:
                            if (!m_TableNameList.Contains("PE_U_Soft"))
                            {
                                modelTableName = "PE_U_Soft";
                            }
                            break;
                        case (int)ModuleType.Shop:
                            if (!m_TableNameList.Contains("PE_U_Product"))
                            {
                                modelTableName = "PE_U_Product";
                            }
                            break;
                    }

                }

                // Probes for an existing table: if the SELECT succeeds the name is taken and,
                // except for PE_U_Product, gets a suffix from 100 to 999, e.g. PE_U_News_457; if
                // it throws, the table is absent and the name stays.
                try
                {
                    cmdTarget.CommandText = "SELECT COUNT(*) FROM " + modelTableName;
                    cmdTarget.ExecuteNonQuery();

                    //给表重命名
                    Random ran = new Random();
                    if (modelTableName != "PE_U_Product")
                    {
                        modelTableName += "_" + ran.Next(100, 1000);
                    }
                }
                catch
                {
                }

                m_TableNameList.Add(modelTableName);

                //修正字段属性
                if (string.Compare(modelTableName, "pe_u_photo", true) == 0)
                {
                    foreach (FieldInfo info in fieldList)
                    {
                        if (info.FieldLevel != 0)//系统字段 intro修正
                        {
                            if (info.Id == "intro")
                            {
                                info.Id = "photointro";
                                info.FieldName = "PhotoIntro";
                            }
                        }
                    }
                }

                if (string.Compare(modelTableName, "pe_u_soft", true) == 0)
                {
                    foreach (FieldInfo info in fieldList)
                    {
                        if (info.FieldLevel != 0)//系统字段 intro修正
                        {
                            if (info.Id == "intro")
                            {
                                info.Id = "softintro";
                                info.FieldName = "SoftIntro";
                            }
                        }
                    }
                }

                // Template whose @[Column] placeholders are replaced by SQL literals below; the
                // bracketed column names without @ are left alone.
                StringBuilder insertModelSql = new StringBuilder(
                    @"

INSERT [dbo].[PE_Model] 
(
[ModelID], 
[ModelName], 
[ModelType], 
[Description], 
[TableName], 
[ItemName], 
[ItemUnit], 
[ItemIcon], 
[IsCountHits], 
[Disabled], 
[Field], 
[DefaultTemplateFile], 
[EnableCharge], 
[EnableSignin], 
[AddInfoFilePath], 
[ManageInfoFilePath], 
[PreviewInfoFilePath], 
[BatchInfoFilePath], 
[Character], 
[MaxPerUser], 
[PrintTemplate], 
[EnableVote], 
[SearchTemplate], 
[AdvanceSearchFormTemplate], 
[AdvanceSearchTemplate], 
[ChargeTips], 
[NeedPointChargeTips], 
[OutTimeChargeTips], 
[UsePointChargeTips], 
[CommentManageTemplate], 
[AnonymouseTemplate], 
[UserAddContentTemplate], 
[EnableVerificationCode]
) 
VALUES 
(
@[ModelID], 
@[ModelName], 
@[ModelType], 
@[Description], 
@[TableName], 
@[ItemName], 
@[ItemUnit], 
@[ItemIcon], 
@[IsCountHits], 
@[Disabled], 
@[Field], 
@[DefaultTemplateFile], 
@[EnableCharge], 
@[EnableSignin], 
@[AddInfoFilePath], 
@[ManageInfoFilePath], 
@[PreviewInfoFilePath], 
@[BatchInfoFilePath], 
@[Character], 
@[MaxPerUser], 
@[PrintTemplate], 
@[EnableVote], 
@[SearchTemplate], 
@[AdvanceSearchFormTemplate], 
@[AdvanceSearchTemplate], 
@[ChargeTips], 
@[NeedPointChargeTips], 
@[OutTimeChargeTips], 
@[UsePointChargeTips], 
@[CommentManageTemplate], 
@[AnonymouseTemplate], 
@[UserAddContentTemplate], 
@[EnableVerificationCode]
)");

                // Text goes in as inline literals with single quotes doubled, e.g. O'Neil becomes
                // 'O''Neil'; a null value yields an empty literal.
                string safeName = name == null ? null : name.Replace("'", "''");
                string itemName = rdrSource.GetString("ChannelShortName");
                string itemUnit = rdrSource.GetString("ChannelItemUnit");
                // The same ID goes into the relation, so node mappings point at this row.
                insertModelSql.Replace("@[ModelID]", m_MaxModelId.ToString());
                insertModelSql.Replace("@[ModelName]", "'" + safeName + "模型'");
                insertModelSql.Replace("@[ModelType]", ConvertModelType(rdrSource));
                insertModelSql.Replace("@[Description]", "'从频道升级过来的" + safeName + "模型'");
                insertModelSql.Replace("@[TableName]", "'" + modelTableName + "'");
                insertModelSql.Replace("@[ItemName]", "'" + (itemName == null ? null : itemName.Replace("'", "''")) + "'");
                insertModelSql.Replace("@[ItemUnit]", "'" + (itemUnit == null ? null : itemUnit.Replace("'", "''")) + "'");
                insertModelSql.Replace("@[ItemIcon]", "'" + ConvertItemIcon(module) + "'");
                insertModelSql.Replace("@[IsCountHits]", "1");
                insertModelSql.Replace("@[Disabled]", "0");
                // The Field column holds the serialized list of template and custom fields, quoted
                // the same way.
                insertModelSql.Replace("@[Field]", "'" + serialize.SerializeFieldList(fieldList).Replace("'", "''") + "'");
                insertModelSql.Replace("@[DefaultTemplateFile]", "''");
                // Each flag is 1 or 0 depending on whether the tab name, spelled exactly as given,
                // appears in the channel's arrEnabledTabs.
                insertModelSql.Replace("@[EnableCharge]", ConvertArrEnabledTabsField(rdrSource, "Charge"));
                insertModelSql.Replace("@[EnableSignin]", ConvertArrEnabledTabsField(rdrSource, "Recieve"));

                insertModelSql.Replace("@[AddInfoFilePath]", "'" + ConvertFilePath(module, "AddInfoFilePath") + "'");
                insertModelSql.Replace("@[ManageInfoFilePath]", "'" + ConvertFilePath(module, "ManageInfoFilePath") + "'");
                insertModelSql.Replace("@[PreviewInfoFilePath]", "'" + ConvertFilePath(module, "PreviewInfoFilePath") + "'");
                insertModelSql.Replace("@[BatchInfoFilePath]", "'" + ConvertFilePath(module, "BatchInfoFilePath") + "'");
                insertModelSql.Replace("@[Character]", "0");
                insertModelSql.Replace("@[MaxPerUser]", "0");
                insertModelSql.Replace("@[PrintTemplate]", "''");
                insertModelSql.Replace("@[EnableVote]", "0");
                insertModelSql.Replace("@[SearchTemplate]", "''");
                insertModelSql.Replace("@[AdvanceSearchFormTemplate]", "''");
                insertModelSql.Replace("@[AdvanceSearchTemplate]", "''");
                insertModelSql.Replace("@[ChargeTips]", "''");
                insertModelSql.Replace("@[NeedPointChargeTips]", "''");
                insertModelSql.Replace("@[OutTimeChargeTips]", "''");
                insertModelSql.Replace("@[UsePointChargeTips]", "''");
                insertModelSql.Replace("@[CommentManageTemplate]", "'/评论页模板/查看评论页模板.html'");
                insertModelSql.Replace("@[AnonymouseTemplate]", "''");
                insertModelSql.Replace("@[UserAddContentTemplate]", "''");
                insertModelSql.Replace("@[EnableVerificationCode]", "0");

                cmdTarget.CommandText = insertModelSql.ToString();
                cmdTarget.ExecuteNonQuery();



                //创建表
                cmdTarget.CommandText = @"CREATE TABLE [dbo].[" + modelTableName + "](\r\n [ID] [int] NOT NULL,\r\n CONSTRAINT [PK_" + modelTableName + "_ID] PRIMARY KEY CLUSTERED \r\n(\r\n\t[ID] ASC\r\n)\r\n)";
                // The table starts with only the ID primary key; the field loop below adds the
                // other columns.
                cmdTarget.ExecuteNonQuery();
                // Tables of the Shop folder also get an UploadFiles ntext column.
                if (channelDir == "Shop")
                {
                    cmdTarget.CommandText = "ALTER TABLE [" + modelTableName + "] ADD [UploadFiles] ntext";
                    cmdTarget.ExecuteNonQuery();
                }
                //为表添加自定义字段
                foreach (FieldInfo info in fieldList)
                {
                    // Only fields with a nonzero FieldLevel get a column; custom fields always
                    // carry level 1.
                    if (info.FieldLevel != 0)
                    {
                        cmdTarget.CommandText = DradeZo.SiteFactory.SqlServerDal.Contents.Query.GetAddColumnToTableSql(info, modelTableName);

                        cmdTarget.ExecuteNonQuery();
                    }
                }





                //创建内容页标签
                StringBuilder contentLabelBuilder = new StringBuilder();
                string assemblyPath = "";
                // Only article, soft and photo have a content-label resource; shop channels skip
                // the label file and the relation below.
                switch (module)
                {
                    case (int)ModuleType.Article:
                        assemblyPath = "文章_内容页";
                        break;
                    case (int)ModuleType.Soft:
                        assemblyPath = "软件_内容页";
                        break;
                    case (int)ModuleType.Photo:
                        assemblyPath = "图片_内容页";
                        break;
                }
                if (!String.IsNullOrEmpty(assemblyPath))
                {
                    //对于存在的项目，先把原来的读出，然后替换
                    Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SiteFactory.UpgradeDatabase.UpgradeConfig." + assemblyPath + ".config");
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        contentLabelBuilder.Append(reader.ReadToEnd());
                    }

                    // Fills the template placeholders; {$$$$ItemName} waits until a free file name
                    // is known.
                    contentLabelBuilder.Replace("{$$$$CustomFields}", labelCustomFieldBuilder.ToString());
                    contentLabelBuilder.Replace("{$$$$TableName}", modelTableName);

                    //内容页标签路径 Template/{$TemplateProject}/标签库/
                    String baseDir = "Template/" + m_DefaultTemplateProject + "/标签库/";
                    // The label file name, later stored as the relation's ItemContentLabelName,
                    // starts from the channel short name.
                    String fileName = name + "_内容页";
                    //获得标签全路径

                    try
                    {
                        // Any exception while finding or writing the file, such as missing
                        // WebsitePath data, is swallowed, and the relation below is still added
                        // with the current fileName.
                        string filePath = Path.Combine((string)AppDomain.CurrentDomain.GetData("WebsitePath"), baseDir + fileName + ".config");

                        // Finds a free file name by numbering: if News_内容页.config exists,
                        // News1_内容页 is tried, then News2_内容页, and so on.
                        bool searchLoop = true;
                        Int32 i = 0;
                        while (searchLoop)
                        {
                            if (new System.IO.FileInfo(filePath).Exists)
                            {
                                ++i;
                                fileName = name + i + "_内容页";
                                filePath = Path.Combine((string)AppDomain.CurrentDomain.GetData("WebsitePath"), baseDir + fileName + ".config");
                            }
                            else
                            {
                                searchLoop = false;
                            }
                        }
                        contentLabelBuilder.Replace("{$$$$ItemName}", fileName);

                        FileInfo file = new FileInfo(filePath);
                        if (!Directory.Exists(file.DirectoryName)) Directory.CreateDirectory(file.DirectoryName);
                        // FileMode.Create would overwrite, but the search above chose a path that
                        // did not exist.
                        FileStream fStream = new FileStream(filePath, FileMode.Create, FileAccess.Write);
                        using (StreamWriter sWriter = new StreamWriter(fStream, Encoding.GetEncoding("utf-8")))
                        {
                            try
                            {
                                sWriter.Write(contentLabelBuilder.ToString());
                            }
                            catch
                            {
                            }
                        }

                    }
                    catch (Exception)
                    { }

                    // Records the new model for this channel; if the channel had no custom fields,
                    // later plain channels of its module reuse it, and UpdateNodesModelTemplate
                    // maps its nodes.
                    m_ChannelModelRelationList.Add(new ChannelModelRelation(
                        channelId, module,
                        m_MaxModelId, modelTableName, name, fileName, m_HasCustomField));
                }

                base.LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 将原 " + rdrSource.GetString("ChannelShortName") + "频道升级为" + name + "模型，自定义表名：" + modelTableName + "\r\n");
            }

        }

        /// <summary>
        /// Default.gif is only returned for module types outside the four handled.
        /// </summary>
        private string ConvertItemIcon(Int32 moduleType)
        {
            string icon = "Default.gif";
            switch (moduleType)
            {
                case (int)ModuleType.Article: icon = "Article.gif"; break;
                case (int)ModuleType.Soft: icon = "Soft.gif"; break;
                case (int)ModuleType.Photo: icon = "Photo.gif"; break;
                case (int)ModuleType.Shop: icon = "Product.gif"; break;
            }
            return icon;
        }

        /// <summary>
        /// Returns the admin page for one of four path kinds; only shop channels get Product pages,
        /// and among article, soft and photo only the preview page differs. An unknown kind gives
        /// an empty string.
        /// </summary>
        protected string ConvertFilePath(Int32 moduleType, string type)
        {
            String path = "";
            switch (moduleType)
            {
                case (int)ModuleType.Article:
                    switch (type)
                    {
                        case "AddInfoFilePath":
                            path = "Content.aspx";
                            break;
                        case "ManageInfoFilePath":
                            path = "ContentManage.aspx";
                            break;
                        case "PreviewInfoFilePath":
                            path = "ArticlePreview.aspx";
                            break;
                        case "BatchInfoFilePath":
                            path = "ContentBatchSet.aspx";
                            break;
                    }
                    break;
                case (int)ModuleType.Soft:
                    switch (type)
                    {
                        case "AddInfoFilePath":
                            path = "Content.aspx";
                            break;
                        case "ManageInfoFilePath":
                            path = "ContentManage.aspx";
                            break;
                        case "PreviewInfoFilePath":
                            path = "SoftPreview.aspx";
                            break;
                        case "BatchInfoFilePath":
                            path = "ContentBatchSet.aspx";
                            break;
                    }
                    break;
                case (int)ModuleType.Photo:
                    switch (type)
                    {
                        case "AddInfoFilePath":
                            path = "Content.aspx";
                            break;
                        case "ManageInfoFilePath":
                            path = "ContentManage.aspx";
                            break;
                        case "PreviewInfoFilePath":
                            path = "PhotoPreview.aspx";
                            break;
                        case "BatchInfoFilePath":
                            path = "ContentBatchSet.aspx";
                            break;
                    }
                    break;
                case (int)ModuleType.Shop:
                    switch (type)
                    {
                        case "AddInfoFilePath":
                            path = "Product.aspx";
                            break;
                        case "ManageInfoFilePath":
                            path = "ProductManage.aspx";
                            break;
                        case "PreviewInfoFilePath":
                            path = "ProductPreview.aspx";
                            break;
                        case "BatchInfoFilePath":
                            path = "ProductBatchSet.aspx";
                            break;
                    }
                    break;
                default:
                    switch (type)
                    {
                        case "AddInfoFilePath":
                            path = "Content.aspx";
                            break;
                        case "ManageInfoFilePath":
                            path = "ContentManage.aspx";
                            break;
                        case "PreviewInfoFilePath":
                            path = "ContentView.aspx";
                            break;
                        case "BatchInfoFilePath":
                            path = "ContentBatchSet.aspx";
                            break;
                    }
                    break;
            }
            return path;
        }

        /// <summary>
        /// Returns "1" when the comma-separated arrEnabledTabs contains type, else "0"; only the
        /// whole string is trimmed, so in "Vote, Charge" the entry " Charge" doesn't match Charge.
        /// Null or empty input gives "0".
        /// </summary>
        protected string ConvertArrEnabledTabsField(NullableDataReader rdrSource, string type)
        {
            string arrEnableTabs = rdrSource.GetString("arrEnabledTabs");
            if (String.IsNullOrEmpty(arrEnableTabs)) return "0";
            arrEnableTabs = arrEnableTabs.Trim();
            string[] arrTabs = arrEnableTabs.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);
            return FoundInArr(arrTabs, type) ? "1" : "0";
        }

        /// <summary>
        /// Case-sensitive whole-string comparison; an empty array returns false.
        /// </summary>
        public static bool FoundInArr(string[] arr, string findStr)
        {
            bool found = false;
            foreach (string val in arr)
            {
                if (String.Compare(val, findStr) == 0)
                {
                    found = true;
                    break;
                }
            }
            return found;
        }

        /// <summary>
        /// Starts from the module's embedded XML field template and appends the channel's PE_Field
        /// rows as custom fields. Only the four module types have a template; any other would throw
        /// in the dictionary lookup, which InsertRecord's module check keeps out.
        /// </summary>
        protected List<FieldInfo> ConvertFieldField(NullableDataReader rdrSource, StringBuilder labelCustomFieldBuilder)
        {
            Dictionary<int, string> dicModleTemplate = new Dictionary<int, string>();
            dicModleTemplate.Add((int)ModuleType.Article, "Article.xml");
            dicModleTemplate.Add((int)ModuleType.Soft, "Soft.xml");
            dicModleTemplate.Add((int)ModuleType.Photo, "Photo.xml");
            dicModleTemplate.Add((int)ModuleType.Shop, "Shop.xml");

            int module = rdrSource.GetInt32("ModuleType");

            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("SiteFactory.UpgradeDatabase.UpgradeConfig." + dicModleTemplate[module]);
            string modelFildContent = "";
            using (StreamReader reader = new StreamReader(stream))
            {
                modelFildContent = reader.ReadToEnd();
            }

            Serialize<FieldInfo> serialize = new Serialize<FieldInfo>();
            List<FieldInfo> fieldList = serialize.DeserializeFieldList(modelFildContent);

            //将自定义属性加进来
            DbCommand cmdSource = ConnSourceTemp.CreateCommand();
            // Custom fields come in FieldID order, and each OrderId continues the list: 12
            // template fields make the first custom field 13.
            cmdSource.CommandText = @"SELECT * FROM PE_Field WHERE ChannelID=" + rdrSource.GetInt32("ChannelID") + " ORDER BY FieldID ASC";
            using (NullableDataReader fieldRdrSource = new NullableDataReader(cmdSource.ExecuteReader()))
            {
                while (fieldRdrSource.Read())
                {
                    m_HasCustomField = true;
                    FieldInfo fieldInfo = new FieldInfo();
                    fieldInfo.Id = fieldRdrSource.GetString("FieldName");
                    fieldInfo.FieldName = fieldRdrSource.GetString("FieldName");
                    fieldInfo.FieldAlias = fieldRdrSource.GetString("Title");
                    fieldInfo.Tips = fieldRdrSource.GetString("Tips");
                    fieldInfo.DefaultValue = fieldRdrSource.GetString("DefaultValue");
                    fieldInfo.EnableNull = fieldRdrSource.GetBoolean("EnableNull");//是否允许为空

                    ConvertFieldType(fieldInfo, fieldRdrSource);
                    fieldInfo.FieldLevel = 1;//标记是自定义字段
                    fieldInfo.OrderId = fieldList.Count + 1;//排序Id
                    fieldList.Add(fieldInfo);

                    // For each custom field, emits <id><xsl:value-of
                    // select="/NewDataSet/Table/id"/></id>, which later replaces
                    // {$$$$CustomFields} in the label template.
                    labelCustomFieldBuilder.Append("<");
                    labelCustomFieldBuilder.Append(fieldInfo.Id);
                    labelCustomFieldBuilder.Append(">\r\n<xsl:value-of select=\"/NewDataSet/Table/");
                    labelCustomFieldBuilder.Append(fieldInfo.Id);
                    labelCustomFieldBuilder.Append("\"/>\r\n</");
                    labelCustomFieldBuilder.Append(fieldInfo.Id);
                    labelCustomFieldBuilder.Append(">\r\n");
                }
            }
            return fieldList;
        }

        /// <summary>
        /// Maps source field type codes 1 to 6 to a field type with default settings; unknown codes
        /// fall back to the text settings of code 1. The settings are added in the order the line
        /// comments label.
        /// </summary>
        protected void ConvertFieldType(FieldInfo fieldInfo, NullableDataReader dr)
        {
            int type = dr.GetInt32("FieldType");
            DradeZo.SiteFactory.Enumerations.FieldType fType;
            Collection<String> settings = new Collection<String>();
            switch (type)
            {
                case 1:
                    fType = DradeZo.SiteFactory.Enumerations.FieldType.TextType;
                    settings.Add("255");//内容长度
                    settings.Add("50");//文本框长度
                    settings.Add("False");//是否启用表情小图片
                    settings.Add("0");//缩略宽度
                    settings.Add("False");//是否按字节截取
                    settings.Add("False");//是否过滤HTML代码
                    settings.Add("False");//是否允许用户编辑：该标志表示如果是会员提交信息，则会员是否有修改子项目该字段的权限
                    break;
                case 2:
                    fType = DradeZo.SiteFactory.Enumerations.FieldType.MultipleTextType;
                    settings.Add("500");//内容长度
                    settings.Add("300");//文本框长度
                    settings.Add("False");//内容HTML解码
                    settings.Add("False");//是否过滤HTML代码
                    settings.Add("False");//是否允许用户编辑：该标志表示如果是会员提交信息，则会员是否有修改子项目该字段的权限
                    break;
                case 3:
                    fType = DradeZo.SiteFactory.Enumerations.FieldType.ListBoxType;
                    string options = dr.GetString("Options");
                    if (!String.IsNullOrEmpty(options))
                    {
                        // Options given one per line become a single string joined by $$$, e.g.
                        // Red, CR LF, Blue gives Red$$$Blue.
                        options = options.Replace("\r", "");
                        options = options.Replace("\n", "$$$");
                    }
                    settings.Add(options);
                    settings.Add("1");//缩略宽度
                    settings.Add("False");//CheckBox是否多选
                    break;
                case 4:
                    fType = DradeZo.SiteFactory.Enumerations.FieldType.PictureType;
                    settings.Add("30");//默认文本框长度
                    settings.Add("1024");//最长
                    settings.Add("jpg|gif|bmp|png");//允许上传的格式
                    settings.Add("True");//是否上传缩略图
                    settings.Add("False");//图片上传时是否启用水印
                    settings.Add("False");//编辑时左侧是否显示图片
                    break;
                case 5:
                    fType = DradeZo.SiteFactory.Enumerations.FieldType.FileType;
                    settings.Add("1024");//附件大小限制
                    settings.Add("rar|zip");//允许上传的格式
                    settings.Add("True");//上传后无选择是否显示文件路径文本框
                    settings.Add("False");//附件上传时是否启用水印
                    settings.Add("");//方便用户下载设置
                    break;
                case 6:
                    fType = DradeZo.SiteFactory.Enumerations.FieldType.DateTimeType;
                    settings.Add("yyyy-MM-dd");//显示格式
                    settings.Add("1");//1直接到文本框，2到日期控件
                    break;
                default:
                    fType = DradeZo.SiteFactory.Enumerations.FieldType.TextType;
                    settings.Add("255");//内容长度
                    settings.Add("50");//文本框长度
                    settings.Add("False");//是否启用表情小图片
                    settings.Add("0");//缩略宽度
                    settings.Add("False");//是否按字节截取
                    settings.Add("False");//是否过滤HTML代码
                    settings.Add("False");//是否允许用户编辑：该标志表示如果是会员提交信息，则会员是否有修改子项目该字段的权限
                    break;
            }
            fieldInfo.CopyToSettings(settings);
            fieldInfo.FieldType = fType;
        }

        /// <summary>
        /// Shop channels get model type 2; all others get 1.
        /// </summary>
        protected string ConvertModelType(NullableDataReader rdrSource)
        {
            if (rdrSource.GetInt32("ModuleType") == (Int32)ModuleType.Shop)
            {
                return "2";
            }
            else
            {
                return "1";
            }
        }

    }
}
