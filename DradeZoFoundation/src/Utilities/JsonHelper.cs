using Newtonsoft.Json;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// JSON 序列化
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// 序列化；indented 为 true 时缩进
        /// </summary>
        public static string SerializeObject(this object value, bool indented = true)
        {
            return JsonConvert.SerializeObject(value, indented ? Formatting.Indented : Formatting.None);
        }
    }
}
