using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.CommonModel;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.SqlServerDal.Contents;

namespace DradeZo.SiteFactory.SqlServerDal.CommonModel
{
    /// <summary>
    /// 数据访问类:内容模型（PE_Model，模型与栏目的绑定 PE_Nodes_Model_Template）
    /// </summary>
    public class ModelDal : IModel
    {
        #region IModel 成员

        public ModelInfo GetModelInfoById(int modelId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Model WHERE ModelID = @ModelID",
                new Parameters("@ModelID", DbType.Int32, modelId)))
            {
                return rdr.Read() ? GetInfoFromRdr(rdr) : new ModelInfo(true);
            }
        }

        /// <summary>
        /// 某类型的第一个模型；没有时 IsNull 为 true
        /// </summary>
        public ModelInfo GetModelInfoByModeType(ModelType modelType)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP 1 * FROM PE_Model WHERE ModelType = @ModelType ORDER BY ModelID",
                new Parameters("@ModelType", DbType.Int32, (int)modelType)))
            {
                return rdr.Read() ? GetInfoFromRdr(rdr) : new ModelInfo(true);
            }
        }

        public IList<ModelInfo> GetModelList()
        {
            IList<ModelInfo> list = new List<ModelInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Model ORDER BY ModelID"))
            {
                while (rdr.Read())
                {
                    list.Add(GetInfoFromRdr(rdr));
                }
            }
            return list;
        }

        public bool Add(ModelInfo modelInfo)
        {
            const string strSql = @"INSERT INTO PE_Model (ModelID, ModelName, ModelType, Description, TableName, ItemName, ItemUnit, ItemIcon,
                IsCountHits, Disabled, Field, DefaultTemplateFile, EnableCharge, EnableSignin, EnableVerificationCode, AddInfoFilePath,
                ManageInfoFilePath, PreviewInfoFilePath, BatchInfoFilePath, Character, MaxPerUser, PrintTemplate, CommentManageTemplate,
                SearchTemplate, AdvanceSearchFormTemplate, AdvanceSearchTemplate, UserAddContentTemplate)
                VALUES (@ModelID, @ModelName, @ModelType, @Description, @TableName, @ItemName, @ItemUnit, @ItemIcon,
                @IsCountHits, @Disabled, @Field, @DefaultTemplateFile, @EnableCharge, @EnableSignin, @EnableVerificationCode, @AddInfoFilePath,
                @ManageInfoFilePath, @PreviewInfoFilePath, @BatchInfoFilePath, @Character, @MaxPerUser, @PrintTemplate, @CommentManageTemplate,
                @SearchTemplate, @AdvanceSearchFormTemplate, @AdvanceSearchTemplate, @UserAddContentTemplate)";
            // CREATE TABLE affects no rows, so its count says nothing; a failure throws.
            DBHelper.ExecuteNonQuerySql("CREATE TABLE [" + modelInfo.TableName + "] ([ID] int NOT NULL PRIMARY KEY)");
            AddColumns(modelInfo.TableName, modelInfo.Field);
            return DBHelper.ExecuteSql(strSql, GetParameters(modelInfo));
        }

        public bool Update(ModelInfo modelInfo)
        {
            const string strSql = @"UPDATE PE_Model SET ModelName = @ModelName, ModelType = @ModelType, Description = @Description,
                TableName = @TableName, ItemName = @ItemName, ItemUnit = @ItemUnit, ItemIcon = @ItemIcon, IsCountHits = @IsCountHits,
                Disabled = @Disabled, Field = @Field, DefaultTemplateFile = @DefaultTemplateFile, EnableCharge = @EnableCharge,
                EnableSignin = @EnableSignin, EnableVerificationCode = @EnableVerificationCode, AddInfoFilePath = @AddInfoFilePath,
                ManageInfoFilePath = @ManageInfoFilePath, PreviewInfoFilePath = @PreviewInfoFilePath, BatchInfoFilePath = @BatchInfoFilePath,
                Character = @Character, MaxPerUser = @MaxPerUser, PrintTemplate = @PrintTemplate, CommentManageTemplate = @CommentManageTemplate,
                SearchTemplate = @SearchTemplate, AdvanceSearchFormTemplate = @AdvanceSearchFormTemplate,
                AdvanceSearchTemplate = @AdvanceSearchTemplate, UserAddContentTemplate = @UserAddContentTemplate
                WHERE ModelID = @ModelID";
            AddColumns(modelInfo.TableName, modelInfo.Field);
            return DBHelper.ExecuteSql(strSql, GetParameters(modelInfo));
        }

        public bool Delete(int modelId)
        {
            ModelInfo modelInfo = GetModelInfoById(modelId);
            if (modelInfo.IsNull)
            {
                return false;
            }
            var parameters = new Parameters("@ModelID", DbType.Int32, modelId);
            DBHelper.ExecuteSql("DELETE FROM PE_Nodes_Model_Template WHERE ModelID = @ModelID", parameters);
            if (TableNameExists(modelInfo.TableName))
            {
                DBHelper.ExecuteSql("DROP TABLE [" + modelInfo.TableName + "]");
            }
            return DBHelper.ExecuteSql("DELETE FROM PE_Model WHERE ModelID = @ModelID", parameters);
        }

        public bool ExistsContent(int modelId)
        {
            // A custom form's works are in PE_Work (FormID) and the form's own table.
            return DBHelper.ExistsSql("SELECT (SELECT COUNT(*) FROM PE_CommonModel WHERE ModelID = @ModelID) + (SELECT COUNT(*) FROM PE_Work WHERE FormID = @ModelID)",
                new Parameters("@ModelID", DbType.Int32, modelId));
        }

        public bool SetSwitch(int modelId, string switchName, bool value)
        {
            var parameters = new Parameters("@ModelID", DbType.Int32, modelId);
            parameters.AddInParameter("@Value", DbType.Boolean, value);
            return DBHelper.ExecuteSql("UPDATE PE_Model SET [" + switchName + "] = @Value WHERE ModelID = @ModelID", parameters);
        }

        public bool UpdateField(int modelId, string fieldXml)
        {
            var parameters = new Parameters("@ModelID", DbType.Int32, modelId);
            parameters.AddInParameter("@Field", DbType.String, fieldXml);
            return DBHelper.ExecuteSql("UPDATE PE_Model SET Field = @Field WHERE ModelID = @ModelID", parameters);
        }

        public bool ModelNameExists(string modelName)
        {
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_Model WHERE ModelName = @ModelName",
                new Parameters("@ModelName", DbType.String, modelName));
        }

        public bool TableNameExists(string tableName)
        {
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM sysobjects WHERE name = @TableName AND xtype = 'U'",
                new Parameters("@TableName", DbType.String, tableName));
        }

        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_Model", "ModelID");
        }

        public IList<int> GetModelIdListByNodeId(int nodeId)
        {
            return GetIdList("SELECT ModelID FROM PE_Nodes_Model_Template WHERE NodeID = @Id ORDER BY ModelID", nodeId);
        }

        public IList<int> GetNodeIdListByModelId(int modelId)
        {
            return GetIdList("SELECT NodeID FROM PE_Nodes_Model_Template WHERE ModelID = @Id ORDER BY NodeID", modelId);
        }

        #endregion

        #region 私有方法

        private static IList<int> GetIdList(string strSql, int id)
        {
            IList<int> list = new List<int>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, new Parameters("@Id", DbType.Int32, id)))
            {
                while (rdr.Read())
                {
                    list.Add(rdr.GetInt32(0));
                }
            }
            return list;
        }

        /// <summary>
        /// 把字段列表中表里还没有的自定义字段（FieldLevel 1）加为表的列；地区字段为国家、省、市、区四列
        /// </summary>
        private static void AddColumns(string tableName, string fieldXml)
        {
            List<FieldInfo> fields = new Serialize<FieldInfo>().DeserializeFieldList(fieldXml);
            if (fields == null)
            {
                return;
            }
            DataTable columns = DBHelper.ExecuteDataSetSql("SELECT * FROM [" + tableName + "] WHERE 1 = 0").Tables[0];
            foreach (FieldInfo field in fields)
            {
                if (field.FieldLevel != 1)
                {
                    continue;
                }
                var names = new List<string>();
                if (field.FieldType == FieldType.RegionType)
                {
                    names.AddRange(new[] { field.FieldName + "_Country", field.FieldName + "_Province", field.FieldName + "_City", field.FieldName + "_Area" });
                }
                else
                {
                    names.Add(field.FieldName);
                }
                foreach (string name in names)
                {
                    if (!columns.Columns.Contains(name))
                    {
                        DBHelper.ExecuteSql("ALTER TABLE [" + tableName + "] ADD [" + name + "] " + GetColumnType(field.FieldType) + " NULL");
                    }
                }
            }
        }

        private static string GetColumnType(FieldType fieldType)
        {
            switch (Query.GetDbType(fieldType))
            {
                case DbType.Int32:
                    return "int";
                case DbType.Decimal:
                    return "money";
                case DbType.DateTime:
                    return "datetime";
                case DbType.Boolean:
                    return "bit";
                default:
                    return "ntext";
            }
        }

        private static Parameters GetParameters(ModelInfo modelInfo)
        {
            var parameters = new Parameters();
            parameters.AddInParameter("@ModelID", DbType.Int32, modelInfo.ModelId);
            parameters.AddInParameter("@ModelName", DbType.String, modelInfo.ModelName);
            parameters.AddInParameter("@ModelType", DbType.Int32, (int)modelInfo.ModelType);
            parameters.AddInParameter("@Description", DbType.String, modelInfo.Description);
            parameters.AddInParameter("@TableName", DbType.String, modelInfo.TableName);
            parameters.AddInParameter("@ItemName", DbType.String, modelInfo.ItemName);
            parameters.AddInParameter("@ItemUnit", DbType.String, modelInfo.ItemUnit);
            parameters.AddInParameter("@ItemIcon", DbType.String, modelInfo.ItemIcon);
            parameters.AddInParameter("@IsCountHits", DbType.Boolean, modelInfo.IsCountHits);
            parameters.AddInParameter("@Disabled", DbType.Boolean, modelInfo.Disabled);
            parameters.AddInParameter("@Field", DbType.String, modelInfo.Field);
            parameters.AddInParameter("@DefaultTemplateFile", DbType.String, modelInfo.DefaultTemplateFile);
            parameters.AddInParameter("@EnableCharge", DbType.Boolean, modelInfo.EnableCharge);
            parameters.AddInParameter("@EnableSignin", DbType.Boolean, modelInfo.EnableSignIn);
            parameters.AddInParameter("@EnableVerificationCode", DbType.Boolean, modelInfo.EnableVerificationCode);
            parameters.AddInParameter("@AddInfoFilePath", DbType.String, modelInfo.AddInfoFilePath);
            parameters.AddInParameter("@ManageInfoFilePath", DbType.String, modelInfo.ManageInfoFilePath);
            parameters.AddInParameter("@PreviewInfoFilePath", DbType.String, modelInfo.PreviewInfoFilePath);
            parameters.AddInParameter("@BatchInfoFilePath", DbType.String, modelInfo.BatchInfoFilePath);
            parameters.AddInParameter("@Character", DbType.Int32, (int)modelInfo.Character);
            parameters.AddInParameter("@MaxPerUser", DbType.Int32, modelInfo.MaxPerUser);
            parameters.AddInParameter("@PrintTemplate", DbType.String, modelInfo.PrintTemplate);
            parameters.AddInParameter("@CommentManageTemplate", DbType.String, modelInfo.CommentManageTemplate);
            parameters.AddInParameter("@SearchTemplate", DbType.String, modelInfo.SearchTemplate);
            parameters.AddInParameter("@AdvanceSearchFormTemplate", DbType.String, modelInfo.AdvanceSearchFormTemplate);
            parameters.AddInParameter("@AdvanceSearchTemplate", DbType.String, modelInfo.AdvanceSearchTemplate);
            parameters.AddInParameter("@UserAddContentTemplate", DbType.String, modelInfo.UserAddContentTemplate);
            return parameters;
        }

        private static ModelInfo GetInfoFromRdr(NullableDataReader rdr)
        {
            var modelInfo = new ModelInfo();
            modelInfo.ModelId = rdr.GetInt32("ModelID");
            modelInfo.ModelName = rdr.GetString("ModelName");
            modelInfo.ModelType = (ModelType)rdr.GetInt32("ModelType");
            modelInfo.Description = rdr.GetString("Description");
            modelInfo.TableName = rdr.GetString("TableName");
            modelInfo.ItemName = rdr.GetString("ItemName");
            modelInfo.ItemUnit = rdr.GetString("ItemUnit");
            modelInfo.ItemIcon = rdr.GetString("ItemIcon");
            modelInfo.IsCountHits = rdr.GetBoolean("IsCountHits");
            modelInfo.Disabled = rdr.GetBoolean("Disabled");
            modelInfo.Field = rdr.GetString("Field");
            modelInfo.DefaultTemplateFile = rdr.GetString("DefaultTemplateFile");
            modelInfo.EnableCharge = rdr.GetBoolean("EnableCharge");
            modelInfo.EnableSignIn = rdr.GetBoolean("EnableSignin");
            modelInfo.EnableVerificationCode = rdr.GetBoolean("EnableVerificationCode");
            modelInfo.AddInfoFilePath = rdr.GetString("AddInfoFilePath");
            modelInfo.ManageInfoFilePath = rdr.GetString("ManageInfoFilePath");
            modelInfo.PreviewInfoFilePath = rdr.GetString("PreviewInfoFilePath");
            modelInfo.BatchInfoFilePath = rdr.GetString("BatchInfoFilePath");
            modelInfo.Character = (ProductCharacter)rdr.GetInt32("Character");
            modelInfo.MaxPerUser = rdr.GetInt32("MaxPerUser");
            modelInfo.PrintTemplate = rdr.GetString("PrintTemplate");
            modelInfo.CommentManageTemplate = rdr.GetString("CommentManageTemplate");
            modelInfo.SearchTemplate = rdr.GetString("SearchTemplate");
            modelInfo.AdvanceSearchFormTemplate = rdr.GetString("AdvanceSearchFormTemplate");
            modelInfo.AdvanceSearchTemplate = rdr.GetString("AdvanceSearchTemplate");
            modelInfo.UserAddContentTemplate = rdr.GetString("UserAddContentTemplate");
            return modelInfo;
        }

        #endregion
    }
}
