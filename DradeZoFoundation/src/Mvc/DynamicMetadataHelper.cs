using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 本次请求中覆盖某字段元数据的设置在 HttpContext.Items 中的键
    /// </summary>
    public static class DynamicMetadataHelper
    {
        public static string GetMetadataKey(Type modelType, string propertyName)
        {
            return "DynamicMetadata::" + modelType.FullName + "." + propertyName;
        }
    }
}
