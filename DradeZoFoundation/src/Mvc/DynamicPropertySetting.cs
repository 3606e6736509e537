/*
 * Nullable members let each override stay unset on its own. Extra settings go into
 * AdditionalValues by key.
 */
using System.Collections.Generic;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 运行时注入到字段元数据的设置（覆盖字段特性中的设置；未设置的项不变）
    /// </summary>
    public class DynamicPropertySetting
    {
        public string DisplayName { get; set; }

        public bool? ShowForEdit { get; set; }

        public bool? ShowForDisplay { get; set; }

        public bool? IsRequired { get; set; }

        public bool? Hidden { get; set; }

        public bool? ReadOnly { get; set; }

        public string TemplateHint { get; set; }

        /// <summary>
        /// 其他设置，如 "GridColumn.Hidden"
        /// </summary>
        public Dictionary<string, object> AdditionalValues { get; set; } = new Dictionary<string, object>();

        /// <summary>
        /// Fluent setter that assigns through the indexer, so a repeated key overwrites the earlier
        /// value instead of throwing. Because it returns this, calls chain, for example
        /// s.AdditionalValue("GridColumn.Hidden", true).
        /// </summary>
        public DynamicPropertySetting AdditionalValue(string key, object value)
        {
            AdditionalValues[key] = value;
            return this;
        }
    }
}
