using System.Configuration;
using System.Globalization;

#pragma warning disable 1591
namespace DradeZo.SiteFactory.Web.Configuration
{
    /// <summary>
    /// 页面列表（"page" 子元素），按小写的页面名取项，没有时为 null。
    /// </summary>
    public class SecurityCheckPageElementCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override string ElementName
        {
            get { return "page"; }
        }

        public SecurityCheckPageElement this[string name]
        {
            get { return BaseGet(name.ToLower(CultureInfo.InvariantCulture)) as SecurityCheckPageElement; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new SecurityCheckPageElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((SecurityCheckPageElement)element).Name.ToLower(CultureInfo.InvariantCulture);
        }
    }
}
