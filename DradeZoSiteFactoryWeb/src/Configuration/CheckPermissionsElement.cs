using System.Configuration;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.Configuration
{
    /// <summary>
    /// 页面访问权限：列出的页面要有其操作代码的权限；未列出的页面在 Include 模式下不能访问，
    /// 在 Exclude 模式下可以访问。
    /// </summary>
    public sealed class CheckPermissionsElement : ConfigurationElement
    {
        [ConfigurationProperty("mode", DefaultValue = PageModuleMode.Exclude)]
        public PageModuleMode Mode
        {
            get { return (PageModuleMode)base["mode"]; }
            set { base["mode"] = value; }
        }

        [ConfigurationProperty("", IsDefaultCollection = true)]
        public PermissionsPageElementCollection Page
        {
            get { return (PermissionsPageElementCollection)base[""]; }
        }
    }
}
