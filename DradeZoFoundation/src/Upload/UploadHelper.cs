/*
 * Collects the current request's query and form values as path rule parameters, with lower-cased
 * keys.
 */
using System.Collections.Specialized;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 当前请求中的上传参数
    /// </summary>
    public static class UploadHelper
    {
        /// <summary>
        /// 路径规则的参数：请求的查询字符串与表单值
        /// </summary>
        public static NameValueCollection GetUploadRuleKeys()
        {
            var keys = new NameValueCollection();
            var request = HttpContextTemp.Current?.Request;
            // Outside a request the result is empty.
            if (request == null)
            {
                return keys;
            }
            foreach (var pair in request.Query)
            {
                keys[pair.Key.ToLowerInvariant()] = pair.Value.ToString();
            }
            if (request.HasFormContentType)
            {
                foreach (var pair in request.Form)
                {
                    // Form values are set after query values, so a form field replaces a query
                    // value of the same key; keys differing only in case also collapse into one.
                    keys[pair.Key.ToLowerInvariant()] = pair.Value.ToString();
                }
            }
            return keys;
        }
    }
}
