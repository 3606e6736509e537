using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.Web.UI
{
    /// <summary>
    /// 站点用户控件的基类：与 BasePage 相同的请求参数、转向、资源文本和提示信息。
    /// </summary>
    public class BaseUserControl : UserControl
    {
        /// <summary>
        /// 站点根的虚拟路径，以 / 结尾
        /// </summary>
        public string BasePath
        {
            get { return BasePage != null ? BasePage.BasePath : System.Web.VirtualPathUtility.AppendTrailingSlash(System.Web.HttpRuntime.AppDomainAppVirtualPath ?? "/"); }
        }

        /// <summary>
        /// 控件是否在后台页面（AdminPage）中
        /// </summary>
        public bool IsAdminManage
        {
            get { return Page is AdminPage; }
        }

        /// <summary>
        /// 是否是网店（PririFen）产品：旧版的 eShop 在升级后就是 PririFen
        /// </summary>
        public static bool IseShop
        {
            get { return DradeZo.Framework.Common.VersionHelper.IsPririFen; }
        }

        private BasePage BasePage
        {
            get { return Page as BasePage; }
        }

        public static int RequestInt32(string queryItem)
        {
            return UI.BasePage.RequestInt32(queryItem);
        }

        public static int RequestInt32(string queryItem, int defaultValue)
        {
            return UI.BasePage.RequestInt32(queryItem, defaultValue);
        }

        public static string RequestString(string queryItem)
        {
            return UI.BasePage.RequestString(queryItem);
        }

        public static string RequestString(string queryItem, string defaultValue)
        {
            return UI.BasePage.RequestString(queryItem, defaultValue);
        }

        public static string RequestStringToLower(string queryItem)
        {
            return UI.BasePage.RequestStringToLower(queryItem);
        }

        public static string RequestStringToLower(string queryItem, string defaultValue)
        {
            return UI.BasePage.RequestStringToLower(queryItem, defaultValue);
        }

        public static void ResponseRedirect(string url)
        {
            UI.BasePage.ResponseRedirect(url);
        }

        public static string AppendUrl(string url)
        {
            return UI.BasePage.AppendUrl(url);
        }

        public static string GetGlobalDynamicPage(string resourceKey)
        {
            return UI.BasePage.GetGlobalDynamicPage(resourceKey);
        }

        public static string EnumToHtml(Enum enumValue)
        {
            return UI.BasePage.EnumToHtml(enumValue);
        }

        public static void SetSelectedIndexByValue(ListControl listControl, string value)
        {
            UI.BasePage.SetSelectedIndexByValue(listControl, value);
        }

        /// <summary>
        /// 在提示页显示错误信息
        /// </summary>
        public static void WriteErrMsg(string errorMessage)
        {
            WriteErrMsg(errorMessage, string.Empty);
        }

        /// <summary>
        /// 在提示页显示错误信息和返回链接
        /// </summary>
        public static void WriteErrMsg(string errorMessage, string returnurl)
        {
            UI.BasePage.TransferMessage(UI.BasePage.ShowErrorPage, "ErrorMessage", errorMessage, returnurl, null, null);
        }

        /// <summary>
        /// 在提示页显示成功信息和返回链接
        /// </summary>
        public static void WriteSuccessMsg(string successMessage, string returnurl)
        {
            UI.BasePage.TransferMessage(UI.BasePage.ShowSuccessPage, "SuccessMessage", successMessage, returnurl, null, null);
        }
    }
}
