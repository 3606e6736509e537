/*
 * Turns each old channel row from PE_Channel into a content model. InsertRecord handles module
 * types 1–3. It either reuses a model that has the same module type and item name, or it writes a
 * PE_Model row, creates a PE_U_ table holding the custom columns and saves a content-page label
 * file. Upgrade clears the target and reads the default template project before the rows are
 * processed. Afterwards it runs the embedded InitModel.sql, adds product relations for shop
 * channels and links nodes to models. The collected channel-to-model relations are stored as
 * AppDomain data for later upgrade steps.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using DradeZo.Model.CommonModel;
using DradeZo.Enumerations;
using System.Data;
using System.IO;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Forms;
using DradeZo.SqlServerDal.Contents;

namespace UpgradeDatabase
{
	/// <summary>
	/// 将原频道中的字段升级为新的内容模型
	/// </summary>
	public class ChannelFieldToModelTable:AbstractTable
	{
		/// <summary>
		/// AppDomain data key under which Upgrade publishes m_ChannelModelRelationList once every
		/// channel has been processed.
		/// </summary>
		public const string ChannelModelRelationListKey = "ChannelModelRelationList_Key";

		/// <summary>
		/// 频道升级为模型后的与索引列表
		/// </summary>
		/// <remarks>
		/// 跳转地址和栏目升级需要用到
		/// </remarks>
		private List<ChannelModelRelation> m_ChannelModelRelationList;

		/// <summary>
		/// 商品频道Id
		/// </summary>
		private List<int> m_ShopChannel;

		/// <summary>
		/// 当前使用的方案名称
		/// </summary>
		private string m_DefaultTemplateProject;

		/// <summary>
		/// 当前频道的的模块类型编号
		/// </summary>
		private int m_CurrentModuleType;

		/// <summary>
		/// 最大模型Id,为每个频道升级分配模型Id
		/// </summary>
		private int m_MaxModelId;

		/// <summary>
		/// 指示是否有自定义字段
		/// </summary>
		private bool m_HasCustomField;

		/// <summary>
		/// 频道的名称,如果两个频道名称相同则建立新的模型,否则只需建立一个模型,满足比如两个文章类型的频道,这个频道只需要一个文章模型就可以了,不需要建立两个一模一样的文章.
		/// </summary>
		private string m_CurrentItemName = "";

		/// <summary>
		/// Both lists start empty and are only appended to while InsertRecord and UpdateShopModel
		/// run.
		/// </summary>
		public ChannelFieldToModelTable()
		{
			m_ShopChannel = new List<int>();
			m_ChannelModelRelationList = new List<ChannelModelRelation>();
		}

		#region 辅助方法
		/// <summary>
		/// Passed to List.Find in InsertRecord, so m_CurrentModuleType and m_CurrentItemName must
		/// be set for the current row before the call. Relations that carry custom fields never
		/// match, so a model with custom columns is never shared.
		/// </summary>
		public bool PredicateItemName(ChannelModelRelation obj)
		{
			return m_CurrentModuleType == obj.ModuleType && m_CurrentItemName == obj.ItemName && !obj.HasCustomField;
		}

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		/// <param name="value">要转义的字符串</param>
		/// <returns></returns>
		private static string EscapeSqlText(string value)
		{
			// A null value stays null, so the caller's concatenation yields an empty string
			// between the quotes.
			if (value == null)
			{
				return null;
			}
			return value.Replace("'", "''");
		}
		#endregion

		#region 重写和重载

		/// <summary>
		/// 新表名
		/// </summary>
		public override string NewTableName
		{
			get { return "PE_Model"; }
		}

		/// <summary>
		/// 获取源表中记录为的SQL语句
		/// </summary>
		protected override string CountCommandText
		{
			get
			{
				return "SELECT count(*) FROM PE_Channel ";
			}
		}

		/// <summary>
		/// 获取源表中查询记录集的SQL语句
		/// </summary>
		protected override string SelectCommandText
		{
			get
			{
				return "SELECT * FROM PE_Channel ORDER BY ChannelID ASC";
			}
		}

		/// <summary>
		/// 执行数据升级
		/// </summary>
		/// <returns></returns>
		public override bool Upgrade()
		{
			// The order matters. Clearing comes first, so m_MaxModelId (starting at 0) yields
			// model IDs 1, 2, … in an empty PE_Model. The template project must be known before
			// rows write label files. InitOthorModel reads m_ShopChannel and the relation list
			// that InsertRecord fills, so it must run after the rows.
			LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***将原频道升级为内容模型....\r\n");
			ClearTable();
			InitDefaultTemplateProject();
			base.Upgrade();
			InitOthorModel();

			//将原始的模型相关数据存储到全局中以便后面的升级使用
			AppDomain.CurrentDomain.SetData(ChannelModelRelationListKey, m_ChannelModelRelationList);
			LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 共升级频道" + m_ChannelModelRelationList.Count.ToString() + "个\r\n");
			return true;
		}

		/// <summary>
		/// 得到默认的显示方案名称
		/// </summary>
		protected void InitDefaultTemplateProject()
		{
			// SqlClient sources compare the flag with 1; any other provider gets the literal true.
			// The value read here becomes a folder name in the label file path built by
			// InsertRecord.
			ConnSource.Open();
			DbCommand cmdSource = ConnSource.CreateCommand();

			if (this.SourceProvider == "System.Data.SqlClient")
			{

				cmdSource.CommandText = "SELECT TemplateProjectName FROM PE_TemplateProject WHERE IsDefault=1";
			}
			else
			{
				cmdSource.CommandText = "SELECT TemplateProjectName FROM PE_TemplateProject WHERE IsDefault=true";
			}
			m_DefaultTemplateProject = (string)cmdSource.ExecuteScalar();
			ConnSource.Close();
		}

		/// <summary>
		/// 清除内容模型的数据
		/// </summary>
		protected virtual void ClearTable()
		{
			// Nothing here catches a failure, so the three DROP TABLE statements need
			// PE_U_Article, PE_U_Photo and PE_U_Soft to exist in the target. Dropping them lets
			// InsertRecord recreate those names without the random suffix.
			ConnTarget.Open();
			DbCommand cmdTarget = ConnTarget.CreateCommand();
			cmdTarget.CommandText = "delete from " + NewTableName;
			cmdTarget.ExecuteNonQuery();

			cmdTarget.CommandText = "DROP TABLE [PE_U_Article]";
			cmdTarget.ExecuteNonQuery();

			cmdTarget.CommandText = "DROP TABLE [PE_U_Photo]";
			cmdTarget.ExecuteNonQuery();

			cmdTarget.CommandText = "DROP TABLE [PE_U_Soft]";
			cmdTarget.ExecuteNonQuery();
			ConnTarget.Close();
		}

		/// <summary>
		/// 用InitModel.sql初始化其他模型
		/// </summary>
		protected void InitOthorModel()
		{
			// ExecuteSqlText runs first so that the product and redirect-link models exist before
			// UpdateShopModel and UpdateNodesModelTemplate look up their IDs by table name.
			ConnTarget.Open();
			DbCommand cmdTarget = ConnTarget.CreateCommand();

			ExecuteSqlText(cmdTarget);
			UpdateShopModel(cmdTarget);
			UpdateNodesModelTemplate(cmdTarget);
			ConnTarget.Close();
		}

		/// <summary>
		/// 执行SQL语句
		/// </summary>
		/// <param name="cmdTarget">数据库操作对象</param>
		protected void ExecuteSqlText(DbCommand cmdTarget)
		{
			// On an empty PE_Model the scalar is DBNull rather than int, so numbering starts from
			// 0. Otherwise it continues after the highest ID, including the models created from
			// channels.
			cmdTarget.CommandText = "SELECT Max(ModelID) FROM PE_Model";
			object maxValue = cmdTarget.ExecuteScalar();
			int count = 0;
			if (maxValue is int)
			{
				count = (int)maxValue;
			}

			Stream initSqlStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("UpgradeDatabase.UpgradeConfig.InitModel.sql");
			using (StreamReader sr = new StreamReader(initSqlStream))
			{
				// The embedded script is split into batches at lines that read GO, ignoring case
				// and surrounding spaces. The GO line itself is never sent.
				while (!sr.EndOfStream)
				{
					StringBuilder sb = new StringBuilder();
					while (!sr.EndOfStream)
					{
						string line = sr.ReadLine();
						if (line != null && line.ToUpper().Trim().Equals("GO"))
						{
							break;
						}
						sb.AppendLine(line);
					}
					// Every @ModelID in one batch gets the same new number. For example, with
					// Max(ModelID)=3, the first batch that uses it gets 4 and the next gets 5;
					// batches without it leave the counter unchanged.
					if (sb.ToString().IndexOf("@ModelID") >= 0)
					{
						count++;
						sb.Replace("@ModelID", count.ToString());
					}
					cmdTarget.CommandText = sb.ToString();
					cmdTarget.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// 更新商品模型与频道的对应关系
		/// </summary>
		/// <param name="cmdTarget"></param>
		protected void UpdateShopModel(DbCommand cmdTarget)
		{
			// The product model comes from InitModel.sql. If no row matches, the relations get
			// model ID 0.
			cmdTarget.CommandText = "SELECT ModelID FROM PE_Model WHERE [TableName]='PE_U_Product'";
			object value = cmdTarget.ExecuteScalar();
			int productModelId = 0;
			if (value != null)
			{
				productModelId = (int)value;
			}
			// Shop channels are appended here with module type 5, after all channel rows, so
			// UpdateNodesModelTemplate below also links their nodes.
			foreach (int channelId in m_ShopChannel)
			{
				m_ChannelModelRelationList.Add(new ChannelModelRelation(channelId, 5, productModelId, "PE_U_Product", "商品", "商品_内容页", false));
			}
		}

		/// <summary>
		/// 更新栏目与模型模板间的关系
		/// </summary>
		/// <param name="cmdTarget"></param>
		protected void UpdateNodesModelTemplate(DbCommand cmdTarget)
		{
			//先把数据清除
			cmdTarget.CommandText = "delete from PE_Nodes_Model_Template";
			cmdTarget.ExecuteNonQuery();


			//得到跳转连接的Id
			cmdTarget.CommandText = "SELECT ModelID FROM PE_Model WHERE [TableName]='PE_U_RedirectLink'";
			// The ID is stored in AppDomain data only when the redirect-link model exists.
			// Otherwise the extra article rows below use model ID 0.
			object value = cmdTarget.ExecuteScalar();
			int redirectLinkModelId = 0;
			if (value != null)
			{
				redirectLinkModelId = (int)value;
				AppDomain.CurrentDomain.SetData("RedirectLinkModelId", redirectLinkModelId);
			}


			// ClassMaxId must already be set in AppDomain data by an earlier step; unboxing a
			// missing (null) value throws.
			int classMaxId = (int)AppDomain.CurrentDomain.GetData("ClassMaxId");

			foreach (ChannelModelRelation info in m_ChannelModelRelationList)
			{
				// Channel nodes are numbered after the class nodes: with ClassMaxId=120, channel 3
				// maps to node 123.
				int nodeId = classMaxId + info.ChannelId;

				cmdTarget.CommandText = "SELECT arrChildID FROM PE_Nodes WHERE NodeId=" + nodeId;
				string arrChildId = (string)cmdTarget.ExecuteScalar();
				if (!String.IsNullOrEmpty(arrChildId))
				{
					// arrChildID is a comma-separated ID list. Each non-empty entry is inserted as
					// a NodeID exactly as written, so the list must hold plain numbers.
					string[] arrId = arrChildId.Split(new string[] { ",", }, StringSplitOptions.RemoveEmptyEntries);
					foreach (string strId in arrId)
					{
						cmdTarget.CommandText = "INSERT INTO PE_Nodes_Model_Template (NodeID,ModelID,DefaultTemplateFile) VALUES(" + strId + "," + info.ModelId + ",N'')";
						cmdTarget.ExecuteNonQuery();
						//如果是文章频道升级成了文章模型,则必须把文章的节点给跳转链接模型中一份
						if (info.ModuleType == 1)
						{
							cmdTarget.CommandText = "INSERT INTO PE_Nodes_Model_Template (NodeID,ModelID,DefaultTemplateFile) VALUES(" + strId + "," + redirectLinkModelId + ",N'')";
							cmdTarget.ExecuteNonQuery();
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// 重载生成插入源表记录的SQL语句
		/// </summary>
		/// <param name="cmdTarget">目标数据库操作对象</param>
		/// <param name="rdrSource">源数据辅助类</param>
		protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
		{
			//如果是界面自定义频道,则跳过
			if (rdrSource.GetInt32("ChannelType") == 2)
			{
				return;
			}

			//初始化变量以便接收字段信息
			m_HasCustomField = false;

			// Only module types 1, 2 and 3 get a model in this method. Type 5 is only recorded,
			// and UpdateShopModel relates it to the model created by InitModel.sql.
			List<int> featureChannelList = new List<int>();
			featureChannelList.Add(1);
			featureChannelList.Add(2);
			featureChannelList.Add(3);
			int moduleType = rdrSource.GetInt32("ModuleType");
			// Read by PredicateItemName during the Find below.
			m_CurrentModuleType = moduleType;
			int channelId = rdrSource.GetInt32("ChannelID");
			if (moduleType == 5)
			{
				m_ShopChannel.Add(channelId);
			}

			//只有这三个频道的类型才升级为模型
			if (featureChannelList.Contains(moduleType))
			{
				string channelName = rdrSource.GetString("ChannelShortName");
				m_CurrentItemName = channelName;
				//得到源数据中的自定义字段英文名称列表
				StringBuilder labelCustomFieldBuilder = new StringBuilder();
				
				Serialize<FieldInfo> serialize = new Serialize<FieldInfo>();
				// Returns the built-in fields from the module's embedded XML plus the channel's
				// custom fields. It also fills labelCustomFieldBuilder with one XSL block per
				// custom field.
				List<FieldInfo> fieldList = ConvertFieldField(rdrSource, labelCustomFieldBuilder);

				//只有在没有自定义字段的情况下,才判断当前是否有相同数据模型可以重用
				if (!m_HasCustomField)
				{
					ChannelModelRelation relationModel = m_ChannelModelRelationList.Find(PredicateItemName);
					//如果已经有了对应的模型,则只要填加频道与模型的联系,不用建立模型和表
					if (relationModel != null)
					{
						// The new channel shares the found model's ID, table and content label, so
						// no PE_Model row, table or label file is written for it.
						m_ChannelModelRelationList.Add(new ChannelModelRelation(channelId, moduleType, relationModel.ModelId, relationModel.TableName, relationModel.ItemName,relationModel.ItemContentLabelName, this.m_HasCustomField));
						return;
					}

				}
				
				
				// Incremented only when a new model is actually created, so reused channels do not
				// consume an ID.
				m_MaxModelId++;

				string channelDir = rdrSource.GetString("ChannelDir");
				string tableName = "PE_U_" + channelDir;
				if (this.m_HasCustomField)
				{
					//添加了自定义字段且将频道简称修改为了三种基本类型的一种则表明有一个客户自定义的文章类型或者其它类型,处理成"PE_U_C_频道简称"
					if (channelDir == "Article" || channelDir == "Photo" || channelDir == "Soft")
					{
						tableName = "PE_U_C_" + channelDir;
					}
				}
				else
				{
					//当没有自定义字段的时候按频道名称对应到三张基本表 文章=Article 图片=Photo 软件=Soft
					switch (channelName)
					{
						case "文章":
							tableName = "PE_U_Article";
							break;
						case "图片":
							tableName = "PE_U_Photo";
							break;
						case "软件":
							tableName = "PE_U_Soft";
							break;
					}
				}


				//解决表名相同的BUG,客户反馈测试时出的BUG
				try
				{
					// The SELECT only succeeds if the table already exists; then a suffix from 100
					// to 999 is appended, e.g. PE_U_Article becomes PE_U_Article_482. If the table
					// is missing the query throws and the name is kept.
					cmdTarget.CommandText = "SELECT COUNT(*) FROM " + tableName;
					cmdTarget.ExecuteNonQuery();
					Random r = new Random();
					tableName = tableName + "_" + r.Next(100, 1000);
				}
				catch
				{
				}

				/***************************************生成简介数据库字段的说明处理**********************************/
				//处理intro字段的说明,因为Photo和Soft都内置了PhotoIntro和SoftIntro字段,所以当频道中有设置简介字段的时候默认映射到对应的字段去了,其它的系统表则不做限制
				if (String.Compare(tableName, "pe_u_photo", true) == 0)
				{
					// Custom intro fields (FieldLevel not 0) on a photo or soft table are renamed
					// to the built-in PhotoIntro or SoftIntro. The comparison ignores case, so a
					// suffixed table name no longer matches.
					foreach (FieldInfo info in fieldList)
					{
						if (info.FieldLevel != 0 && info.Id == "intro")
						{
							info.Id = "photointro";
							info.FieldName = "PhotoIntro";
						}
					}
				}
				if (String.Compare(tableName, "pe_u_soft", true) == 0)
				{
					foreach (FieldInfo info in fieldList)
					{
						if (info.FieldLevel != 0 && info.Id == "intro")
						{
							info.Id = "softintro";
							info.FieldName = "SoftIntro";
						}
					}
				}


				#region 插入内容模型记录
				StringBuilder sbInsertModel = new StringBuilder("INSERT INTO PE_Model" +
						"(" +
						"ModelID, " +
						"ModelName, " +
						"IsEshop, " +
						"Description, " +
						"TableName, " +
						"ItemName, " +
						"ItemUnit, " +
						"ItemIcon," +
						"IsCountHits, " +
						"Disabled, " +
						"Field, " +
						"DefaultTemplateFile, " +
						"EnableCharge, " +
						"EnableSignin, " +
						"AddInfoFilePath, " +
						"ManageInfoFilePath, " +
						"PreviewInfoFilePath, " +
						"BatchInfoFilePath, " +
						"Character, " +
						"MaxPerUser, " +
						"PrintTemplate" +
						")" +
						"VALUES" +
						"(" +
						"@ModelID, " +
						"@ModelName, " +
						"@IsEshop, " +
						"@Description, " +
						"@TableName, " +
						"@ItemName, " +
						"@ItemUnit, " +
						"@ItemIcon," +
						"@IsCountHits, " +
						"@Disabled, " +
						"@Field, " +
						"@DefaultTemplateFile, " +
						"@EnableCharge, " +
						"@EnableSignin, " +
						"@AddInfoFilePath, " +
						"@ManageInfoFilePath, " +
						"@PreviewInfoFilePath, " +
						"@BatchInfoFilePath, " +
						"@Character, " +
						"@MaxPerUser, " +
						"@PrintTemplate" +
						")");
				// Placeholders are replaced by plain text substitution, and no placeholder name is
				// a prefix of another. Every text value is quoted and has its single quotes
				// doubled.
				sbInsertModel.Replace("@ModelID", m_MaxModelId.ToString());
				sbInsertModel.Replace("@ModelName", "'" + EscapeSqlText(channelName) + "模型'");
				// Always "0" here, because this branch only handles module types 1–3.
				sbInsertModel.Replace("@IsEshop", ConvertIsEshopField(rdrSource));
				sbInsertModel.Replace("@Description", "'从频道升级过来的" + EscapeSqlText(channelName) + "模型'");
				sbInsertModel.Replace("@TableName", "'" + EscapeSqlText(tableName) + "'");
				sbInsertModel.Replace("@ItemName", "'" + EscapeSqlText(rdrSource.GetString("ChannelShortName")) + "'");
				sbInsertModel.Replace("@ItemUnit", "'" + EscapeSqlText(rdrSource.GetString("ChannelItemUnit")) + "'");
				sbInsertModel.Replace("@ItemIcon", "'" + ConvertItemIcon(moduleType) + "'");
				sbInsertModel.Replace("@IsCountHits", "1");
				sbInsertModel.Replace("@Disabled", "0");
				// The serialized field list is escaped inline for the same reason as the other
				// text values.
				sbInsertModel.Replace("@Field", "'" + serialize.SerializeFieldList(fieldList).Replace("'", "''") + "'");
				sbInsertModel.Replace("@DefaultTemplateFile", "''");
				// "1" only when the channel's arrEnabledTabs list contains Charge; the next line
				// checks Recieve the same way.
				sbInsertModel.Replace("@EnableCharge", ConvertArrEnabledTabsField(rdrSource, "Charge"));
				sbInsertModel.Replace("@EnableSignin", ConvertArrEnabledTabsField(rdrSource, "Recieve"));
				sbInsertModel.Replace("@DefaultTemplateFile", "''");
				sbInsertModel.Replace("@AddInfoFilePath", "'" + ConvertFilePath(moduleType, "AddInfoFilePath") + "'");
				sbInsertModel.Replace("@ManageInfoFilePath", "'" + ConvertFilePath(moduleType, "ManageInfoFilePath") + "'");
				sbInsertModel.Replace("@PreviewInfoFilePath", "'" + ConvertFilePath(moduleType, "PreviewInfoFilePath") + "'");
				sbInsertModel.Replace("@BatchInfoFilePath", "'" + ConvertFilePath(moduleType, "BatchInfoFilePath") + "'");
				sbInsertModel.Replace("@Character", "0");
				sbInsertModel.Replace("@MaxPerUser", "0");
				sbInsertModel.Replace("@PrintTemplate", "''");

				cmdTarget.CommandText = sbInsertModel.ToString();
				cmdTarget.ExecuteNonQuery();
				#endregion

				#region 建立表结构,添加记录
				// The new table starts with only the ID primary key. The loop below adds a column
				// for each field whose FieldLevel is not 0, which includes every custom field,
				// since those get level 1.
				cmdTarget.CommandText = "CREATE TABLE [dbo].[" + tableName + "](\r\n [ID] [int] NOT NULL,\r\n CONSTRAINT [PK_" + tableName + "_ID] PRIMARY KEY CLUSTERED \r\n(\r\n\t[ID] ASC\r\n)\r\n)";
				cmdTarget.ExecuteNonQuery();
				//添加自定义字段
				foreach (FieldInfo info in fieldList)
				{
					if (info.FieldLevel != 0)
					{
						cmdTarget.CommandText = Query.GetAddColumnToTableSql(info, tableName);
						cmdTarget.ExecuteNonQuery();
					}
				}

				//读取模板文件
				StringBuilder sbTemp = new StringBuilder();
				string defaultTemplateName = "";
				// The module type selects the embedded content-page template; types 1, 2 and 3 are
				// the only ones that reach this code.
				switch (moduleType)
				{
					case 1:
						defaultTemplateName = "文章";
						break;
					case 2:
						defaultTemplateName = "软件";
						break;
					case 3:
						defaultTemplateName = "图片";
						break;
				}
				Stream modleReader = Assembly.GetExecutingAssembly().GetManifestResourceStream("UpgradeDatabase.UpgradeConfig." + defaultTemplateName + "_内容页.config");
				using (StreamReader tagReader = new StreamReader(modleReader))
				{
					sbTemp.Append(tagReader.ReadToEnd());
				}

				// The template's three placeholders receive the custom-field XSL blocks, the final
				// table name and the final label name.
				sbTemp.Replace("{$$$$CustomFields}", labelCustomFieldBuilder.ToString());
				sbTemp.Replace("{$$$$TableName}", tableName);

				//查找要保存的标签名称
				string directoryName = "Website/Template/" + m_DefaultTemplateProject + "/标签库/";
				string templateName = channelName + "_内容页";
				string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, directoryName + templateName + ".config");
				bool isCycle = true;
				int count = 0;
				// Finds a free label file name. If 文章_内容页.config exists it tries 文章1_内容页, then
				// 文章2_内容页, and so on.
				while (isCycle)
				{
					FileInfo fileCheckInfo = new FileInfo(fileName);
					if (fileCheckInfo.Exists)
					{
						count++;
						templateName = channelName + count.ToString() + "_内容页";
						fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, directoryName + templateName + ".config");
					}
					else
					{
						isCycle = false;
					}
				}
				

				// Filled in only after the free name is known, so the label content matches its
				// file name.
				sbTemp.Replace("{$$$$ItemName}", templateName);

				//保存路径
				FileInfo info_1 = new FileInfo(fileName); ;
				if (!Directory.Exists(info_1.DirectoryName))
				{
					Directory.CreateDirectory(info_1.DirectoryName);
				}

				// FileMode.Create overwrites the file, though the loop above has already chosen a
				// name that did not exist. Write errors are swallowed, and the model rows stay in
				// place.
				using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
				{
					using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("utf-8")))
					{
						try
						{
							sw.Write(sbTemp.ToString());
						}
						catch
						{
						}
					}
				}

				// The stored templateName becomes the ItemContentLabelName that later channels
				// reuse when PredicateItemName matches.
				m_ChannelModelRelationList.Add(new ChannelModelRelation(channelId, moduleType, m_MaxModelId, tableName, channelName, templateName, this.m_HasCustomField));


				LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " 将原 " + rdrSource.GetString("ChannelShortName") + "频道升级为" + channelName + "模型，自定义表名：" + tableName + "\r\n");
				#endregion
			}
		}

		/// <summary>
		/// 转换模型图标
		/// </summary>
		/// <param name="moduleType"></param>
		/// <returns></returns>
		private string ConvertItemIcon(int moduleType)
		{
			// Module types without their own icon, anything other than 1, 2, 3 or 5, get
			// Default.gif.
			string returnVal = "Default.gif";
			switch (moduleType)
			{
				case 1:
					returnVal = "Article.gif";
					break;
				case 2:
					returnVal = "Soft.gif";
					break;
				case 3:
					returnVal = "Photo.gif";
					break;
				case 5:
					returnVal = "Product.gif";
					break;
			}
			return returnVal;
		}

		/// <summary>
		/// 得到路径相关配置信息
		/// </summary>
		/// <param name="moduleType">频道类型</param>
		/// <param name="type">路径类型</param>
		/// <returns></returns>
		protected string ConvertFilePath(int moduleType, string type)
		{
			// An unknown path type returns an empty string for every module type. Module types
			// other than 1, 2, 3 and 5 use the generic Content pages.
			string returnVal = "";

			switch (moduleType)
			{
				//文章,软件,图片 类型单独处理
				case 1:
					switch (type)
					{
						case "AddInfoFilePath":
							returnVal = "Content.aspx";
							break;
						case "ManageInfoFilePath":
							returnVal = "ContentManage.aspx";
							break;
						case "PreviewInfoFilePath":
							returnVal = "ArticlePreview.aspx";
							break;
						case "BatchInfoFilePath":
							returnVal = "ContentBatchSet.aspx";
							break;
					}
					break;
				case 2:
					switch (type)
					{
						case "AddInfoFilePath":
							returnVal = "Content.aspx";
							break;
						case "ManageInfoFilePath":
							returnVal = "ContentManage.aspx";
							break;
						case "PreviewInfoFilePath":
							returnVal = "SoftPreview.aspx";
							break;
						case "BatchInfoFilePath":
							returnVal = "ContentBatchSet.aspx";
							break;
					}
					break;
				case 3:
					switch (type)
					{
						case "AddInfoFilePath":
							returnVal = "Content.aspx";
							break;
						case "ManageInfoFilePath":
							returnVal = "ContentManage.aspx";
							break;
						case "PreviewInfoFilePath":
							returnVal = "PhotoPreview.aspx";
							break;
						case "BatchInfoFilePath":
							returnVal = "ContentBatchSet.aspx";
							break;
					}
					break;
				case 5:
					switch (type)
					{
						case "AddInfoFilePath":
							returnVal = "Product.aspx";
							break;
						case "ManageInfoFilePath":
							returnVal = "ProductManage.aspx";
							break;
						case "PreviewInfoFilePath":
							returnVal = "ProductPreview.aspx";
							break;
						case "BatchInfoFilePath":
							returnVal = "ProductBatchSet.aspx";
							break;
					}
					break;
				default:
					switch (type)
					{
						case "AddInfoFilePath":
							returnVal = "Content.aspx";
							break;
						case "ManageInfoFilePath":
							returnVal = "ContentManage.aspx";
							break;
						case "PreviewInfoFilePath":
							returnVal = "ContentView.aspx";
							break;
						case "BatchInfoFilePath":
							returnVal = "ContentBatchSet.aspx";
							break;
					}
					break;

			}
			return returnVal;
		}

		/// <summary>
		/// 转换标签启用情况
		/// </summary>
		/// <param name="rdrSource">数据源</param>
		/// <returns></returns>
		protected string ConvertArrEnabledTabsField(NullableDataReader rdrSource, string type)
		{
			// Only the whole string is trimmed, so entries are matched exactly. For example,
			// "Charge,Recieve" enables both, but "Charge, Recieve" does not match Recieve.
			string arrEnabledTabs = rdrSource.GetString("arrEnabledTabs");
			if (String.IsNullOrEmpty(arrEnabledTabs))
			{
				return "0";
			}
			arrEnabledTabs = arrEnabledTabs.Trim();
			string[] arrType = arrEnabledTabs.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
			if (FoundInArr(arrType, type) == false)
			{
				return "0";
			}
			return "1";

		}

		/// <summary>
		/// 在数组中查找某个字符串
		/// </summary>
		/// <param name="arr"></param>
		/// <param name="findStr"></param>
		/// <returns></returns>
		public static bool FoundInArr(string[] arr, string findStr)
		{
			// Exact, case-sensitive comparison that stops at the first match. An empty array
			// returns false.
			bool ret = false;
			foreach (string tmp in arr)
			{
				if (String.Compare(tmp, findStr) == 0)
				{
					ret = true;
					break;
				}
			}
			return ret;
		}

		/// <summary>
		/// 得到原频道字段信息中的自定义字段信息,当前内容中的所有对应表Article,Soft,Photo的自定义字段,添加图片,文件,时间字段的设置
		/// </summary>
		/// <param name="rdrSource">数据源</param>
		/// <param name="labelCustomFieldBuilder"></param>
		/// <returns></returns>
		protected List<FieldInfo> ConvertFieldField(NullableDataReader rdrSource, StringBuilder labelCustomFieldBuilder)
		{
			//当前频道类型对应内置字段的XML描述文件
			Dictionary<int, string> fileDict = new Dictionary<int, string>();
			// Only module types 1–3 have an entry, so any other type throws on the lookup below.
			// InsertRecord calls this only for those three types.
			fileDict.Add(1, "Article.xml");
			fileDict.Add(2, "Soft.xml");
			fileDict.Add(3, "Photo.xml");
			int moduleType = rdrSource.GetInt32("ModuleType");
			Stream sXml = Assembly.GetExecutingAssembly().GetManifestResourceStream("UpgradeDatabase.UpgradeConfig." + fileDict[moduleType]);

			string Xml = "";
			using (StreamReader sr = new StreamReader(sXml))
			{
				Xml = sr.ReadToEnd();
			}

			Serialize<FieldInfo> serialize = new Serialize<FieldInfo>();
			List<FieldInfo> fieldList = serialize.DeserializeFieldList(Xml);

			DbCommand dbCmd = ConnSourceTemp.CreateCommand();
			// Custom fields are read in FieldID order, so they keep their original sequence after
			// the built-in fields.
			dbCmd.CommandText = "SELECT * FROM PE_Field WHERE ChannelID=" + rdrSource.GetInt32("ChannelID") + " ORDER BY FieldID ASC";
			using (NullableDataReader dr = new NullableDataReader(dbCmd.ExecuteReader()))
			{
				while (dr.Read())
				{
					m_HasCustomField = true;
					FieldInfo info = new FieldInfo();
					info.Id = dr.GetString("FieldName");
					info.FieldName = dr.GetString("FieldName");
					info.FieldAlias = dr.GetString("Title");
					info.Tips = dr.GetString("Tips");
					info.DefaultValue = dr.GetString("DefaultValue");
					info.EnableNull = dr.GetBoolean("EnableNull");
					ConvertFieldType(info, dr);
					info.FieldLevel = 1;
					// OrderId continues after the current list: with 20 built-in fields the first
					// custom field gets 21, the next 22.
					info.OrderId = fieldList.Count + 1;
					fieldList.Add(info);

					// Produces <name><xsl:value-of select="/NewDataSet/Table/name"/></name> for
					// each custom field. This text fills the {$$$$CustomFields} placeholder of the
					// label template.
					labelCustomFieldBuilder.Append("<");
					labelCustomFieldBuilder.Append(info.Id);
					labelCustomFieldBuilder.Append(">\r\n<xsl:value-of select=\"/NewDataSet/Table/");
					labelCustomFieldBuilder.Append(info.Id);
					labelCustomFieldBuilder.Append("\"/>\r\n</");
					labelCustomFieldBuilder.Append(info.Id);
					labelCustomFieldBuilder.Append(">\r\n");
				}
			}

			return fieldList;
		}

		/// <summary>
		/// 将原字段类型转换为现在的字段类型
		/// </summary>
		/// <param name="fieldInfo">要设置的现在字段</param>
		/// <param name="dr">旧字段</param>
		protected void ConvertFieldType(FieldInfo fieldInfo, NullableDataReader dr)
		{
			FieldType fieldType;
			Collection<string> settings = new Collection<string>();
			string optionStr;
			// Each branch builds a positional list of setting strings that CopyToSettings receives
			// in order. The lists hold 7, 5, 3, 6, 5 and 2 entries for types 1 to 6, and unknown
			// types fall back to the 7-entry text settings.
			switch (dr.GetInt32("FieldType"))
			{
				//单行文本
				case 1:
					fieldType = FieldType.TextType;
					settings.Add("255");
					settings.Add("50");
					settings.Add("False");
					settings.Add("0");
					settings.Add("False");
					settings.Add("False");
					settings.Add("False");
					break;
				//多行文本
				case 2:
					fieldType = FieldType.MultipleTextType;
					settings.Add("500");
					settings.Add("300");
					settings.Add("False");
					settings.Add("False");
					settings.Add("False");
					break;
				//下拉菜单
				case 3:
					fieldType = FieldType.ListBoxType;
					optionStr = dr.GetString("Options");
					//将回车和换行换成规定分割符
					if (!String.IsNullOrEmpty(optionStr))
					{
						// Converts line breaks in the option list to $$$ separators: "A\r\nB"
						// becomes "A$$$B". A null or empty value is added unchanged.
						optionStr = optionStr.Replace("\r", "");
						optionStr = optionStr.Replace("\n", "$$$");
					}
					settings.Add(optionStr);
					settings.Add("1");
					settings.Add("False");
					break;
				//图片
				case 4:
					fieldType = FieldType.PictureType;
					settings.Add("30");
					settings.Add("1024");
					settings.Add("jpg|gif|bmp|png");
					settings.Add("True");
					settings.Add("False");
					settings.Add("False");
					break;
				//文件
				case 5:
					fieldType = FieldType.FileType;
					settings.Add("1024");
					settings.Add("rar|zip");
					settings.Add("True");
					settings.Add("False");
					settings.Add("");
					break;
				//日期
				case 6:
					fieldType = FieldType.DateTimeType;
					settings.Add("yyyy-MM-dd");
					settings.Add("0");
					break;
				//如果不知道,则默认为单行文本
				default:
					fieldType = FieldType.TextType;
					settings.Add("255");
					settings.Add("50");
					settings.Add("False");
					settings.Add("0");
					settings.Add("False");
					settings.Add("False");
					settings.Add("False");
					break;
			}

			fieldInfo.CopyToSettings(settings);
			fieldInfo.FieldType = fieldType;
		}

		/// <summary>
		/// 转换是否为商品模型的数据
		/// </summary>
		/// <param name="rdrSource">数据源</param>
		/// <returns></returns>
		protected string ConvertIsEshopField(NullableDataReader rdrSource)
		{
			// Module type 5 is the shop type, the same value InsertRecord uses to collect shop
			// channels.
			if (rdrSource.GetInt32("ModuleType") == 5)
			{
				return "1";
			}
			return "0";
		}
	}

	/// <summary>
	/// 频道升级为模型后的与ID的对应关系
	/// </summary>
	public class ChannelModelRelation
	{
		/// <summary>
		/// Holds the relation fields, which are set only by the constructors. The one-argument
		/// constructor leaves all except the channel ID at their defaults.
		/// </summary>
		private int m_ChannelId;

		private int m_ModuleType;

		private int m_ModelId;

		private String m_TableName;

		/// <summary>
		/// 频道名称,可以和频道不是一个概念
		/// </summary>
		private String m_ItemName;
		private String m_ItemContentLabelName;


		/// <summary>
		/// 当前表是否存在用户自定义的字段
		/// </summary>
		private bool m_HasCustomField;

		/// <summary>
		/// 初始化频道Id
		/// </summary>
		/// <param name="channelId">频道Id</param>
		public ChannelModelRelation(int channelId)
		{
			m_ChannelId = channelId;
		}

		/// <summary>
		/// 初始化参数
		/// </summary>
		/// <param name="channelId">频道Id</param>
		/// <param name="modelId">模型Id</param>
		public ChannelModelRelation(int channelId, int moduleType, int modelId, string tableName, string itemName,string itemContentLabelName, bool hasCustomField)
		{
			m_ChannelId = channelId;
			m_ModuleType = moduleType;
			m_ModelId = modelId;
			m_TableName = tableName;
			m_ItemName = itemName;
			m_HasCustomField=hasCustomField;
			m_ItemContentLabelName=itemContentLabelName;
			
		}

		/// <summary>
		/// 频道Id
		/// </summary>
		public int ChannelId
		{
			get
			{
				return m_ChannelId;
			}
		}

		/// <summary>
		/// 频道模块类型
		/// </summary>
		public int ModuleType
		{
			get { return m_ModuleType; }
		}

		/// <summary>
		/// 模型Id
		/// </summary>
		public int ModelId
		{
			get
			{
				return m_ModelId;
			}
		}

		/// <summary>
		/// 数据表名称
		/// </summary>
		public string TableName
		{
			get
			{
				return m_TableName;
			}
		}

		/// <summary>
		/// 表示内容的名称
		/// </summary>
		public string ItemName
		{
			get
			{
				return m_ItemName;
			}
		}

		/// <summary>
		/// The label name saved in InsertRecord, possibly with a number suffix such as 文章1_内容页.
		/// Shop relations use the fixed name 商品_内容页.
		/// </summary>
		public string ItemContentLabelName
		{
			get
			{
				return m_ItemContentLabelName;
			}
		}

		/// <summary>
		/// 当前表是否存在用户自定义的字段
		/// </summary>
		public bool HasCustomField
		{
			get
			{
				return m_HasCustomField;
			}
		}
	}
}
