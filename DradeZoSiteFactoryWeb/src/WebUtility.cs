using System;
using System.Globalization;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.Web
{
    /// <summary>
    /// 页面的公用方法：页面安全码（sid）和全局错误文本。
    /// </summary>
    public static class WebUtility
    {
        /// <summary>
        /// 页面的安全码：页面键（小写的应用相对地址加操作）与当前登录的会员、管理员和站点的
        /// SiteHashCode 的 MD5 的中间 16 位，所以只对同一登录者有效
        /// </summary>
        public static string GetSecurityCode(string pageNameKey)
        {
            PEContext context = PEContext.Current;
            return StringHelper.MD5(pageNameKey + "|" + context.User.UserName + "|" + context.Admin.AdminName + "|" + SiteConfig.SiteOption.SiteHashCode).Substring(8, 16);
        }

        /// <summary>
        /// 在地址（相对当前页面或应用相对）后加上它的安全码参数 sid
        /// </summary>
        public static string AppendSecurityCode(string currenturl)
        {
            string path = currenturl;
            string query = string.Empty;
            int index = currenturl.IndexOf('?');
            if (index >= 0)
            {
                path = currenturl.Substring(0, index);
                query = currenturl.Substring(index + 1);
            }
            string pageNameKey = GetPageNameKey(VirtualPathUtility.Combine(HttpContext.Current.Request.AppRelativeCurrentExecutionFilePath, path), HttpUtility.ParseQueryString(query)["Action"]);
            return currenturl + (index >= 0 ? "&" : "?") + "sid=" + GetSecurityCode(pageNameKey);
        }

        /// <summary>
        /// 页面键：小写的应用相对地址，有操作时加上 "?action=操作"
        /// </summary>
        public static string GetPageNameKey(string appRelativePath, string action)
        {
            string key = VirtualPathUtility.ToAppRelative(appRelativePath);
            if (!string.IsNullOrEmpty(action))
            {
                key += "?action=" + action;
            }
            return key.ToLower(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// 文件类型的图标：basePath 下 Images/FileIcon/扩展名.gif，图标不显示时显示扩展名
        /// </summary>
        public static string GetShowExtension(string extension, string basePath)
        {
            string name = HttpUtility.HtmlAttributeEncode((extension ?? string.Empty).ToLower(CultureInfo.InvariantCulture));
            return "<img src=\"" + basePath + "Images/FileIcon/" + name + ".gif\" alt=\"" + name + "\" border=\"0\" />";
        }

        /// <summary>
        /// 上传文件的显示：缩略图方式（showType 为 1）下的图片显示为 200×120 的图片，其余显示文件类型的图标
        /// </summary>
        public static string GetFileContent(string url, string extension, string basePath, int showType)
        {
            switch ((extension ?? string.Empty).ToLower(CultureInfo.InvariantCulture))
            {
                case "jpg":
                case "jpeg":
                case "jpe":
                case "gif":
                case "png":
                case "bmp":
                    if (showType == 1)
                    {
                        return "<img src=\"" + HttpUtility.HtmlAttributeEncode(url) + "\" width=\"200\" height=\"120\" border=\"0\" />";
                    }
                    break;
            }
            return GetShowExtension(extension, basePath);
        }

        /// <summary>
        /// ErrorMessage 资源中的文本（按当前界面语言），没有时为空字符串
        /// </summary>
        public static string GetGlobalErrorString(string resourceKey)
        {
            return StringHelper.GetGlobalString("ErrorMessage", resourceKey);
        }
    }
}
