/*
 * Holds an item's extend field values in memory and converts them to and from the XML kept in
 * ExtendContent. Field names match without regard to case. InitExtendContent rebuilds the map from
 * XML using the field list. ToString writes the map back as one ExtendContent element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml.Linq;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 扩展字段的值（字段名 → 值）
    /// </summary>
    public class ExtendContent : Dictionary<string, object>
    {
        /// <summary>
        /// Case-insensitive keys, so "Color" and "color" read the same value.
        /// </summary>
        public ExtendContent() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// 取值；没有该字段时为 null
        /// </summary>
        public new object this[string key]
        {
            // Returns null for a missing key instead of throwing KeyNotFoundException.
            get => TryGetValue(key, out var value) ? value : null;
            set => base[key] = value;
        }

        /// <summary>
        /// 按字段清单读入扩展内容 XML（根元素 ExtendContent，每个字段一个子元素，文字为值）：
        /// 表格与多选字段的值为 JSON，读成其结构；缺少的字段取默认值
        /// </summary>
        public void InitExtendContent<TField>(IEnumerable<TField> extendFields, string extendContent) where TField : BaseExtendField
        {
            // Only listed fields are kept, so XML elements with no matching field are dropped and
            // will be missing from later ToString output.
            Clear();
            // Blank text gives an empty root, so every field takes its default; malformed XML
            // makes XElement.Parse throw.
            var root = string.IsNullOrWhiteSpace(extendContent) ? new XElement("ExtendContent") : XElement.Parse(extendContent);
            foreach (var field in extendFields ?? Enumerable.Empty<TField>())
            {
                var element = root.Element(field.ExtendFieldName);
                if (element == null)
                {
                    // DefaultValue may be null; ToString later writes it as an empty element.
                    base[field.ExtendFieldName] = field.DefaultValue;
                }
                else if ((field.ExtendFieldType == ExtendFieldType.GridView || field.ExtendFieldType == ExtendFieldType.MultipleSelection)
                    && (element.Value.StartsWith("[") || element.Value.StartsWith("{")))
                {
                    // Example: a MultipleSelection value ["a","b"] becomes a JArray; text not
                    // starting with [ or { stays a string.
                    base[field.ExtendFieldName] = JToken.Parse(element.Value);
                }
                else
                {
                    base[field.ExtendFieldName] = element.Value;
                }
            }
        }

        /// <summary>
        /// 扩展内容 XML
        /// </summary>
        public override string ToString()
        {
            // Keys become element names, so a key that is not a valid XML name makes XElement
            // throw.
            return new XElement("ExtendContent", this.Select(p => new XElement(p.Key,
                p.Value is JToken token ? token.ToString(Formatting.None) : Convert.ToString(p.Value)))).ToString(SaveOptions.DisableFormatting);
        }
    }
}
