using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DradeZo.Foundation.Compatible;
using DradeZo.Infrastructure.ExtendMold;

namespace DradeZo.Modules.ContentManage
{
    /// <summary>
    /// 把扩展字段值绑定为扩展内容 XML（根元素 ExtendContent，每个字段一个子元素）
    /// </summary>
    public static class ExtendContentBinder
    {
        /// <summary>
        /// 从当前请求的表单读取各扩展字段的值（表单项名为字段名，多个值以逗号连接），生成扩展内容
        /// </summary>
        public static string ExtendContentBind(IEnumerable<BaseExtendField> extendFields)
        {
            return FixedExtendContentBind(GetExtendContentDictionary(extendFields));
        }

        /// <summary>
        /// 从给定的值字典（键为字段名，不区分大小写）生成扩展内容；字典中没有的字段取默认值
        /// </summary>
        public static string ExtendContentBind(IEnumerable<BaseExtendField> extendFields, IDictionary<string, string> values)
        {
            var lookup = new Dictionary<string, string>(values ?? new Dictionary<string, string>(), System.StringComparer.OrdinalIgnoreCase);
            return FixedExtendContentBind(extendFields.ToDictionary(f => f.ExtendFieldName,
                f => lookup.TryGetValue(f.ExtendFieldName, out var value) ? value : f.DefaultValue));
        }

        /// <summary>
        /// 从当前请求的表单读取各扩展字段的值（字段名 → 值）
        /// </summary>
        public static Dictionary<string, string> GetExtendContentDictionary(IEnumerable<BaseExtendField> extendFields)
        {
            var request = HttpContextTemp.Current?.Request;
            var form = request != null && request.HasFormContentType ? request.Form : null;
            var dictionary = new Dictionary<string, string>();
            foreach (var field in extendFields)
            {
                dictionary[field.ExtendFieldName] = form != null && form.TryGetValue(field.ExtendFieldName, out var value) ? value.ToString() : field.DefaultValue;
            }
            return dictionary;
        }

        /// <summary>
        /// 由字段名 → 值生成扩展内容 XML
        /// </summary>
        public static string FixedExtendContentBind(Dictionary<string, string> extendContentDictionary)
        {
            return new XElement("ExtendContent", extendContentDictionary.Select(p => new XElement(p.Key, p.Value ?? string.Empty))).ToString(SaveOptions.DisableFormatting);
        }
    }
}
