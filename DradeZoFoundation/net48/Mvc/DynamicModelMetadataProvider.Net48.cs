using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using DradeZo.Foundation.Annotations;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 模型元数据（.NET Framework 版）：读出字段特性（<see cref="BaseAttribute"/> 的显示名称、隐藏（编辑时为隐藏域）、只读，
    /// 下拉、多行、密码等编辑方式），再加上请求中注入的设置（<see cref="DynamicMetadataHelper"/>）。
    /// 注入的下拉数据源（<see cref="DataSources"/>）由编辑模板 Select 显示。
    /// </summary>
    public class DynamicModelMetadataProvider : DataAnnotationsModelMetadataProvider
    {
        protected override ModelMetadata CreateMetadata(IEnumerable<Attribute> attributes, Type containerType, Func<object> modelAccessor, Type modelType, string propertyName)
        {
            var list = attributes.ToList();
            ModelMetadata metadata = base.CreateMetadata(list, containerType, modelAccessor, modelType, propertyName);
            BaseAttribute field = list.OfType<BaseAttribute>().FirstOrDefault(a => !(a is LegendAttribute));
            if (field != null)
            {
                metadata.DisplayName = metadata.DisplayName ?? field.DisplayName;
                metadata.ShowForEdit = field.ShowForEdit;
                metadata.ShowForDisplay = field.ShowForDisplay && !field.Hidden;
                metadata.IsReadOnly = metadata.IsReadOnly || field.ReadOnly;
                metadata.Watermark = metadata.Watermark ?? field.Watermark;
                metadata.TemplateHint = field.TemplateHint ?? TemplateOf(field, modelType);
                // A hidden field keeps its value through the form in a hidden input.
                if (field is IdAttribute || field is SuperordinateIdAttribute || field.Hidden)
                {
                    metadata.ShowForEdit = true;
                    metadata.TemplateHint = "HiddenInput";
                    metadata.HideSurroundingHtml = true;
                }
            }
            if (list.OfType<UnmodifiableAttribute>().Any() && metadata.TemplateHint == null)
            {
                metadata.IsReadOnly = true;
            }
            var toolTip = list.OfType<ToolTipAttribute>().FirstOrDefault();
            if (toolTip != null)
            {
                metadata.Description = metadata.Description ?? toolTip.Text;
            }
            if (containerType != null && propertyName != null && (field == null || !(field is IdAttribute)) && metadata.IsComplexType
                && typeof(IEnumerable).IsAssignableFrom(modelType))
            {
                metadata.ShowForEdit = metadata.ShowForEdit && DataSources.Get(propertyName) != null;
                metadata.TemplateHint = "MultipleSelect";
            }
            if (containerType != null && propertyName != null)
            {
                Apply(metadata, DynamicMetadataHelper.GetSetting(containerType, propertyName));
            }
            return metadata;
        }

        private static string TemplateOf(BaseAttribute field, Type modelType)
        {
            Type type = Nullable.GetUnderlyingType(modelType) ?? modelType;
            switch (field)
            {
                case IntegerSelectAttribute _:
                case TreeSelectAttribute _:
                case TextSelectAttribute _:
                    return "Select";
                case EnumFlagsAttribute _:
                    return "EnumFlags";
                case EnumAttribute _:
                    return "Enum";
                case MultilineTextAttribute _:
                case UEditorAttribute _:
                    return "MultilineText";
                case PasswordAttribute _:
                    return "Password";
                case DateAttribute _:
                    return "Date";
            }
            return type.IsEnum ? "Enum" : null;
        }

        private static void Apply(ModelMetadata metadata, DynamicPropertySetting setting)
        {
            if (setting == null)
            {
                return;
            }
            metadata.DisplayName = setting.DisplayName ?? metadata.DisplayName;
            metadata.ShowForEdit = setting.ShowForEdit ?? metadata.ShowForEdit;
            metadata.ShowForDisplay = setting.ShowForDisplay ?? metadata.ShowForDisplay;
            metadata.IsRequired = setting.IsRequired ?? metadata.IsRequired;
            metadata.IsReadOnly = setting.ReadOnly ?? metadata.IsReadOnly;
            metadata.TemplateHint = setting.TemplateHint ?? metadata.TemplateHint;
            if (setting.Hidden == true || setting.AdditionalValues.TryGetValue("Hidden", out object hidden) && true.Equals(hidden))
            {
                metadata.TemplateHint = "HiddenInput";
                metadata.HideSurroundingHtml = true;
                metadata.ShowForDisplay = false;
            }
            foreach (KeyValuePair<string, object> value in setting.AdditionalValues)
            {
                metadata.AdditionalValues[value.Key] = value.Value;
            }
        }
    }

    /// <summary>
    /// 请求中给属性注入的下拉数据源，以属性名存放在 HttpContext.Items 中
    /// </summary>
    public static class DataSources
    {
        public const string KeyPrefix = "DataSource:";

        public static void Set(string propertyName, IEnumerable<SelectListItem> items)
        {
            HttpContext.Current.Items[KeyPrefix + propertyName] = items?.ToList();
        }

        public static List<SelectListItem> Get(string propertyName)
        {
            return HttpContext.Current?.Items[KeyPrefix + propertyName] as List<SelectListItem>;
        }
    }
}
