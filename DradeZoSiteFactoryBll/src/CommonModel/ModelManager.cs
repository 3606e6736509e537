/*
 * Manages content models: creating, updating, deleting and switching them on or off, reading them
 * by ID, type or bound node, and writing per-model template and label files. Lookups by ID (except
 * GetModelInfoById) and by type search one list of all models, cached under CacheKey. Every write
 * method clears that entry after calling the data layer, so the next read reloads the list. Node
 * bindings are not cached: they are read from the data layer on each call, and each bound model ID
 * is then looked up in the cached list. Field lists come from Field, which in turn reads models
 * back through this class.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.CommonModel;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.TemplateEngine;

namespace DradeZo.SiteFactory.Bll.CommonModel
{
    /// <summary>
    /// 内容模型：模型的增删改、开关、与栏目的绑定，以及按类型、栏目取得模型（读缓存）
    /// </summary>
    public sealed class ModelManager
    {
        private ModelManager() { }

        /// <summary>
        /// Created once, when the class is first used, and shared by every method.
        /// </summary>
        private static readonly IModel dal = DataAccess.CreateModel();

        /// <summary>
        /// Cache key of the full model list. Every write method removes it so the next read reloads
        /// from the database.
        /// </summary>
        private const string CacheKey = "CK_CommonModel_ModelList";

        #region 增删改

        /// <summary>
        /// 添加模型并建立它的表；模型ID取最大值加一
        /// </summary>
        /// <param name="modelInfo">模型，TableName 为要建立的表</param>
        /// <param name="templateId">模型模板ID，0 为空白模板（使用 modelInfo 的字段列表）</param>
        public static bool Add(ModelInfo modelInfo, int templateId)
        {
            return Add(modelInfo, templateId, modelInfo.ModelType);
        }

        /// <summary>
        /// 添加 modelType 类型的模型并建立它的表
        /// </summary>
        public static bool Add(ModelInfo modelInfo, int templateId, ModelType modelType)
        {
            // The modelType argument replaces any ModelType the caller set, so the two-argument
            // overload just keeps the caller's type.
            modelInfo.ModelType = modelType;
            // The new ID is the current maximum plus one. With models 1, 2 and 7, the new model
            // gets 8; gaps are not reused.
            modelInfo.ModelId = dal.GetMaxId() + 1;
            bool result = dal.Add(modelInfo);
            // The cache is cleared whether or not the insert succeeded.
            SiteCache.Remove(CacheKey);
            return result;
        }

        /// <summary>
        /// 修改模型
        /// </summary>
        public static bool Update(ModelInfo modelInfo)
        {
            bool result = dal.Update(modelInfo);
            SiteCache.Remove(CacheKey);
            return result;
        }

        /// <summary>
        /// 删除模型、它的表与栏目绑定：0 为已删除，1 为模型中还有内容（不删除），2 为删除失败
        /// </summary>
        public static int Delete(int modelId)
        {
            // Checked first, so a model that still has content is never sent to the data layer's
            // delete. In that case the cache is left as it is.
            if (dal.ExistsContent(modelId))
            {
                return 1;
            }
            bool result = dal.Delete(modelId);
            SiteCache.Remove(CacheKey);
            return result ? 0 : 2;
        }

        /// <summary>
        /// 禁用或启用模型
        /// </summary>
        public static bool Disable(int modelId, bool disabled)
        {
            // Once the cache is cleared, a disabled model drops out of GetModelList for every show
            // type except None and Work. It also drops out of the node lookups that skip disabled
            // models.
            return SetSwitch(modelId, "Disabled", disabled);
        }

        /// <summary>
        /// 启用或关闭模型的收费
        /// </summary>
        public static bool EnableCharge(int modelId, bool enable)
        {
            return SetSwitch(modelId, "EnableCharge", enable);
        }

        /// <summary>
        /// 启用或关闭模型的签收
        /// </summary>
        public static bool EnableSignIn(int modelId, bool enable)
        {
            // The switch name reaches the data layer as a plain string, so its exact spelling
            // counts. This passes "EnableSignin" with a lower-case i.
            return SetSwitch(modelId, "EnableSignin", enable);
        }

        /// <summary>
        /// 写入模型的字段列表
        /// </summary>
        internal static bool UpdateField(int modelId, string fieldXml)
        {
            // The cached list holds each model's field XML, which Field reads, so clearing the
            // cache is what makes the new field list visible.
            bool result = dal.UpdateField(modelId, fieldXml);
            SiteCache.Remove(CacheKey);
            return result;
        }

        private static bool SetSwitch(int modelId, string switchName, bool value)
        {
            // All three switch methods use this, so each one writes and then clears the cache in
            // the same way.
            bool result = dal.SetSwitch(modelId, switchName, value);
            SiteCache.Remove(CacheKey);
            return result;
        }

        #endregion

        #region 查

        /// <summary>
        /// 是否已有此名称的模型
        /// </summary>
        public static bool ModelNameExists(string modelName)
        {
            return dal.ModelNameExists(modelName);
        }

        /// <summary>
        /// 数据库中是否已有此名称的表
        /// </summary>
        public static bool TableNameExists(string tableName)
        {
            return dal.TableNameExists(tableName);
        }

        /// <summary>
        /// 取得模型（读数据库）；没有时 IsNull 为 true
        /// </summary>
        public static ModelInfo GetModelInfoById(int modelId)
        {
            // Skips the cache, so it sees changes that the cached list may not show until its
            // entry expires or is removed.
            return dal.GetModelInfoById(modelId);
        }

        /// <summary>
        /// 从缓存取得模型；没有时 IsNull 为 true
        /// </summary>
        public static ModelInfo GetCacheModelById(int modelId)
        {
            // A linear search of the cached list. An unknown ID returns a placeholder whose IsNull
            // is true, so callers test IsNull.
            foreach (ModelInfo modelInfo in GetCacheModelList())
            {
                if (modelInfo.ModelId == modelId)
                {
                    return modelInfo;
                }
            }
            return new ModelInfo(true);
        }

        /// <summary>
        /// 某类型的（第一个）模型；没有时 IsNull 为 true
        /// </summary>
        public static ModelInfo GetModelInfoByModelType(ModelType modelType)
        {
            // Models are checked in the order the data layer returned them. If two models share a
            // type, the first in that order is returned.
            foreach (ModelInfo modelInfo in GetCacheModelList())
            {
                if (modelInfo.ModelType == modelType)
                {
                    return modelInfo;
                }
            }
            return new ModelInfo(true);
        }

        /// <summary>
        /// 某类型的模型（AllModel 为所有类型）。showType 为 None 或 Work 时含禁用的模型，其余只含启用的；
        /// ShowNotContainCrm 不含联系人与企业模型
        /// </summary>
        public static IList<ModelInfo> GetModelList(ModelType modelType, ModelShowType showType)
        {
            IList<ModelInfo> list = new List<ModelInfo>();
            foreach (ModelInfo modelInfo in GetCacheModelList())
            {
                // AllModel turns off the type test, so every type passes.
                if (modelType != ModelType.AllModel && modelInfo.ModelType != modelType)
                {
                    continue;
                }
                if (modelInfo.Disabled && showType != ModelShowType.None && showType != ModelShowType.Work)
                {
                    continue;
                }
                // With ShowNotContainCrm, a disabled model is dropped by the test above and an
                // enabled Contacter or Company model by this one. The result then holds only
                // enabled models of other types.
                if (showType == ModelShowType.ShowNotContainCrm && (modelInfo.ModelType == ModelType.Contacter || modelInfo.ModelType == ModelType.Company))
                {
                    continue;
                }
                list.Add(modelInfo);
            }
            return list;
        }

        /// <summary>
        /// 商品模型
        /// </summary>
        public static IList<ModelInfo> GetShopModelList(ModelShowType showType)
        {
            return GetModelList(ModelType.ShopModel, showType);
        }

        /// <summary>
        /// 自定义表单模型
        /// </summary>
        public static IList<ModelInfo> CustomFormModelList(ModelShowType showType)
        {
            return GetModelList(ModelType.CustomForm, showType);
        }

        /// <summary>
        /// 内容模型（isContent 为 true）或商品模型
        /// </summary>
        public static IList<ModelInfo> GetCacheModelByIsContent(bool isContent)
        {
            // Always asks for enabled models only. false means ShopModel, not every type other
            // than content.
            return GetModelList(isContent ? ModelType.ContentModel : ModelType.ShopModel, ModelShowType.Enabled);
        }

        /// <summary>
        /// 栏目绑定的启用的模型
        /// </summary>
        public static IList<ModelInfo> GetCacheModelByNodeId(int nodeId)
        {
            IList<ModelInfo> list = new List<ModelInfo>();
            // Bindings come from the data layer on every call; only the models come from the
            // cache. A bound ID with no cached model, or with a disabled model, is skipped, and
            // the data layer's order is kept.
            foreach (int modelId in dal.GetModelIdListByNodeId(nodeId))
            {
                ModelInfo modelInfo = GetCacheModelById(modelId);
                if (!modelInfo.IsNull && !modelInfo.Disabled)
                {
                    list.Add(modelInfo);
                }
            }
            return list;
        }

        /// <summary>
        /// 栏目绑定的内容模型的表（ModelId、ModelName、ItemName、ItemUnit、ItemIcon、TableName、AddInfoFilePath、ManageInfoFilePath、ModelType 列）
        /// </summary>
        /// <param name="nodeId">栏目ID</param>
        /// <param name="onlyEnabled">是否只含启用的模型</param>
        public static DataTable GetContentModelListByNodeId(int nodeId, bool onlyEnabled)
        {
            return GetModelTableByNodeId(nodeId, onlyEnabled, ModelType.ContentModel);
        }

        /// <summary>
        /// 栏目绑定的商品模型的表（列同 GetContentModelListByNodeId）
        /// </summary>
        public static DataTable GetShopModelListByNodeId(int nodeId, bool onlyEnabled)
        {
            return GetModelTableByNodeId(nodeId, onlyEnabled, ModelType.ShopModel);
        }

        /// <summary>
        /// 栏目绑定的所有类型的模型的表（列同 GetContentModelListByNodeId）
        /// </summary>
        public static DataTable GetModelListByNodeId(int nodeId, bool onlyEnabled)
        {
            return GetModelTableByNodeId(nodeId, onlyEnabled, ModelType.AllModel);
        }

        /// <summary>
        /// 第一个绑定了栏目的商品模型与它的栏目，"模型ID,栏目ID"；没有时为 "0,0"
        /// </summary>
        public static string GetNodeIdModelIdByModeType()
        {
            // Goes through enabled shop models in the cached list's order and asks the data layer
            // for each model's nodes, one query per model until a match. For example, model 5
            // bound to nodes 12 and 30 gives "5,12".
            foreach (ModelInfo modelInfo in GetShopModelList(ModelShowType.Enabled))
            {
                IList<int> nodeIds = dal.GetNodeIdListByModelId(modelInfo.ModelId);
                if (nodeIds.Count > 0)
                {
                    return modelInfo.ModelId + "," + nodeIds[0];
                }
            }
            return "0,0";
        }

        /// <summary>
        /// 栏目是否没有绑定此模型（没有绑定时不能在栏目中添加此模型的内容）
        /// </summary>
        public static bool CheckBindingModel(int nodeId, int modelId)
        {
            // true means the node is not bound to the model. A node with no bindings returns true
            // for every model ID.
            return !dal.GetModelIdListByNodeId(nodeId).Contains(modelId);
        }

        /// <summary>
        /// 模型的所有字段
        /// </summary>
        public static IList<FieldInfo> GetFieldListByModelId(int modelId)
        {
            return Field.GetFieldList(modelId);
        }

        /// <summary>
        /// 模型的前台录入是否启用验证码
        /// </summary>
        public static bool GetISEnableVerificationCode(int modelId)
        {
            ModelInfo modelInfo = GetCacheModelById(modelId);
            // An unknown model counts as not using a verification code.
            return !modelInfo.IsNull && modelInfo.EnableVerificationCode;
        }

        /// <summary>
        /// 验证码字段（加在录入表单的最后）
        /// </summary>
        public static FieldInfo GetValidateCode()
        {
            // A new FieldInfo is built on each call rather than taken from any model's field list,
            // so changing it affects no model.
            var fieldInfo = new FieldInfo();
            fieldInfo.Id = "ValidateCode";
            fieldInfo.FieldName = "ValidateCode";
            fieldInfo.FieldAlias = "验证码";
            fieldInfo.FieldType = FieldType.ValidateCode;
            fieldInfo.EnableNull = true;
            return fieldInfo;
        }

        /// <summary>
        /// 内容的公共部分；没有时为 null
        /// </summary>
        public static CommonModelInfo GetCommonModelByGeneralId(int generalId)
        {
            CommonModelInfo commonModelInfo = ContentManage.GetCommonModelInfoById(generalId);
            // Turns ContentManage's IsNull placeholder into null, unlike the other getters here,
            // which return the placeholder itself.
            return commonModelInfo.IsNull ? null : commonModelInfo;
        }

        #endregion

        #region 私有方法

        /// <summary>
        /// 所有模型，缓存 10 分钟，修改模型时清除
        /// </summary>
        private static IList<ModelInfo> GetCacheModelList()
        {
            // The as-cast gives null both when the entry is missing and when it holds something
            // else, and either case reloads the list.
            var list = SiteCache.Get(CacheKey) as IList<ModelInfo>;
            if (list == null)
            {
                list = dal.GetModelList();
                // Stored with a lifetime argument of 600. A change made in the database outside
                // this class shows up only after the entry expires or a write here removes it.
                SiteCache.Insert(CacheKey, list, 600);
            }
            return list;
        }

        /// <summary>
        /// Used by the three node-table methods. The columns are built on every call, so a node
        /// with no matching models still gives an empty table with all nine columns, ModelId typed
        /// int and the rest string.
        /// </summary>
        private static DataTable GetModelTableByNodeId(int nodeId, bool onlyEnabled, ModelType modelType)
        {
            var table = new DataTable();
            foreach (string column in new[] { "ModelId", "ModelName", "ItemName", "ItemUnit", "ItemIcon", "TableName", "AddInfoFilePath", "ManageInfoFilePath", "ModelType" })
            {
                table.Columns.Add(column, column == "ModelId" ? typeof(int) : typeof(string));
            }
            foreach (int modelId in dal.GetModelIdListByNodeId(nodeId))
            {
                ModelInfo m = GetCacheModelById(modelId);
                // Skips IDs with no cached model, disabled models when onlyEnabled is set, and
                // models of another type unless AllModel is asked for.
                if (m.IsNull || (onlyEnabled && m.Disabled) || (modelType != ModelType.AllModel && m.ModelType != modelType))
                {
                    continue;
                }
                // ModelType is cast to int before it goes into the string-typed ModelType column,
                // so the column holds the number as text, not the enum name.
                table.Rows.Add(m.ModelId, m.ModelName, m.ItemName, m.ItemUnit, m.ItemIcon, m.TableName, m.AddInfoFilePath, m.ManageInfoFilePath, (int)m.ModelType);
            }
            return table;
        }

        #endregion

        #region 模型模板和内容页标签

        /// <summary>
        /// 由公共模板 ~/CommonTemplate/file 生成模型的模板：模板中的 {$ModelName} 换成模型名，保存为模板目录下的
        /// 模型名/模型名_file
        /// </summary>
        public static void CreateIncludeModel(int modelId, string file)
        {
            ModelInfo modelInfo = GetCacheModelById(modelId);
            // The common template is read whole, and every {$ModelName} in it is replaced, not
            // just the first.
            string template = FileSystemObject.ReadFile(Utility.ServerMapPath("~/CommonTemplate/" + file));
            // For a model named News and the file Content.html, the target is
            // ~/TemplateDir/News/News_Content.html, where TemplateDir comes from the site options.
            FileSystemObject.WriteFile(Utility.ServerMapPath("~/" + SiteConfig.SiteOption.TemplateDir + "/" + modelInfo.ModelName + "/" + modelInfo.ModelName + "_" + file),
                template.Replace("{$ModelName}", modelInfo.ModelName));
        }

        /// <summary>
        /// 生成（刷新）模型的内容页标签“模型名_内容页”（商品模型为“模型名_商品_内容页”），放在标签库的“内容页”分类中：
        /// 按参数 generalid 取一条内容的公共字段和模型表的字段，FieldTips 中列出模型的字段
        /// </summary>
        public static void CreateIncludeField(int modelId)
        {
            ModelInfo modelInfo = GetCacheModelById(modelId);
            // The product suffix is used only for ModelType.Product. For a model named Book that
            // gives Book_商品_内容页; any other type gives Book_内容页.
            string labelName = modelInfo.ModelName + (modelInfo.ModelType == ModelType.Product ? "_商品_内容页" : "_内容页");
            var fields = new StringBuilder();
            var template = new StringBuilder();
            // Uses every field, disabled ones included, in OrderId order.
            foreach (FieldInfo field in GetFieldListByModelId(modelId))
            {
                // A field named Price with the alias 价格 gives <Price>价格</Price> in the tips, and
                // <p>价格：{$Price/}</p> in the template below.
                fields.Append("<" + field.FieldName + ">" + DataSecurity.XmlEncode(field.FieldAlias) + "</" + field.FieldName + ">");
                template.Append("<p>" + field.FieldAlias + "：{$" + field.FieldName + "/}</p>");
            }
            // The generated SQL joins PE_CommonModel to the model's own table on ItemID and picks
            // one row by the @generalid parameter. That parameter is declared in attributes with a
            // default of 0.
            string label = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<root>\r\n  <LabelType>内容页</LabelType>\r\n"
                + "  <LabelIntro>" + DataSecurity.XmlEncode(modelInfo.ModelName) + "的一条内容</LabelIntro>\r\n  <LabelDataType>SqlQuery</LabelDataType>\r\n"
                + "  <LabelSqlString><![CDATA[SELECT c.*, u.* FROM PE_CommonModel c INNER JOIN [" + modelInfo.TableName + "] u ON u.ID = c.ItemID WHERE c.GeneralID = @generalid]]></LabelSqlString>\r\n"
                + "  <attributes>\r\n    <attribute name=\"generalid\" default=\"0\" type=\"sql.int\" intro=\"内容的 ID\" />\r\n  </attributes>\r\n"
                + "  <!--FieldTipsStart-->" + fields + "<!--FieldTipsEnd-->\r\n"
                + "  <LabelTemplate><![CDATA[" + template + "]]></LabelTemplate>\r\n</root>\r\n";
            // Saved as labelName.config in the 内容页 subfolder of the template engine's label path.
            FileSystemObject.WriteFile(Path.Combine(EngineUtility.GetLabelPath(), "内容页", labelName + ".config"), label);
        }

        #endregion
    }
}
