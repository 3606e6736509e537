using System.Configuration;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.Configuration
{
    /// <summary>
    /// 需要安全码（sid）的页面，键为小写的应用相对地址加操作，如 "~/user/info/x.aspx?action=delete"。
    /// </summary>
    public sealed class CheckSecurityCodeElement : ConfigurationElement
    {
        [ConfigurationProperty("", IsDefaultCollection = true)]
        public SecurityCheckPageElementCollection Page
        {
            get { return (SecurityCheckPageElementCollection)base[""]; }
        }
    }
}
