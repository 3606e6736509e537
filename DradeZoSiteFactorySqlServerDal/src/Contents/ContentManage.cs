using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.SqlServerDal.Contents
{
    /// <summary>
    /// 数据访问类:内容（PE_CommonModel 与各模型的表，以模型表的 ID = PE_CommonModel.ItemID 关联）
    /// </summary>
    public class ContentManage : IContentManage
    {
        #region Init

        /// <summary>
        /// PE_CommonModel 中可由内容数据写入的列；GeneralID、ModelID、ItemID 与 TableName 由本类写入
        /// </summary>
        private static readonly string[] s_CommonColumns =
        {
            "NodeID", "Title", "PinyinTitle", "TitleHashKey", "Inputer", "Editor", "Hits", "DayHits", "WeekHits", "MonthHits",
            "LastHitTime", "LinkType", "InputTime", "UpdateTime", "CreateTime", "PassedTime", "TemplateFile", "Status", "EliteLevel",
            "Priority", "SigninType", "DefaultPicUrl", "UploadFiles", "InfoID"
        };

        private int m_Total;

        #endregion

        #region IContentManage 成员

        public bool Add(int modelId, string tableName, DataTable contentData)
        {
            int generalId = DBHelper.GetMaxId("PE_CommonModel", "GeneralID") + 1;
            SetField(contentData, "GeneralId", generalId.ToString(), FieldType.Int);

            DataTable common = Pick(contentData, true);
            foreach (string timeField in new[] { "InputTime", "UpdateTime" })
            {
                if (common.Select("FieldName = '" + timeField + "'").Length == 0)
                {
                    SetField(common, timeField, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), FieldType.DateTime);
                }
            }
            SetField(common, "GeneralID", generalId.ToString(), FieldType.Int);
            SetField(common, "ModelID", modelId.ToString(), FieldType.Int);
            SetField(common, "ItemID", generalId.ToString(), FieldType.Int);
            SetField(common, "TableName", tableName, FieldType.Text);

            DataTable item = Pick(contentData, false);
            SetField(item, "ID", generalId.ToString(), FieldType.Int);

            return DBHelper.ExecuteSql(Query.GetInsertTableSql(tableName, item, ""), Query.GetParameters(item, ""))
                && DBHelper.ExecuteSql(Query.GetInsertTableSql("PE_CommonModel", common, ""), Query.GetParameters(common, ""));
        }

        public bool Update(int generalId, DataTable contentData, string inputer)
        {
            CommonModelInfo info = GetCommonModelInfoById(generalId);
            if (info.IsNull || (!string.IsNullOrEmpty(inputer) && string.Compare(info.Inputer, inputer, StringComparison.OrdinalIgnoreCase) != 0))
            {
                return false;
            }
            DataTable common = Pick(contentData, true);
            if (common.Rows.Count > 0)
            {
                Parameters parameters = Query.GetParameters(common, "");
                parameters.AddInParameter("@Key_GeneralID", DbType.Int32, generalId);
                if (!DBHelper.ExecuteSql(Query.GetUpdataSql("PE_CommonModel", common, "", "GeneralID = @Key_GeneralID"), parameters))
                {
                    return false;
                }
            }
            DataTable item = Pick(contentData, false);
            if (item.Rows.Count > 0)
            {
                Parameters parameters = Query.GetParameters(item, "");
                parameters.AddInParameter("@Key_ID", DbType.Int32, info.ItemId);
                return DBHelper.ExecuteSql(Query.GetUpdataSql(info.TableName, item, "", "ID = @Key_ID"), parameters);
            }
            return true;
        }

        public bool Delete(string generalIds)
        {
            bool result = true;
            foreach (string id in DBHelper.ToValidId(generalIds).Split(','))
            {
                CommonModelInfo info = GetCommonModelInfoById(Convert.ToInt32(id));
                if (info.IsNull)
                {
                    continue;
                }
                var parameters = new Parameters("@GeneralID", DbType.Int32, info.GeneralId);
                parameters.AddInParameter("@ItemID", DbType.Int32, info.ItemId);
                parameters.AddInParameter("@TableName", DbType.String, info.TableName);
                // 模型表的记录（商品模型的还有商品、子商品与会员组价格的记录）只在没有别的内容（链接内容）共用时删除
                if (!DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_CommonModel WHERE ItemID = @ItemID AND TableName = @TableName AND GeneralID <> @GeneralID", parameters))
                {
                    DBHelper.ExecuteSql("DELETE FROM [" + info.TableName + "] WHERE ID = @ItemID", parameters);
                    foreach (string table in new[] { "PE_CommonProduct", "PE_ProductData", "PE_ProductPrice" })
                    {
                        DBHelper.ExecuteSql("DELETE FROM " + table + " WHERE ProductID = @ItemID AND TableName = @TableName", parameters);
                    }
                }
                DBHelper.ExecuteSql("DELETE FROM PE_Comment WHERE GeneralID = @GeneralID", parameters);
                DBHelper.ExecuteSql("DELETE FROM PE_SpecialInfos WHERE GeneralID = @GeneralID", parameters);
                DBHelper.ExecuteSql("DELETE FROM PE_ContentPermission WHERE GeneralID = @GeneralID", parameters);
                DBHelper.ExecuteSql("DELETE FROM PE_Mood WHERE GeneralID = @GeneralID", parameters);
                result = DBHelper.ExecuteSql("DELETE FROM PE_CommonModel WHERE GeneralID = @GeneralID", parameters) && result;
            }
            return result;
        }

        public CommonModelInfo GetCommonModelInfoById(int generalId)
        {
            IList<CommonModelInfo> list = GetInfoList("SELECT * FROM PE_CommonModel WHERE GeneralID = @GeneralID",
                new Parameters("@GeneralID", DbType.Int32, generalId));
            return list.Count > 0 ? list[0] : new CommonModelInfo(true);
        }

        public DataTable GetContentDataById(int generalId, string inputer)
        {
            var parameters = new Parameters("@GeneralID", DbType.Int32, generalId);
            string strSql = "SELECT * FROM PE_CommonModel WHERE GeneralID = @GeneralID";
            if (!string.IsNullOrEmpty(inputer))
            {
                strSql += " AND Inputer = @Inputer";
                parameters.AddInParameter("@Inputer", DbType.String, inputer);
            }
            DataTable contentData = DBHelper.ExecuteDataSetSql(strSql, parameters).Tables[0];
            if (contentData.Rows.Count > 0)
            {
                DataTable item = GetModelTableDataById(contentData.Rows[0]["TableName"].ToString(), Convert.ToInt32(contentData.Rows[0]["ItemID"]));
                foreach (DataColumn column in item.Columns)
                {
                    if (!contentData.Columns.Contains(column.ColumnName))
                    {
                        contentData.Columns.Add(column.ColumnName, column.DataType);
                        if (item.Rows.Count > 0)
                        {
                            contentData.Rows[0][column.ColumnName] = item.Rows[0][column];
                        }
                    }
                }
            }
            return contentData;
        }

        public DataTable GetModelTableDataById(string tableName, int id)
        {
            return DBHelper.ExecuteDataSetSql("SELECT * FROM [" + tableName + "] WHERE ID = @ID", new Parameters("@ID", DbType.Int32, id)).Tables[0];
        }

        public CommonModelInfo GetNeighbourInfo(int nodeId, int generalId, bool prev)
        {
            string strSql = prev
                ? "SELECT TOP 1 * FROM PE_CommonModel WHERE NodeID = @NodeID AND GeneralID < @GeneralID AND Status > -3 ORDER BY GeneralID DESC"
                : "SELECT TOP 1 * FROM PE_CommonModel WHERE NodeID = @NodeID AND GeneralID > @GeneralID AND Status > -3 ORDER BY GeneralID ASC";
            var parameters = new Parameters("@NodeID", DbType.Int32, nodeId);
            parameters.AddInParameter("@GeneralID", DbType.Int32, generalId);
            IList<CommonModelInfo> list = GetInfoList(strSql, parameters);
            return list.Count > 0 ? list[0] : new CommonModelInfo(true);
        }

        public IList<CommonModelInfo> GetInfoList(int generalId)
        {
            return GetInfoList("SELECT C.* FROM PE_CommonModel C INNER JOIN PE_CommonModel S ON C.ItemID = S.ItemID AND C.TableName = S.TableName "
                + "WHERE S.GeneralID = @GeneralID AND C.GeneralID <> @GeneralID ORDER BY C.GeneralID",
                new Parameters("@GeneralID", DbType.Int32, generalId));
        }

        public IList<CommonModelInfo> GetCommonModelInfoList(string nodeIds, string generalIds)
        {
            string strSql = "SELECT * FROM PE_CommonModel WHERE GeneralID IN (" + DBHelper.ToValidId(generalIds) + ")";
            if (!string.IsNullOrEmpty(nodeIds))
            {
                strSql += " AND NodeID IN (" + DBHelper.ToValidId(nodeIds) + ")";
            }
            return GetInfoList(strSql + " ORDER BY GeneralID", new Parameters());
        }

        public IList<CommonModelInfo> GetList(int startRowIndexId, int maxNumberRows, string filter, Parameters parameters, string sortColumn)
        {
            string where = string.IsNullOrEmpty(filter) ? "1 = 1" : filter;
            m_Total = GetCount(filter, parameters);
            string strSql = "SELECT TOP " + maxNumberRows + " * FROM PE_CommonModel WHERE " + where
                + " AND GeneralID NOT IN (SELECT TOP " + startRowIndexId + " GeneralID FROM PE_CommonModel WHERE " + where
                + " ORDER BY " + sortColumn + " DESC, GeneralID DESC) ORDER BY " + sortColumn + " DESC, GeneralID DESC";
            return GetInfoList(strSql, parameters);
        }

        public int GetTotal()
        {
            return m_Total;
        }

        public int GetCount(string filter, Parameters parameters)
        {
            string strSql = "SELECT COUNT(*) FROM PE_CommonModel";
            if (!string.IsNullOrEmpty(filter))
            {
                strSql += " WHERE " + filter;
            }
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql(strSql, parameters));
        }

        public bool UpdateStatus(string generalIds, int status)
        {
            var parameters = new Parameters("@Status", DbType.Int32, status);
            string strSql = "UPDATE PE_CommonModel SET Status = @Status";
            if (status == 99)
            {
                strSql += ", PassedTime = @PassedTime";
                parameters.AddInParameter("@PassedTime", DbType.DateTime, DateTime.Now);
            }
            return DBHelper.ExecuteSql(strSql + " WHERE GeneralID IN (" + DBHelper.ToValidId(generalIds) + ")", parameters);
        }

        public int UpdateBrowseTimes(int generalId)
        {
            var parameters = new Parameters("@GeneralID", DbType.Int32, generalId);
            DBHelper.ExecuteSql("UPDATE PE_CommonModel SET BrowseTimes = BrowseTimes + 1 WHERE GeneralID = @GeneralID", parameters);
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT BrowseTimes FROM PE_CommonModel WHERE GeneralID = @GeneralID", parameters));
        }

        public bool UpdateHits(int generalId, int hits, int dayHits, int weekHits, int monthHits, DateTime hitTime)
        {
            var parameters = new Parameters("@GeneralID", DbType.Int32, generalId);
            parameters.AddInParameter("@Hits", DbType.Int32, hits);
            parameters.AddInParameter("@DayHits", DbType.Int32, dayHits);
            parameters.AddInParameter("@WeekHits", DbType.Int32, weekHits);
            parameters.AddInParameter("@MonthHits", DbType.Int32, monthHits);
            parameters.AddInParameter("@LastHitTime", DbType.DateTime, hitTime);
            return DBHelper.ExecuteSql("UPDATE PE_CommonModel SET Hits = @Hits, DayHits = @DayHits, WeekHits = @WeekHits, "
                + "MonthHits = @MonthHits, LastHitTime = @LastHitTime WHERE GeneralID = @GeneralID", parameters);
        }

        public bool UpdateTitleHashKey(string hashKey, int generalId)
        {
            var parameters = new Parameters("@GeneralID", DbType.Int32, generalId);
            parameters.AddInParameter("@TitleHashKey", DbType.String, hashKey);
            return DBHelper.ExecuteSql("UPDATE PE_CommonModel SET TitleHashKey = @TitleHashKey WHERE GeneralID = @GeneralID", parameters);
        }

        public bool UpdateCreateTime(int generalId, DateTime? createTime)
        {
            var parameters = new Parameters("@GeneralID", DbType.Int32, generalId);
            parameters.AddInParameter("@CreateTime", DbType.DateTime, createTime.HasValue ? (object)createTime.Value : DBNull.Value);
            return DBHelper.ExecuteSql("UPDATE PE_CommonModel SET CreateTime = @CreateTime WHERE GeneralID = @GeneralID", parameters);
        }

        public bool BatchMove(string generalIds, int nodeId)
        {
            return DBHelper.ExecuteSql("UPDATE PE_CommonModel SET NodeID = @NodeID WHERE GeneralID IN (" + DBHelper.ToValidId(generalIds) + ")",
                new Parameters("@NodeID", DbType.Int32, nodeId));
        }

        public bool AddVirtualContent(int generalId, int nodeId)
        {
            var parameters = new Parameters("@GeneralID", DbType.Int32, generalId);
            parameters.AddInParameter("@NewGeneralID", DbType.Int32, DBHelper.GetMaxId("PE_CommonModel", "GeneralID") + 1);
            parameters.AddInParameter("@NodeID", DbType.Int32, nodeId);
            return DBHelper.ExecuteSql("INSERT INTO PE_CommonModel (GeneralID, NodeID, ModelID, ItemID, TableName, Title, PinyinTitle, TitleHashKey, "
                + "Inputer, Editor, LinkType, InputTime, UpdateTime, TemplateFile, Status, EliteLevel, Priority, DefaultPicUrl, UploadFiles) "
                + "SELECT @NewGeneralID, @NodeID, ModelID, ItemID, TableName, Title, PinyinTitle, TitleHashKey, Inputer, Editor, 1, InputTime, "
                + "UpdateTime, TemplateFile, Status, EliteLevel, Priority, DefaultPicUrl, UploadFiles FROM PE_CommonModel WHERE GeneralID = @GeneralID", parameters);
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 把字段 fieldName 的值设为 value（没有时加入），字段级别为 0
        /// </summary>
        private static void SetField(DataTable contentData, string fieldName, string value, FieldType fieldType)
        {
            DataRow[] rows = contentData.Select("FieldName = '" + fieldName + "'");
            DataRow row = rows.Length > 0 ? rows[0] : contentData.NewRow();
            row["FieldName"] = fieldName;
            row["FieldValue"] = value;
            row["FieldType"] = fieldType;
            row["FieldLevel"] = 0;
            if (rows.Length == 0)
            {
                contentData.Rows.Add(row);
            }
        }

        /// <summary>
        /// 内容数据中写入 PE_CommonModel（common 为 true，FieldLevel 0 中是它的列的字段）或模型表（FieldLevel 1）的字段；
        /// 同名的字段取最后一个
        /// </summary>
        private static DataTable Pick(DataTable contentData, bool common)
        {
            DataTable picked = contentData.Clone();
            var names = new Dictionary<string, DataRow>(StringComparer.OrdinalIgnoreCase);
            foreach (DataRow row in contentData.Rows)
            {
                string name = row["FieldName"].ToString();
                bool isCommon = Convert.ToInt32(row["FieldLevel"]) == 0;
                if (isCommon != common || (common && Array.FindIndex(s_CommonColumns, c => string.Compare(c, name, StringComparison.OrdinalIgnoreCase) == 0) < 0))
                {
                    continue;
                }
                DataRow existing;
                if (names.TryGetValue(name, out existing))
                {
                    picked.Rows.Remove(existing);
                }
                names[name] = picked.Rows.Add(row.ItemArray);
            }
            return picked;
        }

        private static IList<CommonModelInfo> GetInfoList(string strSql, Parameters parameters)
        {
            IList<CommonModelInfo> list = new List<CommonModelInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parameters))
            {
                while (rdr.Read())
                {
                    list.Add(GetInfoFromRdr(rdr));
                }
            }
            return list;
        }

        internal static CommonModelInfo GetInfoFromRdr(NullableDataReader rdr)
        {
            var info = new CommonModelInfo();
            info.GeneralId = rdr.GetInt32("GeneralID");
            info.NodeId = rdr.GetInt32("NodeID");
            info.ModelId = rdr.GetInt32("ModelID");
            info.ItemId = rdr.GetInt32("ItemID");
            info.TableName = rdr.GetString("TableName");
            info.Title = rdr.GetString("Title");
            info.PinyinTitle = rdr.GetString("PinyinTitle");
            info.TitleHashKey = rdr.GetString("TitleHashKey");
            info.Inputer = rdr.GetString("Inputer");
            info.Editor = rdr.GetString("Editor");
            info.Hits = rdr.GetInt32("Hits");
            info.DayHits = rdr.GetInt32("DayHits");
            info.WeekHits = rdr.GetInt32("WeekHits");
            info.MonthHits = rdr.GetInt32("MonthHits");
            info.LastHitTime = rdr.GetNullableDateTime("LastHitTime");
            info.BrowseTimes = rdr.GetInt32("BrowseTimes");
            info.LinkType = rdr.GetInt32("LinkType");
            info.InputTime = rdr.GetNullableDateTime("InputTime").GetValueOrDefault();
            info.UpdateTime = rdr.GetNullableDateTime("UpdateTime").GetValueOrDefault();
            info.CreateTime = rdr.GetNullableDateTime("CreateTime");
            info.PassedTime = rdr.GetNullableDateTime("PassedTime");
            info.TemplateFile = rdr.GetString("TemplateFile");
            info.Status = rdr.GetInt32("Status");
            info.EliteLevel = rdr.GetInt32("EliteLevel");
            info.Priority = rdr.GetInt32("Priority");
            info.CommentAudited = rdr.GetInt32("CommentAudited");
            info.CommentUnAudited = rdr.GetInt32("CommentUnAudited");
            info.SigninType = rdr.GetInt32("SigninType");
            info.DefaultPicUrl = rdr.GetString("DefaultPicUrl");
            info.UploadFiles = rdr.GetString("UploadFiles");
            return info;
        }

        #endregion
    }
}
