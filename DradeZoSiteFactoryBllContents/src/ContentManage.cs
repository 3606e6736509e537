using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.SiteGroup;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Contents;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.Bll.Contents
{
    /// <summary>
    /// 内容管理：内容的增删改、状态、点击与查询。内容数据是字段的表（FieldName、FieldValue、FieldType、FieldLevel 列），
    /// 系统字段（FieldLevel 0）存入 PE_CommonModel，自定义字段（FieldLevel 1）存入模型的表。
    /// </summary>
    public sealed class ContentManage
    {
        private ContentManage() { }

        private static readonly IContentManage dal = DataAccess.CreateContentManage();

        #region 增删改

        /// <summary>
        /// 添加模型 modelId 的内容；成功后新内容的ID在内容数据的 GeneralId 字段中。开启站群时，内容交给站群共享
        /// （是否共享由 ShareData.config 中栏目和模型的配置决定）
        /// </summary>
        public static bool Add(int modelId, DataTable contentData)
        {
            ModelInfo modelInfo = ModelManager.GetCacheModelById(modelId);
            if (modelInfo.IsNull || !dal.Add(modelId, modelInfo.TableName, contentData))
            {
                return false;
            }
            if (SiteGroupSetting.GetConfig().SiteGroup_Enable)
            {
                DataRow[] node = contentData.Select("FieldName = 'NodeId'");
                ShareData.AddSharingData(contentData, modelId, node.Length > 0 ? DataConverter.CLng(node[0]["FieldValue"]) : 0);
            }
            return true;
        }

        /// <summary>
        /// 会员修改自己录入的内容（内容数据中的 Inputer 为当前会员）
        /// </summary>
        public static bool UpdateByUser(int generalId, DataTable contentData)
        {
            DataRow[] inputer = contentData.Select("FieldName = 'Inputer'");
            return inputer.Length > 0 && dal.Update(generalId, contentData, inputer[0]["FieldValue"].ToString());
        }

        /// <summary>
        /// 彻底删除内容，generalIds 以逗号分隔
        /// </summary>
        public static bool Delete(string generalIds)
        {
            return dal.Delete(generalIds);
        }

        /// <summary>
        /// 修改内容的状态（-3 为放入回收站，99 为终审通过）
        /// </summary>
        public static bool UpdateStatus(int generalId, int status)
        {
            return dal.UpdateStatus(generalId.ToString(), status);
        }

        /// <summary>
        /// 修改多个内容（以逗号分隔）的状态
        /// </summary>
        public static bool UpdateStatus(string generalIds, int status)
        {
            return dal.UpdateStatus(generalIds, status);
        }

        /// <summary>
        /// 写入点击数
        /// </summary>
        public static bool UpdateHits(int generalId, int hits, int dayHits, int weekHits, int monthHits, DateTime hitTime)
        {
            return dal.UpdateHits(generalId, hits, dayHits, weekHits, monthHits, hitTime);
        }

        /// <summary>
        /// 浏览次数加一，返回加后的次数
        /// </summary>
        public static int UpdateBrowseTimes(int generalId)
        {
            return dal.UpdateBrowseTimes(generalId);
        }

        /// <summary>
        /// 写入标题的散列值
        /// </summary>
        public static bool UpdateTitleHashKey(string hashKey, int generalId)
        {
            return dal.UpdateTitleHashKey(hashKey, generalId);
        }

        /// <summary>
        /// 写入生成静态页的时间（null 为清空）
        /// </summary>
        public static bool UpdateCreateTime(int generalId, DateTime? createTime)
        {
            return dal.UpdateCreateTime(generalId, createTime);
        }

        /// <summary>
        /// 把内容（以逗号分隔）移到栏目
        /// </summary>
        public static bool BatchMove(string generalIds, int nodeId)
        {
            return dal.BatchMove(generalIds, nodeId);
        }

        /// <summary>
        /// 在栏目中添加一条链接到此内容的内容（同一内容同时显示在其他栏目）
        /// </summary>
        public static bool AddVirtualContent(int generalId, int nodeId)
        {
            return dal.AddVirtualContent(generalId, nodeId);
        }

        #endregion

        #region 内容数据

        /// <summary>
        /// 补全要保存的内容数据：没有栏目时取请求中的 NodeID，更新时间为现在，由标题得出标题的拼音和散列值
        /// </summary>
        public static DataTable GetNewContentData(DataTable contentData)
        {
            if (contentData.Select("FieldName = 'NodeId'").Length == 0 && HttpContext.Current != null
                && DataConverter.CLng(HttpContext.Current.Request.QueryString["NodeID"]) > 0)
            {
                AddRow(contentData, "NodeId", HttpContext.Current.Request.QueryString["NodeID"], FieldType.NodeType);
            }
            DataRow[] updateTime = contentData.Select("FieldName = 'UpdateTime'");
            if (updateTime.Length == 0 || string.IsNullOrEmpty(updateTime[0]["FieldValue"].ToString()))
            {
                foreach (DataRow row in updateTime)
                {
                    contentData.Rows.Remove(row);
                }
                AddRow(contentData, "UpdateTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), FieldType.DateTime);
            }
            DataRow[] title = contentData.Select("FieldName = 'Title'");
            if (title.Length > 0)
            {
                string text = title[0]["FieldValue"].ToString();
                foreach (DataRow row in contentData.Select("FieldName = 'PinyinTitle' OR FieldName = 'TitleHashKey'"))
                {
                    contentData.Rows.Remove(row);
                }
                AddRow(contentData, "PinyinTitle", ChineseSpell.MakeSpellCode(text, SpellOptions.FirstLetterOnly), FieldType.Text);
                AddRow(contentData, "TitleHashKey", StringHelper.GetHashKey(text, FilterOptions.All).ToString(), FieldType.Text);
            }
            return contentData;
        }

        /// <summary>
        /// 把模型字段中内容数据没有或为空的字段设为字段的默认值
        /// </summary>
        public static DataTable InsertDefaultFieldValue(DataTable contentData, IList<FieldInfo> fieldList)
        {
            foreach (FieldInfo fieldInfo in fieldList)
            {
                if (fieldInfo.FieldType == FieldType.RegionType)
                {
                    continue; //地区字段在内容数据中分为 _Country、_Province、_City、_Area 四个字段（ModelUtility），表中没有字段名本身
                }
                DataRow[] rows = contentData.Select("FieldName = '" + fieldInfo.FieldName.Replace("'", "''") + "'");
                if (rows.Length == 0)
                {
                    DataRow row = contentData.NewRow();
                    row["FieldName"] = fieldInfo.FieldName;
                    row["FieldValue"] = fieldInfo.DefaultValue;
                    row["FieldType"] = fieldInfo.FieldType;
                    row["FieldLevel"] = fieldInfo.FieldLevel;
                    contentData.Rows.Add(row);
                }
                else if (string.IsNullOrEmpty(rows[0]["FieldValue"].ToString()) && !string.IsNullOrEmpty(fieldInfo.DefaultValue))
                {
                    rows[0]["FieldValue"] = fieldInfo.DefaultValue;
                }
            }
            return contentData;
        }

        /// <summary>
        /// 字段值按字段类型转为录入与显示的文本：日期为 "yyyy-MM-dd HH:mm:ss"，是否类型为 True/False，其余不变
        /// </summary>
        public static string ToFieldType(string fieldValue, FieldType fieldType)
        {
            if (string.IsNullOrEmpty(fieldValue))
            {
                return string.Empty;
            }
            switch (SqlServerDal.Contents.Query.GetDbType(fieldType))
            {
                case DbType.DateTime:
                    return DataConverter.CDate(fieldValue).ToString("yyyy-MM-dd HH:mm:ss");
                case DbType.Boolean:
                    return DataConverter.CBoolean(fieldValue).ToString();
                default:
                    return fieldValue;
            }
        }

        private static void AddRow(DataTable contentData, string fieldName, string fieldValue, FieldType fieldType)
        {
            DataRow row = contentData.NewRow();
            row["FieldName"] = fieldName;
            row["FieldValue"] = fieldValue;
            row["FieldType"] = fieldType;
            row["FieldLevel"] = 0;
            contentData.Rows.Add(row);
        }

        #endregion

        #region 查

        /// <summary>
        /// 内容的公共部分；没有时 IsNull 为 true
        /// </summary>
        public static CommonModelInfo GetCommonModelInfoById(int generalId)
        {
            return dal.GetCommonModelInfoById(generalId);
        }

        /// <summary>
        /// 内容的全部字段，一行；没有时为空表
        /// </summary>
        public static DataTable GetContentDataById(int generalId)
        {
            return dal.GetContentDataById(generalId, null);
        }

        /// <summary>
        /// 当前会员录入的内容的全部字段；不是他录入的或没有时为空表
        /// </summary>
        public static DataTable GetUserContentDataById(int generalId)
        {
            string userName = PEContext.Current.User.UserName;
            return string.IsNullOrEmpty(userName) ? dal.GetContentDataById(0, null) : dal.GetContentDataById(generalId, userName);
        }

        /// <summary>
        /// 客户、订单等模型的表中ID为 id 的记录
        /// </summary>
        public static DataTable GetModelTypeContentDataById(ModelType modelType, int id)
        {
            ModelInfo modelInfo = ModelManager.GetModelInfoByModelType(modelType);
            return modelInfo.IsNull ? new DataTable() : dal.GetModelTableDataById(modelInfo.TableName, id);
        }

        /// <summary>
        /// 同一栏目中的前一条内容；没有时 IsNull 为 true
        /// </summary>
        public static CommonModelInfo GetPrevInfo(int nodeId, int generalId)
        {
            return dal.GetNeighbourInfo(nodeId, generalId, true);
        }

        /// <summary>
        /// 同一栏目中的后一条内容；没有时 IsNull 为 true
        /// </summary>
        public static CommonModelInfo GetNextInfo(int nodeId, int generalId)
        {
            return dal.GetNeighbourInfo(nodeId, generalId, false);
        }

        /// <summary>
        /// 同一内容在其他栏目中的各条
        /// </summary>
        public static IList<CommonModelInfo> GetInfoList(int generalId)
        {
            return dal.GetInfoList(generalId);
        }

        /// <summary>
        /// 栏目 nodeIds 中ID在 generalIds（均以逗号分隔）中的内容
        /// </summary>
        public static IList<CommonModelInfo> GetCommonModelInfoList(string nodeIds, string generalIds)
        {
            return dal.GetCommonModelInfoList(nodeIds, generalIds);
        }

        /// <summary>
        /// 会员录入的内容，分页；每条内容带其模型的类型
        /// </summary>
        /// <param name="status">状态，100 为除已删除外的所有状态</param>
        public static IList<CommonModelInfo> GetCommonModelInfoListByUserName(int startRowIndexId, int maxNumberRows, string userName, int nodeId, ContentSortType sortType, int status, string keyword)
        {
            Parameters parameters = new Parameters();
            string filter = GetFilter(parameters, nodeId, 0, status, "Title", keyword) + " AND Inputer = @Inputer";
            parameters.AddInParameter("@Inputer", DbType.String, userName);
            IList<CommonModelInfo> list = dal.GetList(startRowIndexId, maxNumberRows, filter, parameters, GetSortColumn(sortType));
            foreach (CommonModelInfo info in list)
            {
                ModelInfo modelInfo = ModelManager.GetCacheModelById(info.ModelId);
                if (modelInfo != null)
                {
                    info.ModelTypes = modelInfo.ModelType;
                }
            }
            return list;
        }

        /// <summary>
        /// 会员录入的内容的总数（条件同 GetCommonModelInfoListByUserName）
        /// </summary>
        public static int GetTotalOfCommonModelInfoByUserName(string userName, int nodeId, ContentSortType sortType, int status, string keyword)
        {
            Parameters parameters = new Parameters();
            string filter = GetFilter(parameters, nodeId, 0, status, "Title", keyword) + " AND Inputer = @Inputer";
            parameters.AddInParameter("@Inputer", DbType.String, userName);
            return dal.GetCount(filter, parameters);
        }

        /// <summary>
        /// 搜索内容，分页；之后 GetTotalOfCommonModelInfo 为总数
        /// </summary>
        /// <param name="nodeId">栏目ID，0 为所有栏目</param>
        /// <param name="modelId">模型ID，0 为所有模型</param>
        /// <param name="status">状态，100 为除已删除外的所有状态</param>
        /// <param name="searchType">搜索的字段：Title、Inputer、Editor；IsBeingHase 时 keyword 为 true 则只搜索还没有标题散列值的</param>
        /// <param name="isIncludeChild">是否含子栏目的内容</param>
        /// <param name="specialId">专题ID，0 为不限</param>
        public static IList<CommonModelInfo> GetSearchContentList(int startRowIndexId, int maxNumberRows, int nodeId, int modelId, ContentSortType sortType, int status, string searchType, string keyword, bool isIncludeChild, int specialId)
        {
            Parameters parameters = new Parameters();
            string filter = GetFilter(parameters, nodeId, modelId, status, searchType, keyword);
            if (isIncludeChild && nodeId > 0)
            {
                filter = filter.Replace("NodeID = @NodeID", "NodeID IN (" + DBHelper.ToValidId(Nodes.GetCacheNodeById(nodeId).ArrChildId) + ")");
            }
            if (specialId > 0)
            {
                filter += " AND GeneralID IN (SELECT GeneralID FROM PE_SpecialInfos WHERE SpecialID = @SpecialID)";
                parameters.AddInParameter("@SpecialID", DbType.Int32, specialId);
            }
            return dal.GetList(startRowIndexId, maxNumberRows, filter, parameters, GetSortColumn(sortType));
        }

        /// <summary>
        /// 上一次 GetSearchContentList 的记录总数（ObjectDataSource 在它之后调用，条件参数相同）
        /// </summary>
        public static int GetTotalOfCommonModelInfo(int nodeId, ContentSortType sortType, int status, int modelId)
        {
            return dal.GetTotal();
        }

        /// <summary>
        /// 上一次 GetSearchContentList 的记录总数，参数与它相同（分页的 ObjectDataSource 以此计数）
        /// </summary>
        public static int GetTotalOfCommonModelInfo(int nodeId, int modelId, ContentSortType sortType, int status, string searchType, string keyword, bool isIncludeChild, int specialId)
        {
            return dal.GetTotal();
        }

        /// <summary>
        /// 会员今天录入的内容数
        /// </summary>
        public static int GetTodayPublicInfoCountByUserName(string userName)
        {
            var parameters = new Parameters("@Inputer", DbType.String, userName);
            parameters.AddInParameter("@Today", DbType.DateTime, DateTime.Today);
            return dal.GetCount("Inputer = @Inputer AND InputTime >= @Today", parameters);
        }

        /// <summary>
        /// 会员录入的模型 modelId 的内容数（不含已删除的）
        /// </summary>
        public static int GetUserPostItemsByModeId(int modelId, string userName)
        {
            var parameters = new Parameters("@Inputer", DbType.String, userName);
            parameters.AddInParameter("@ModelID", DbType.Int32, modelId);
            return dal.GetCount("Inputer = @Inputer AND ModelID = @ModelID AND Status > -3", parameters);
        }

        /// <summary>
        /// 某状态的内容数
        /// </summary>
        public static int GetCountByStatus(int status)
        {
            return dal.GetCount("Status = @Status", new Parameters("@Status", DbType.Int32, status));
        }

        /// <summary>
        /// 需要某人签收的内容中已签收（isSignin 为 true）或还没签收的数目
        /// </summary>
        public static int GetCountBySignIn(string userName, bool isSignin)
        {
            var parameters = new Parameters("@UserName", DbType.String, userName);
            parameters.AddInParameter("@IsSignin", DbType.Boolean, isSignin);
            return dal.GetCount("GeneralID IN (SELECT GeneralID FROM PE_SigninLog WHERE UserName = @UserName AND IsSignin = @IsSignin)", parameters);
        }

        #endregion

        #region 私有方法

        private static string GetFilter(Parameters parameters, int nodeId, int modelId, int status, string searchType, string keyword)
        {
            string filter = status == 100 ? "Status > -3" : "Status = @Status";
            parameters.AddInParameter("@Status", DbType.Int32, status);
            if (nodeId > 0)
            {
                filter += " AND NodeID = @NodeID";
                parameters.AddInParameter("@NodeID", DbType.Int32, nodeId);
            }
            if (modelId > 0)
            {
                filter += " AND ModelID = @ModelID";
                parameters.AddInParameter("@ModelID", DbType.Int32, modelId);
            }
            if (string.Compare(searchType, "IsBeingHase", true) == 0)
            {
                if (DataConverter.CBoolean(keyword))
                {
                    filter += " AND (TitleHashKey IS NULL OR TitleHashKey = '')";
                }
            }
            else if (!string.IsNullOrEmpty(keyword) && Array.IndexOf(new[] { "Title", "Inputer", "Editor" }, searchType) >= 0)
            {
                filter += " AND " + searchType + " LIKE '%' + @Keyword + '%'";
                parameters.AddInParameter("@Keyword", DbType.String, keyword);
            }
            return filter;
        }

        private static string GetSortColumn(ContentSortType sortType)
        {
            return sortType == ContentSortType.OrderByDate ? "UpdateTime" : "GeneralID";
        }

        #endregion
    }
}
