using System;

namespace DradeZo.SiteFactory.Web.UI
{
    /// <summary>
    /// 标明后台页面所属的左侧菜单控件（ControlPath，站点根下的 .ascx）与页面在菜单中的名称（PageName）
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ControlAttribute : Attribute
    {
        private readonly string m_ControlPath;
        private readonly string m_PageName;

        /// <summary>
        /// 以菜单控件的路径和页面的名称初始化
        /// </summary>
        public ControlAttribute(string controlPath, string pageName)
        {
            m_ControlPath = controlPath;
            m_PageName = pageName;
        }

        /// <summary>
        /// 菜单控件的路径
        /// </summary>
        public string ControlPath
        {
            get { return m_ControlPath; }
        }

        /// <summary>
        /// 页面在菜单中的名称
        /// </summary>
        public string PageName
        {
            get { return m_PageName; }
        }
    }
}
