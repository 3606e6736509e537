/*
 * Migrates products from the old PE_Product table, skipping ProductType 4, into the common product
 * model. For each source row, InsertRecord writes one row to each of PE_CommonModel,
 * PE_CommonProduct and the custom table PE_U_Product, then an initial stock header and item, then
 * keyword links, all keyed by one new GeneralId. Before the base upgrade runs, Upgrade reads
 * running maximum IDs from the target and reads tax and class settings from the source. Old-to-new
 * product IDs are collected in m_ProductIdTable, published through the AppDomain under
 * ProductIdTableKey, and then used to rewrite bundled product lists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;

namespace SiteFactory.UpgradeDatabase
{
	/// <summary>
	/// 商品表升级到通用商品模型中
	/// </summary>
	public class ProductTable : AbstractTable
	{
		/// <summary>
		/// 升级到新表名称 
		/// </summary>
		private static readonly string m_TableName = "PE_U_Product";

		/// <summary>
		/// 临时表的ID值的关系表
		/// </summary>
		public const string ProductIdTableKey = "ProductIdTable_Key";

		/// <summary>
		/// 通用模型中，记录的最大ID值
		/// </summary>
		private int m_MaxGeneralId;

		/// <summary>
		/// 商品模型ID
		/// </summary>
		private int m_ModelId;
		/// <summary>
		/// 赠品关系表查询
		/// </summary>
		private DataTable m_ProductRelationPresent;
		/// <summary>
		/// 是否含税
		/// </summary>
		private bool m_IncludeTax;
		/// <summary>
		/// 税率
		/// </summary>
		private int m_TaxRate;
		/// <summary>
		/// 最大库存ID
		/// </summary>
		private int m_StockMaxId;
		/// <summary>
		/// 最大入库商品ID
		/// </summary>
		private int m_StockItemMaxId;
		/// <summary>
		/// Highest ClassID in the source PE_Class; added to the channel ID to form a node ID for
		/// products that have no class.
		/// </summary>
		private int m_MaxClassId;
		/// <summary>
		/// Channel directory read from PE_Channel for the channel of the first row processed; used
		/// with m_UploadDir to rewrite upload paths into the form channelDir_uploadDir/.
		/// </summary>
		private string m_ChannelDir;
		private string m_UploadDir;
		/// <summary>
		/// Set after the first PE_Channel lookup, so the lookup runs once per upgrade and not once
		/// per row.
		/// </summary>
		private bool m_IsSearchedChannelTable;
		/// <summary>
		/// Custom field definitions, loaded on the first row from PE_Field for that row's channel;
		/// their order fixes the column order of the custom table insert.
		/// </summary>
		private List<FieldInfo> m_FieldInfoList;
		/// <summary>
		/// Column-list prefix of the custom table INSERT, built on the first row from
		/// m_FieldInfoList and reused for every later row.
		/// </summary>
		private string m_InsertFieldSql;
		/// <summary>
		/// 创建表，存放新旧表的ID信息
		/// </summary>
		private DataTable m_ProductIdTable = new DataTable();
		/// <summary>
		/// 构造函数
		/// </summary>
		public ProductTable()
		{
			// Paging settings for the base: the source table, a filter that excludes ProductType
			// 4, and ascending productID order; the same condition appears in CountCommandText and
			// SelectCommandText.
			this.PageingTableName = "PE_Product";
			this.Filter = " ProductType <> 4";
			this.SortColumn = "productID";
			Sorts = "ASC";
			StrColumn = "*";
		}
		/// <summary>
		/// 升级的新表名
		/// </summary>
		public override string NewTableName
		{
			get
			{
				return m_TableName;
			}
		}
		/// <summary>
		/// 得到返回值的Count的SQL语句
		/// </summary>
		protected override string CountCommandText
		{
			get
			{
				return "select count(*) from PE_Product where ProductType <> 4";
			}
		}
		/// <summary>
		/// 查询老表数据的SQL语句
		/// </summary>
		protected override string SelectCommandText
		{
			get
			{
				return "select * from PE_Product where ProductType <> 4 order by productID ASC";
			}
		}
		/// <summary>
		/// 指示老表是否采用了分页语句
		/// </summary>
		public override bool IsPageingSelect
		{
			get
			{
				// Paired with the PageingTableName, Filter and SortColumn values set in the
				// constructor.
				return true;
			}
		}

		/// <summary>
		/// 升级商品表到商品公共模型中
		/// </summary>
		public override bool Upgrade()
		{
			LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级商品....\r\n");
			//获得GeneralId的最大值
			System.Data.Common.DbCommand cmdTarget = ConnTarget.CreateCommand();
			// New GeneralIds continue from the current maximum in PE_CommonModel. InsertRecord
			// pre-increments it, so a maximum of 120 gives the first product 121.
			cmdTarget.CommandText = "SELECT max(GeneralId) FROM PE_CommonModel";
			try
			{
				ConnTarget.Open();
				m_MaxGeneralId = CLng(cmdTarget.ExecuteScalar());
				// 获得模型ID
				cmdTarget.CommandText = "select top 1 ModelId from  PE_Model where TableName='" + m_TableName + "'";
				// The model is found by table name PE_U_Product; if the result converts to zero or
				// less, Upgrade returns false before anything is written.
				m_ModelId = CLng(cmdTarget.ExecuteScalar());
				if (m_ModelId <= 0)
				{
					return false;
				}
				// 获得最大库存ID
				cmdTarget.CommandText = "SELECT MAX(StockID) FROM PE_Stock";
				// Stock and stock item IDs are also taken as running maxima, and InsertRecord
				// increments both once per product.
				m_StockMaxId = CLng(cmdTarget.ExecuteScalar());
				cmdTarget.CommandText = "SELECT MAX(ItemID) FROM PE_StockItem";
				m_StockItemMaxId = CLng(cmdTarget.ExecuteScalar());
			}
			catch
			{
				// Any failure while reading these maxima aborts the upgrade, and the finally block
				// still closes the target connection.
				return false;
			}
			finally
			{
				ConnTarget.Close();
			}
			// Both helpers open and close the source connection themselves; they run after the
			// target connection is closed.
			this.GetTax();
			this.GetMaxClassId();

			//构造中间表的结构
			m_ProductIdTable.Columns.Add("ProductID", typeof(int));
			m_ProductIdTable.Columns.Add("NewProductID", typeof(int));

			//赠品关系的查询环境构建
			this.m_ProductRelationPresent = AppDomain.CurrentDomain.GetData("ProductRelationPresent_Key") as DataTable;

			if (base.Upgrade())
			{
				// Published only after the base upgrade succeeds, so anything reading
				// ProductIdTable_Key gets the complete mapping.
				AppDomain.CurrentDomain.SetData(ProductIdTableKey, m_ProductIdTable);
				//对商品的捆绑商品进行更新
				UpdateDependentProducts();
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>
		/// 获得配置信息
		/// </summary>
		private void GetTax()
		{
			System.Data.Common.DbCommand cmdSource = ConnSource.CreateCommand();
			cmdSource.CommandText = "SELECT IncludeTax,TaxRate FROM PE_Config";
			// These defaults remain when PE_Config returns no row.
			m_IncludeTax = false;
			m_TaxRate = 0;
			OpenSource();
			using (NullableDataReader rdrSource = new NullableDataReader(cmdSource.ExecuteReader()))
			{
				if (rdrSource.Read())
				{
					// A null IncludeTax counts as false.
					m_IncludeTax = !Convert.IsDBNull(rdrSource["IncludeTax"]) && Convert.ToBoolean(rdrSource["IncludeTax"]);
					m_TaxRate = CLng(rdrSource["TaxRate"]);
				}
			}
			ConnSource.Close();
		}
		private void GetMaxClassId()
		{
			System.Data.Common.DbCommand cmdSource = ConnSource.CreateCommand();
			cmdSource.CommandText = "SELECT MAX(ClassID) FROM PE_Class";
			OpenSource();
			// InsertRecord adds this to the channel ID, so when the channel ID is positive,
			// classless products get node IDs above every existing class ID.
			m_MaxClassId = CLng(cmdSource.ExecuteScalar());
			ConnSource.Close();
		}
		/// <summary>
		/// 打开连接
		/// </summary>
		private void OpenSource()
		{
			// Opens only when the connection is closed, so calling this while it is already open
			// does nothing.
			if (ConnSource.State == ConnectionState.Closed)
			{
				ConnSource.Open();
			}
		}
		/// <summary>
		/// 插入记录
		/// </summary>
		/// <param name="cmdTarget">插入记录的连接</param>
		/// <param name="rdrSource">读取记录的连接</param>
		protected override void InsertRecord(System.Data.Common.DbCommand cmdTarget, NullableDataReader rdrSource)
		{
			// Each source row claims the next GeneralId. That one value is the key in
			// PE_CommonModel, the ProductID in PE_CommonProduct, the ID in the custom table, the
			// stock item's ProductID and the GeneralID in keyword links.
			m_MaxGeneralId ++;
			int productId = rdrSource.GetInt32("ProductID");
			DataRow row = this.m_ProductIdTable.NewRow();
			// Records the ID pair: old ProductID 15 migrated as GeneralId 121 gives the row (15,
			// 121).
			row["ProductID"] = productId;
			row["NewProductID"] = m_MaxGeneralId;
			this.m_ProductIdTable.Rows.Add(row);

			int channelId = rdrSource.GetInt32("ChannelID");
			System.Data.Common.DbCommand cmdTemp;
			NullableDataReader rdrTemp;
			// Channel directories are looked up only on the first row, using that row's ChannelID;
			// if no channel row is found, both fields stay null.
			if (!m_IsSearchedChannelTable)
			{
				cmdTemp = ConnSourceTemp.CreateCommand();
				cmdTemp.CommandText = "SELECT * FROM PE_Channel WHERE ChannelID=" + channelId;
				using (rdrTemp = new NullableDataReader(cmdTemp.ExecuteReader()))
				{
					if (rdrTemp.Read())
					{
						m_ChannelDir = rdrTemp.GetString("ChannelDir");
						m_UploadDir = rdrTemp.GetString("UploadDir");
					}
				}
                m_IsSearchedChannelTable = true;
			}
			DateTime createTime = rdrSource.GetDateTime("CreateTime");
			string inputer = rdrSource.GetInsertString("Inputer");
			string productName = rdrSource.GetInsertString("ProductName");
			double stock = rdrSource.GetDouble("Stocks");
				// The price and the stock quantity are reused for the initial stock item row.
				decimal saltPrice = rdrSource.GetDecimal("Price");
			int classId = rdrSource.GetInt32("ClassID");
			if (classId <= 0)
			{
				// A product with no class gets a node ID derived from its channel: m_MaxClassId 40
				// and ChannelID 3 give NodeId 43.
				classId = channelId + m_MaxClassId;
			}
			// Values from GetInsertString, GetInsertDateTime and GetInsertBoolean are concatenated
			// without added quotes, while createTime and the table name get explicit quotes.
			// UpdateTime fills both UpdateTime and InputTime, ItemId keeps the old ProductID,
			// Priority comes from OnTop, CommentAudited comes from CommentCount, and the day, week
			// and month hit counters and LinkType start at 0.
			cmdTarget.CommandText = "INSERT INTO [PE_CommonModel]([GeneralId],[NodeId],[ModelId],[ItemId],[TableName],[Title],[Inputer],[Hits],[DayHits],[WeekHits],[MonthHits],[LinkType] ,[UpdateTime],[InputTime],[CreateTime],[TemplateFile],[Status],[EliteLevel],[Priority],[CommentAudited],[CommentUnAudited]) VALUES ("
				+ m_MaxGeneralId + "," + classId + "," + m_ModelId + "," + productId + ",'" + m_TableName + "',"
				+ productName + " ," + inputer + "," + rdrSource.GetInt32("Hits")
				+ ",0,0,0,0," + rdrSource.GetInsertDateTime("UpdateTime") + "," + rdrSource.GetInsertDateTime("UpdateTime") + ",'" + createTime + "','',"
				+ ConvertStatus(rdrSource) + ",0," + rdrSource.GetInsertBoolean("OnTop") + "," + rdrSource.GetInt32("CommentCount") + ",0)";
			cmdTarget.ExecuteNonQuery();

			//增加信息到通用商品表中
			StringBuilder sb = new StringBuilder();
			// Values follow the column list in order: ProductPic takes the raw ProductThumb value,
			// while the ProductThumb column gets the rewritten path from ConvertProductThumb.
			// ServiceTermUnit, StocksProject, LimitNum and ProductKind are written as 0, and
			// IsBest comes from IsElite.
			sb.Append("INSERT INTO [PE_CommonProduct]");
			sb.Append("([ProductID],[TableName],[ProductName],[ProductType],[Unit],[ProductPic],[ServiceTermUnit],[ServiceTerm]");
			sb.Append(",[Price],[Price_Market],[Price_Member],[Price_Agent],[EnableWholesale],[Price_Wholesale1],[Price_Wholesale2]");
			sb.Append(",[Price_Wholesale3],[Number_Wholesale1],[Number_Wholesale2],[Number_Wholesale3],[PresentId],[PresentNumber],[PresentPoint],[PresentExp]");
            sb.Append(",[PresentMoney],[StocksProject],[SalePromotionType],[MinNumber],[Discount],[IncludeTax]");
			sb.Append(",[TaxRate],[Properties],[Weight],[LimitNum],[EnableSale],[EnableSingleSell],[ProductKind],[DependentProducts],[DownloadUrl],[Remark],");
			sb.Append("[ProductCharacter],[Stocks],[OrderNum],[AlarmNum],[BuyTimes],[ProductNum],[BarCode],[ProducerName],[TrademarkName],");
            sb.Append("[ProductIntro],[ProductExplain],[ProductThumb],[IsHot],[IsBest],[Stars],[Keyword]) VALUES (");
			sb.Append(m_MaxGeneralId + ",'" + m_TableName + "'," + rdrSource.GetInsertString("ProductName") + ",");
			sb.Append(ConvertProductType(rdrSource.GetInt32("ProductType")) + "," + rdrSource.GetInsertString("Unit") + ",");
			sb.Append(rdrSource.GetInsertString("ProductThumb") + ",0," + rdrSource.GetInt32("ServiceTerm") + "," + saltPrice + ",");
            sb.Append(rdrSource.GetDecimal("Price_Market") + "," + rdrSource.GetDecimal("Price_Member") + "," + rdrSource.GetDecimal("Price_Agent") + ",");
			sb.Append(rdrSource.GetInsertBoolean("EnableWholesale") + "," + rdrSource.GetDecimal("Price_Wholesale1") + ",");
			sb.Append(rdrSource.GetDecimal("Price_Wholesale2") + ",");
            sb.Append(rdrSource.GetDecimal("Price_Wholesale3") + "," + rdrSource.GetInt32("Number_Wholesale1") + "," + rdrSource.GetInt32("Number_Wholesale2") + ",");
            // PresentId is remapped through the present lookup table by the old PresentId code.
            sb.Append(rdrSource.GetInt32("Number_Wholesale3") + "," + this.GetNewPresentID(rdrSource.GetString("PresentId")) + "," + rdrSource.GetInt32("PresentNumber") + ",");
			sb.Append(rdrSource.GetInt32("PresentPoint") + "," + rdrSource.GetInt32("PresentExp") + "," + rdrSource.GetDecimal("PresentMoney") + ",0,");
			sb.Append(rdrSource.GetInt32("SalePromotionType") + "," + rdrSource.GetInt32("MinNumber") + "," + rdrSource.GetDouble("Discount") + ",");
			// IncludeTax is written as 0 when the old config includes tax and as 2 otherwise;
			// every product gets the config TaxRate.
			sb.Append((m_IncludeTax ? "0" : "2") + ",");
			sb.Append((m_TaxRate) + ",");
			sb.Append("'',");
			sb.Append(rdrSource.GetDouble("Weight") + "," + "0" + ",");
			sb.Append(rdrSource.GetInsertBoolean("EnableSale") + ",");
			// DependentProducts keeps the old product IDs, with quotes doubled;
			// UpdateDependentProducts later replaces them with new IDs.
			sb.Append(rdrSource.GetInsertBoolean("EnableSingleSell") + "," + "0" + ",'" + (rdrSource.GetString("DependentProducts") ?? string.Empty).Replace("'", "''") + "',");
			sb.Append(rdrSource.GetInsertString("DownloadUrl") + "," + rdrSource.GetUnHtmlDecodeInsertString("Remark") + ",");
			// The old ProductKind becomes ProductCharacter, while the new ProductKind column stays
			// 0.
			sb.Append(ProcessProductCharacter(rdrSource.GetInt32("ProductKind")) + ",");
			sb.Append(stock + "," + rdrSource.GetFloat("OrderNum") + ",");
			sb.Append(rdrSource.GetInt32("AlarmNum") + "," + rdrSource.GetInt32("BuyTimes") + ",");
			sb.Append(rdrSource.GetInsertString("ProductNum") + "," + rdrSource.GetInsertString("BarCode") + ",");
			sb.Append(rdrSource.GetInsertString("ProducerName") + ",");
			sb.Append(rdrSource.GetInsertString("TrademarkName") + "," + rdrSource.GetInsertString("ProductIntro") + ",");
			sb.Append(ConvertProductExplain(this.m_ChannelDir, this.m_UploadDir, rdrSource) + "," + ConvertProductThumb(this.m_ChannelDir, this.m_UploadDir, rdrSource) + ",");
            sb.Append(rdrSource.GetInsertBoolean("IsHot") + ",");
			sb.Append(rdrSource.GetInsertBoolean("IsElite") + ",");
            // Spaces are removed from the stored keyword string, the same way SetKeyword strips
            // them before splitting.
            sb.Append(rdrSource.GetInt32("Stars") + "," + rdrSource.GetInsertString("Keyword").Replace(" ",""));
			sb.Append(")");
			cmdTarget.CommandText = sb.ToString();
			cmdTarget.ExecuteNonQuery();
			//获取信息到所属频道的自定义模型
			if (m_FieldInfoList == null)
			{
				m_FieldInfoList = new List<FieldInfo>();
				cmdTemp = ConnSourceTemp.CreateCommand();
				cmdTemp.CommandText = "SELECT * FROM PE_Field WHERE ChannelID=" + channelId + " ORDER BY FieldID ASC";
				using (rdrTemp = new NullableDataReader(cmdTemp.ExecuteReader()))
				{
					while (rdrTemp.Read())
					{
						FieldInfo fieldInfo = new FieldInfo();
						fieldInfo.Id = rdrTemp.GetString("FieldName");
						fieldInfo.FieldName = rdrTemp.GetString("FieldName");
						fieldInfo.FieldAlias = rdrTemp.GetString("Title");
						fieldInfo.Tips = rdrTemp.GetString("Tips");
						fieldInfo.DefaultValue = rdrTemp.GetString("DefaultValue");
						fieldInfo.EnableNull = rdrTemp.GetBoolean("EnableNull");
						ConvertFieldType(fieldInfo, rdrTemp);
						fieldInfo.FieldLevel = 1;//ForeSite：自定义字段
						fieldInfo.OrderId = m_FieldInfoList.Count + 1;
						m_FieldInfoList.Add(fieldInfo);
					}
				}
			}
			//写入自定义模型表
			StringBuilder sbSql = new StringBuilder();
			if (string.IsNullOrEmpty(m_InsertFieldSql))
			{
				// Fixed columns come first, then one column per custom field; a single field named
				// Color gives "INSERT INTO PE_U_Product
				// (ID,ProductModel,ProductStandard,UploadFiles ,Color) VALUES (".
				sbSql.Append("INSERT INTO " + NewTableName + " (ID,ProductModel,ProductStandard,UploadFiles ");
				foreach (FieldInfo item in this.m_FieldInfoList)
				{
					sbSql.Append("," + item.Id);
				}
				sbSql.Append(") VALUES (");
				m_InsertFieldSql = sbSql.ToString();
			}
			else
			{
				sbSql.Append(m_InsertFieldSql);
			}
			sbSql.Append(m_MaxGeneralId + ",");
			sbSql.Append(rdrSource.GetInsertString("ProductModel") + ",");
			sbSql.Append(rdrSource.GetInsertString("ProductStandard") + ",");
			sbSql.Append(this.ConvertUploadFiles(this.m_ChannelDir, this.m_UploadDir, rdrSource));
			// Values follow the same field order as the cached column list. Each custom value is
			// read from the source column of the same name, as a date for DateTimeType fields and
			// as a string for all others.
			foreach (FieldInfo item in this.m_FieldInfoList)
			{
				if (item.FieldType == DradeZo.SiteFactory.Enumerations.FieldType.DateTimeType)
				{
					sbSql.Append("," + rdrSource.GetInsertDateTime(item.Id));
				}
				else
				{
					sbSql.Append("," + rdrSource.GetInsertString(item.Id));
				}
			}
			sbSql.Append(")");
			cmdTarget.CommandText = sbSql.ToString();
			cmdTarget.ExecuteNonQuery();
			m_StockMaxId++;
			m_StockItemMaxId++;
			// The stock number is RK followed by the creation time in yyyyMMddHHmmssff form, that
			// is, down to hundredths of a second.
			string sNum = "RK" + createTime.ToString("yyyyMMddHHmmssff");
			// One batch writes the stock header and a stock item that holds the product's initial
			// stock quantity and price for the new GeneralId. Quotes are stripped from the name
			// because it sits inside a quoted remark.
			cmdTarget.CommandText = "INSERT INTO PE_Stock(StockID, StockNum, InputTime, Inputer, StockType, Remark) VALUES ("
				+ m_StockMaxId + ", '" + sNum + "', '" + createTime + "', " + inputer + ", 1, '商品["
				+ productName.Replace("'", "") + "]库存初始')  "
				+ "; INSERT INTO PE_StockItem(ItemID, StockID, ProductID, [TableName], [Property], Amount, Price) VALUES ("
				+ m_StockItemMaxId + ", " + m_StockMaxId + ", " + m_MaxGeneralId + ", '" + NewTableName + "', '', " + stock + ", " + saltPrice + ")";
			cmdTarget.ExecuteNonQuery();
			// Keyword links are written last, using this row's GeneralId.
			this.SetKeyword(rdrSource.GetString("Keyword"), cmdTarget);
		}
        
        /// <summary>
        /// 转换关键字
        /// </summary>
        private void SetKeyword(string keywordArr, System.Data.Common.DbCommand cmdTarget)
        {
            if (!string.IsNullOrEmpty(keywordArr))
            {
				keywordArr = keywordArr.Replace(" ", "");
                // Spaces are removed first, then the string is split on '|' with empty parts
                // dropped; "red | shoes||" yields red and shoes.
                string[] arrKeyword = keywordArr.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string item in arrKeyword)
                {
                    // The keyword is bound as @KeywordText and removed after use, so the shared
                    // command carries no leftover parameter into the next keyword or row.
                    System.Data.Common.DbParameter keywordParameter = cmdTarget.CreateParameter();
                    keywordParameter.ParameterName = "@KeywordText";
                    keywordParameter.Value = item;
                    cmdTarget.Parameters.Add(keywordParameter);
                    cmdTarget.CommandText = "SELECT KeywordID FROM PE_Keywords WHERE KeywordText=@KeywordText";
                    int keywordId = CLng(cmdTarget.ExecuteScalar());
                    // An existing keyword has its QuoteTimes raised by one and is linked to the
                    // new GeneralId. A new keyword is inserted with QuoteTimes 1 and linked
                    // through @@IDENTITY.
                    if (keywordId > 0)
                    {
                        cmdTarget.CommandText = "UPDATE PE_Keywords SET QuoteTimes = QuoteTimes + 1 Where KeywordID="
                            + keywordId + " ; INSERT INTO [PE_KeywordRelationShip] ([KeywordID],[GeneralID]) VALUES("
                            + keywordId + "," + m_MaxGeneralId + ")";
                    }
                    else
                    {
                        cmdTarget.CommandText = "INSERT INTO PE_Keywords(KeywordText, KeywordType, Priority, Hits, LastUseTime, QuoteTimes)"
                            + "VALUES(@KeywordText,1,0,0,GETDATE(),1)"
                            + " ; INSERT INTO [PE_KeywordRelationShip] ([KeywordID],[GeneralID]) VALUES( @@IDENTITY,"
                            + m_MaxGeneralId + ")";
                    }
                    cmdTarget.ExecuteNonQuery();
                    cmdTarget.Parameters.Remove(keywordParameter);
                }
            }
        }
		/// <summary>
		/// 转产品类型
		/// </summary>
		/// <param name="oldType">老字段</param>
		/// <returns>新字段属性</returns>
		private int ConvertProductType(int oldType)
		{
			int result = 0;
			// Old types 1 and 2 become 0, and types 3 and 5 become 3; any other value falls
			// through to 0.
			switch (oldType)
			{
				case 1:
				case 2:
					result = 0;//实物商品
					break;
				case 3:
				case 5:
					result = 3;//套装商品
					break;
			}
			return result;
		}
		/// <summary>
		/// 解析商品说明
		/// </summary>
		protected string ConvertProductExplain(string channelDir, string uploadDir, NullableDataReader rdrSource)
		{
			StringBuilder htmlInfo = new StringBuilder(rdrSource.GetUnHtmlDecodeInsertString("ProductExplain"));
			if (htmlInfo.Length > 0)
			{
				// The placeholder [InstallDir_ChannelDir]{$UploadDir} is replaced by a site-config
				// path prefix followed by channelDir_uploadDir, and the text goes into the INSERT
				// in the form GetUnHtmlDecodeInsertString returned it.
				htmlInfo.Replace("[InstallDir_ChannelDir]{$UploadDir}", "{PE.SiteConfig.ApplicationPath/}{PE.SiteConfig.uploaddir/}/" + channelDir + "_" + uploadDir);
			}
			return htmlInfo.ToString();
		}
		/// <summary>
		/// 解析缩略图
		/// </summary>
		protected string ConvertProductThumb(string channelDir, string uploadDir, NullableDataReader rdrSource)
		{
			string ProductThumb = rdrSource.GetString("ProductThumb");
			if (!string.IsNullOrEmpty(ProductThumb))
			{
				// Quotes are doubled and the result is wrapped in quotes. With channelDir shop and
				// uploadDir UploadFiles, "/shop/UploadFiles/a.jpg" becomes
				// 'shop_UploadFiles/a.jpg', and a bare "a.jpg" becomes the same. http, https and
				// other paths starting with / are kept unchanged, and an empty value gives ''.
				ProductThumb = ProductThumb.Replace("'", "''");
				if (ProductThumb.StartsWith("/" + channelDir + "/" + uploadDir + "/", StringComparison.CurrentCultureIgnoreCase))
				{
					return "'" + ProductThumb.Replace("/" + channelDir + "/" + uploadDir + "/", channelDir + "_" + uploadDir + "/") + "'";
				}
				else if (ProductThumb.StartsWith("http://", StringComparison.CurrentCultureIgnoreCase)
					|| ProductThumb.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase)
					|| ProductThumb.StartsWith("/"))
				{
					return "'" + ProductThumb + "'";
				}
				else
				{
					return "'" + channelDir + "_" + uploadDir + "/" + ProductThumb + "'";
				}
			}
			else
				return "''";
		}
		/// <summary>
		/// 得商品状态对应的标示
		/// </summary>
		protected int ConvertStatus(NullableDataReader rdrSource)
		{
			// Status is 99 when EnableSale is true and 90 otherwise.
			int result = 90;
			if (rdrSource.GetBoolean("EnableSale"))
			{
				result = 99;
			}
			return result;
		}
		/// <summary>
		/// 上传文件
		/// </summary>
		/// <param name="channelDir">频道目录</param>
		/// <param name="uploadDir">上传目录</param>
		/// <param name="rdrSource">商品信息</param>
		/// <returns>格式化的文件路径</returns>
		protected string ConvertUploadFiles(string channelDir, string uploadDir, NullableDataReader rdrSource)
		{
			string uploadFiles = rdrSource.GetString("UploadFiles");
			// Builds a single quoted literal: files are split on '|', empty parts are dropped, and
			// the rest are joined again with '|', with relative names prefixed by
			// channelDir_uploadDir/ and http or https entries kept as they are. With shop and
			// UploadFiles, "a.jpg||b.png" gives 'shop_UploadFiles/a.jpg|shop_UploadFiles/b.png'.
			StringBuilder htmlInfo = new StringBuilder("'");
			if (!string.IsNullOrEmpty(uploadFiles))
			{
				uploadFiles = uploadFiles.Replace("'", "''");
				//格式化文件
				string[] arrFile = uploadFiles.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
				foreach (var item in arrFile)
				{
					// A length above 1 means an entry follows the opening quote, so a separator is
					// needed.
					if (htmlInfo.Length > 1)
					{
						htmlInfo.Append("|");
					}
					if (item.StartsWith("http://",StringComparison.CurrentCultureIgnoreCase)
						|| item.StartsWith("https://", StringComparison.CurrentCultureIgnoreCase))
					{
						htmlInfo.Append(item);
					}
					else
					{
						htmlInfo.Append(channelDir).Append("_").Append(uploadDir).Append("/").Append(item);
					}
				}
			}
			htmlInfo.Append("'");
			return htmlInfo.ToString();
		}
		/// <summary>
		/// 处理商品特性
		/// </summary>
		private static int ProcessProductCharacter(int productKind)
		{
			int productCharacter;
			// Kinds 1, 2 and 3 map to 1, 5 and 9; any other kind maps to 1.
			switch (productKind)
			{
				case 1:
					productCharacter = 1;
					break;
				case 2:
					productCharacter = 5;
					break;
				case 3:
					productCharacter = 9;
					break;
				default:
					productCharacter = 1;
					break;
			}
			return productCharacter;
		}
		/// <summary>
		/// 获取新的赠品ID
		/// </summary>
		/// <param name="presentNum">赠品编码</param>
		private int GetNewPresentID(string presentNum)
		{
            // An empty code gives 0. Otherwise the first row whose ProductNum equals the code
            // supplies PresentID, and no match gives 0; quotes are doubled for the Select filter.
            if (string.IsNullOrEmpty(presentNum))
            {
                return 0;
            }
			DataRow[] rows = this.m_ProductRelationPresent.Select("ProductNum ='" + presentNum.Replace("'", "''") + "'");
			if (rows.Length > 0)
			{
				return DataConverter.CLng(rows[0]["PresentID"].ToString());
			}
			else
			{
				return 0;
			}
		}
		/// <summary>
		/// 更新捆绑商品
		/// </summary>
		private void UpdateDependentProducts()
		{
			StringBuilder sb = new StringBuilder();
			this.ConnTarget.Open();
			System.Data.Common.DbCommand cmdTaget = this.ConnTarget.CreateCommand();
			// Only products with a non-empty DependentProducts value are rewritten; at this point
			// the lists still hold the old IDs written by InsertRecord.
			cmdTaget.CommandText = "select * from PE_CommonProduct where DataLength(DependentProducts)>0 order by ProductID ASC";
			using (NullableDataReader rdrSource = new NullableDataReader(cmdTaget.ExecuteReader()))
			{
				while (rdrSource.Read())
				{
					// All updates are gathered into one batch while reading, and the batch runs
					// after the reader has finished and the connection has been reopened.
					sb.Append("update PE_CommonProduct set DependentProducts = '"
						+ GetNewProductID(rdrSource.GetString("DependentProducts"))
						+ "' where ProductID = "
						+ rdrSource.GetInt32("ProductID"));
					sb.Append(";");
				}
			}
			this.ConnTarget.Close();
			// Nothing runs when no product had bundled items.
			if (!string.IsNullOrEmpty(sb.ToString()))
			{
				ConnTarget.Open();
				System.Data.Common.DbCommand cmdTemp = ConnTarget.CreateCommand();
				cmdTemp.CommandText = sb.ToString();
				cmdTemp.ExecuteNonQuery();
				ConnTarget.Close();
			}
		}
		/// <summary>
		/// 获取捆绑商品的新编号
		/// </summary>
		private string GetNewProductID(string dependentProducts)
		{
			StringBuilder sb = new StringBuilder();
			string[] arr = dependentProducts.Split(',');
			foreach (var item in arr)
			{
				// Each comma-separated old ID is looked up in m_ProductIdTable, and IDs with no
				// match are dropped; with 15→121 and 16→122, "15,16,99" gives "121,122".
				DataRow[] rows = m_ProductIdTable.Select("ProductID =" + DataConverter.CLng(item));
				if (rows.Length > 0)
				{
					sb.Append(rows[0]["NewProductID"].ToString().Trim());
					sb.Append(",");
				}
			}
			return sb.ToString().TrimEnd(',');
		}

		protected void ConvertFieldType(FieldInfo fieldInfo, NullableDataReader dr)
		{
            DradeZo.SiteFactory.Enumerations.FieldType type;
			//设置字段类型
			switch (dr.GetInt32("FieldType"))
			{
				case 1:
                    type = DradeZo.SiteFactory.Enumerations.FieldType.TextType;
					break;
				case 2:
                    type = DradeZo.SiteFactory.Enumerations.FieldType.MultipleTextType;
					break;
				case 3:
                    type = DradeZo.SiteFactory.Enumerations.FieldType.ListBoxType;
					break;
				case 4:
                    type = DradeZo.SiteFactory.Enumerations.FieldType.PictureType;
					break;
				case 5:
                    type = DradeZo.SiteFactory.Enumerations.FieldType.FileType;
					break;
				case 6:
                    type = DradeZo.SiteFactory.Enumerations.FieldType.TextType;
					break;
				default:
                   type = DradeZo.SiteFactory.Enumerations.FieldType.TextType;
					break;
			}
            fieldInfo.FieldType = type;
		}
    }
}
