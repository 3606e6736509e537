using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 扩展字段的值（字段名 → 值）
    /// </summary>
    public class ExtendContent : Dictionary<string, object>
    {
        public ExtendContent() : base(StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// 取值；没有该字段时为 null
        /// </summary>
        public new object this[string key]
        {
            get => TryGetValue(key, out var value) ? value : null;
            set => base[key] = value;
        }

        /// <summary>
        /// 按字段清单读入 JSON：每个字段一个值，多选与表格字段为其 JSON 结构，缺少的字段取默认值
        /// </summary>
        public void InitExtendContent<TField>(IEnumerable<TField> extendFields, string extendContent) where TField : BaseExtendField
        {
            Clear();
            var values = string.IsNullOrWhiteSpace(extendContent) ? new JObject() : JObject.Parse(extendContent);
            foreach (var field in extendFields ?? Enumerable.Empty<TField>())
            {
                var token = values.GetValue(field.ExtendFieldName, StringComparison.OrdinalIgnoreCase);
                if (token == null || token.Type == JTokenType.Null)
                {
                    base[field.ExtendFieldName] = field.DefaultValue;
                }
                else if (token.Type == JTokenType.Array || token.Type == JTokenType.Object)
                {
                    base[field.ExtendFieldName] = token.ToObject<object>();
                }
                else
                {
                    base[field.ExtendFieldName] = ((JValue)token).Value;
                }
            }
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
