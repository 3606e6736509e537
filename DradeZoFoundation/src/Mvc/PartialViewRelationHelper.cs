using System;
using System.IO;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 模板视图的种类：公共视图在 _Common 目录下（其他视图的首段路径为站点标识符），布局视图的文件名以 _Layout 开头
    /// </summary>
    public static class PartialViewRelationHelper
    {
        public static bool IsCommon(string viewPath)
        {
            var path = (viewPath ?? string.Empty).Replace('\\', '/').TrimStart('~', '/');
            return path.StartsWith("_Common/", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsLayout(string viewPath)
        {
            return Path.GetFileName(viewPath ?? string.Empty).StartsWith("_Layout", StringComparison.OrdinalIgnoreCase);
        }
    }
}
