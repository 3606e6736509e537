/*
 * Represents one rewrite rule read from configuration. The required name attribute is the
 * element's key. Every other attribute on the element is captured into a dictionary during
 * deserialization, so GetAttribute can return its value, or the caller's default when the
 * attribute is missing.
 */
using System.Collections.Generic;
using System.Configuration;

namespace DradeZo.Framework.UrlRewriter.Configuration
{
    /// <summary>
    /// 一条重写规则：name 为规则名，其余属性（如 virtualUrl、destinationUrl）由 GetAttribute 读取
    /// </summary>
    public class RewriteSettings : ConfigurationElement
    {
        private readonly Dictionary<string, string> m_Attributes = new Dictionary<string, string>();

        /// <summary>
        /// 规则名
        /// </summary>
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name
        {
            get { return (string)this["name"]; }
        }

        /// <summary>
        /// 规则的属性值；没有此属性时为 defaultValue
        /// </summary>
        public string GetAttribute(string attributeName, string defaultValue)
        {
            string value;
            return m_Attributes.TryGetValue(attributeName, out value) ? value : defaultValue;
        }

        protected override bool OnDeserializeUnrecognizedAttribute(string name, string value)
        {
            // Returning true marks the attribute as handled, so any attribute other than name is
            // stored here instead of making deserialization fail.
            m_Attributes[name] = value;
            return true;
        }
    }
}
