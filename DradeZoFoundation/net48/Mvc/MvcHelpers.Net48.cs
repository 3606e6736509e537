using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 编辑页的状态
    /// </summary>
    public enum EditState
    {
        Create,
        Modify,
        Editable,
        Details
    }

    /// <summary>
    /// 下拉项
    /// </summary>
    public static class SelectListExtensions
    {
        /// <summary>
        /// 实体的下拉项：text 为文字，value 为值，selected 为是否选中
        /// </summary>
        public static IEnumerable<SelectListItem> BuildList<T, TValue>(this IEnumerable<T> source, Func<T, string> text, Func<T, TValue> value, Func<T, bool> selected = null)
        {
            return (source ?? Enumerable.Empty<T>()).ToList().Select(item => new SelectListItem
            {
                Text = text(item),
                Value = Convert.ToString(value(item)),
                Selected = selected != null && selected(item)
            }).ToList();
        }
    }

    /// <summary>
    /// 请求中临时修改属性元数据（显示、隐藏、必填等）：设置放在 HttpContext.Items 中，以属性的键存放，
    /// 元数据提供程序（<see cref="DynamicModelMetadataProvider"/>）读取
    /// </summary>
    public static class DynamicMetadataHelper
    {
        public const string KeyPrefix = "DynamicMetadata:";

        public static string GetMetadataKeyForProperty<TModel, TProperty>(Expression<Func<TModel, TProperty>> expression)
        {
            return GetMetadataKey(typeof(TModel), ExpressionHelper.GetExpressionText(expression));
        }

        public static string GetMetadataKey(Type modelType, string propertyName)
        {
            return KeyPrefix + modelType.FullName + "." + propertyName;
        }

        /// <summary>
        /// 请求中给属性注入的设置；没有时为 null
        /// </summary>
        public static DynamicPropertySetting GetSetting(Type modelType, string propertyName)
        {
            return HttpContext.Current?.Items[GetMetadataKey(modelType, propertyName)] as DynamicPropertySetting;
        }
    }

    /// <summary>
    /// 模块的显示名称
    /// </summary>
    public static class DynamicSettingModelProperty
    {
        /// <summary>
        /// 各模块自定义的显示名称（模块名 → 名称）
        /// </summary>
        public static Dictionary<string, string> ModuleDisplayNames { get; } = new Dictionary<string, string>();

        /// <summary>
        /// 模块的显示名称；没有自定义时为 defaultName
        /// </summary>
        public static string ModuleDisplayName(string moduleName, string defaultName)
        {
            return ModuleDisplayNames.TryGetValue(moduleName, out string name) && !string.IsNullOrEmpty(name) ? name : defaultName;
        }
    }

    /// <summary>
    /// 后台地址
    /// </summary>
    public static class UrlHelperExtensions
    {
        public const string AdminPrefix = "Admin";

        public static string AdminAction(this UrlHelper url, string action)
        {
            return AdminAction(url, action, null, null, false);
        }

        public static string AdminAction(this UrlHelper url, string action, bool absolute)
        {
            return AdminAction(url, action, null, null, absolute);
        }

        public static string AdminAction(this UrlHelper url, string action, object routeValues, bool absolute = false)
        {
            return AdminAction(url, action, null, routeValues, absolute);
        }

        /// <summary>
        /// 后台的 /Admin/{区域}/{控制器}/{操作}?参数；区域与控制器缺省为当前的；absolute 为 true 时带协议与主机
        /// </summary>
        public static string AdminAction(this UrlHelper url, string action, string controller, object routeValues = null, bool absolute = false)
        {
            var values = new RouteValueDictionary(routeValues);
            var ambient = url.RequestContext.RouteData;
            object area = values.ContainsKey("area") ? values["area"] : ambient.DataTokens["area"] ?? ambient.Values["area"];
            values.Remove("area");
            controller = controller ?? ambient.Values["controller"] as string;
            string path = url.Content("~/" + AdminPrefix + "/" + area + "/" + controller + "/" + action);
            string query = string.Join("&", values.Where(v => v.Value != null).Select(v => Uri.EscapeDataString(v.Key) + "=" + Uri.EscapeDataString(Convert.ToString(v.Value))));
            string result = query.Length > 0 ? path + "?" + query : path;
            if (absolute)
            {
                Uri request = url.RequestContext.HttpContext.Request.Url;
                result = request.Scheme + "://" + request.Authority + result;
            }
            return result;
        }
    }

    /// <summary>
    /// 分页信息
    /// </summary>
    public class PageModel
    {
        public int DataCount { get; set; }

        public int PageSize { get; set; }

        public int PageIndex { get; set; }

        public int PageCount => PageSize > 0 ? (DataCount + PageSize - 1) / PageSize : 0;
    }

    /// <summary>
    /// 把分页信息交给页面的分页控件（HttpContext.Items）
    /// </summary>
    public static class PagerHelper
    {
        public const string ItemKey = "DradeZo.PageModel";

        public static void AddPageModelToHttpContext(PageModel page)
        {
            HttpContext.Current.Items[ItemKey] = page;
        }
    }
}
