/*
 * Defines a configuration section whose rewrites element holds a collection of rules. The
 * collection creates a RewriteSettings for each entry and keys it by its Name, so two entries with
 * the same name count as the same element.
 */
using System.Configuration;

namespace DradeZo.Framework.UrlRewriter.Configuration
{
    /// <summary>
    /// 地址重写的配置节：rewrites 中每个 add 是一条规则
    /// </summary>
    public class UrlRewriteSection : ConfigurationSection
    {
        /// <summary>
        /// 重写规则
        /// </summary>
        [ConfigurationProperty("rewrites")]
        public RewriteSettingsCollection Rewrites
        {
            get { return (RewriteSettingsCollection)this["rewrites"]; }
        }
    }

    /// <summary>
    /// 重写规则的集合，以规则名区分
    /// </summary>
    public class RewriteSettingsCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new RewriteSettings();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((RewriteSettings)element).Name;
        }
    }
}
