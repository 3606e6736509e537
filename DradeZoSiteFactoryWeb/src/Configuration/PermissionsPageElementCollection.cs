using System.Configuration;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.Configuration
{
    /// <summary>
    /// 权限页面列表，按小写的页面名取项。
    /// </summary>
    public sealed class PermissionsPageElementCollection : SecurityCheckPageElementCollection
    {
        public new PermissionsPageElement this[string name]
        {
            get { return base[name] as PermissionsPageElement; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new PermissionsPageElement();
        }
    }
}
