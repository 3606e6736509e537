/*
 * Loads each extend field's drop-down options from its XML setting and publishes them to views as
 * select lists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DradeZo.Foundation.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Newtonsoft.Json;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 扩展字段的选项与视图数据源
    /// </summary>
    internal static class ExtendFieldInjection
    {
        /// <summary>
        /// 从字段设置读出选项（没有 ListItems 的字段为空）
        /// </summary>
        public static void InjectExtendFieldList<TField>(IEnumerable<TField> extendFields) where TField : BaseExtendField
        {
            foreach (var field in extendFields ?? Enumerable.Empty<TField>())
            {
                // The first ListItems element anywhere in the setting, including the root itself,
                // is used.
                var items = string.IsNullOrWhiteSpace(field.Setting) ? null : XElement.Parse(field.Setting).DescendantsAndSelf("ListItems").FirstOrDefault();
                // Example: <Setting><ListItems>{"1":"Red"}</ListItems></Setting> gives
                // {"1":"Red"}. After this call ListItems is never null.
                field.ListItems = items == null ? new Dictionary<string, string>() : JsonConvert.DeserializeObject<Dictionary<string, string>>(items.Value);
            }
        }

        /// <summary>
        /// 有选项的字段以 "{字段名}DataSource" 为视图的下拉数据源
        /// </summary>
        public static void InjectExtendFieldAttributeList<TField>(ViewDataDictionary viewData, IEnumerable<TField> extendFields) where TField : BaseExtendField
        {
            foreach (var field in (extendFields ?? Enumerable.Empty<TField>()).Where(f => f.ListItems != null && f.ListItems.Count > 0))
            {
                // SelectListItem takes text then value, so the dictionary value is shown and the
                // key is submitted.
                viewData[DataSourceHelper.GetDataSourceViewDataKey(field.ExtendFieldName)] = field.ListItems.Select(x => new SelectListItem(x.Value, x.Key)).ToList();
            }
        }
    }
}
