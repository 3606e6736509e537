/*
 * Reads and changes the field list of a content model. The list is stored as XML on the model and
 * deserialized each time it is needed. The public overloads find the model by ID or by type
 * through ModelManager's cached list. All of them end in the private GetFieldList(ModelInfo,
 * bool), which removes disabled fields if asked and sorts by OrderId. SetDisabled loads the full
 * list, changes one field, serializes the list back and saves it with ModelManager.UpdateField,
 * which also clears the model cache.
 */
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;

namespace DradeZo.SiteFactory.Bll.CommonModel
{
    /// <summary>
    /// 模型字段：模型的字段列表（PE_Model.Field 中的 XML）
    /// </summary>
    public sealed class Field
    {
        private Field() { }

        /// <summary>
        /// 模型的所有字段，按排序
        /// </summary>
        public static IList<FieldInfo> GetFieldList(int modelId)
        {
            return GetFieldList(modelId, true);
        }

        /// <summary>
        /// 模型的字段，按排序
        /// </summary>
        /// <param name="modelId">模型ID</param>
        /// <param name="includeDisabled">是否含禁用的字段</param>
        public static IList<FieldInfo> GetFieldList(int modelId, bool includeDisabled)
        {
            return GetFieldList(ModelManager.GetCacheModelById(modelId), includeDisabled);
        }

        /// <summary>
        /// 某类型的模型的所有字段
        /// </summary>
        public static IList<FieldInfo> GetFieldList(ModelType modelType)
        {
            return GetFieldList(modelType, true);
        }

        /// <summary>
        /// 某类型的模型的字段
        /// </summary>
        public static IList<FieldInfo> GetFieldList(ModelType modelType, bool includeDisabled)
        {
            ModelInfo modelInfo = ModelManager.GetModelInfoByModelType(modelType);
            // A missing model of this type is passed on as null, so the private overload returns
            // an empty list.
            return GetFieldList(modelInfo.IsNull ? null : modelInfo, includeDisabled);
        }

        /// <summary>
        /// 模型中名为 fieldName 的字段；没有时为 null
        /// </summary>
        public static FieldInfo GetFieldInfoByFieldName(int modelId, string fieldName)
        {
            // Searches every field, disabled ones included, and matches names without regard to
            // case. The first match in OrderId order is returned.
            foreach (FieldInfo fieldInfo in GetFieldList(modelId))
            {
                if (string.Compare(fieldInfo.FieldName, fieldName, true) == 0)
                {
                    return fieldInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// 模型中是否有名为 fieldName 的字段
        /// </summary>
        public static bool FieldExists(int modelId, string fieldName)
        {
            return GetFieldInfoByFieldName(modelId, fieldName) != null;
        }

        /// <summary>
        /// 禁用或启用模型 modelId 中名为 fieldName 的字段
        /// </summary>
        public static bool SetDisabled(string fieldName, int modelId, bool disabled)
        {
            // The full list, disabled fields included, is used so that saving it back does not
            // drop any field.
            List<FieldInfo> fieldList = new List<FieldInfo>(GetFieldList(modelId));
            FieldInfo fieldInfo = fieldList.Find(f => string.Compare(f.FieldName, fieldName, true) == 0);
            if (fieldInfo == null)
            {
                return false;
            }
            // This changes the FieldInfo in the list just deserialized, not the cached model. The
            // cache only shows the change after UpdateField clears it.
            fieldInfo.Disabled = disabled;
            return ModelManager.UpdateField(modelId, new Serialize<FieldInfo>().SerializeFieldList(fieldList));
        }

        private static IList<FieldInfo> GetFieldList(ModelInfo modelInfo, bool includeDisabled)
        {
            var list = new List<FieldInfo>();
            if (modelInfo == null || modelInfo.IsNull)
            {
                return list;
            }
            // If deserialization returns null, the list stays empty.
            List<FieldInfo> fields = new Serialize<FieldInfo>().DeserializeFieldList(modelInfo.Field);
            if (fields != null)
            {
                list.AddRange(includeDisabled ? fields : fields.FindAll(f => !f.Disabled));
            }
            // List.Sort is not stable, so fields with the same OrderId can come out in any order
            // relative to each other.
            list.Sort((a, b) => a.OrderId.CompareTo(b.OrderId));
            return list;
        }
    }
}
