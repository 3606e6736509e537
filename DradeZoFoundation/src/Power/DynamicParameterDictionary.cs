using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DradeZo.Foundation.Power
{
    /// <summary>
    /// 模板标签的参数对象转为字典
    /// </summary>
    public static class DynamicParameterDictionary
    {
        /// <summary>
        /// 匿名对象（或字典）的属性转为不分大小写的字典；null 为空字典
        /// </summary>
        public static Dictionary<string, object> GetParameterDictionary(this object parameters)
        {
            var result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            if (parameters is IDictionary<string, object> dictionary)
            {
                foreach (var pair in dictionary)
                {
                    result[pair.Key] = pair.Value;
                }
                return result;
            }
            if (parameters != null)
            {
                foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(parameters))
                {
                    result[property.Name] = property.GetValue(parameters);
                }
            }
            return result;
        }
    }
}
