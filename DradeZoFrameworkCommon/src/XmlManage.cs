using System.Xml;

namespace DradeZo.Framework.Common
{
    /// <summary>
    /// XML 读取。
    /// </summary>
    public static class XmlManage
    {
        /// <summary>
        /// 节点属性的值，节点或属性不存在时为空字符串。
        /// </summary>
        public static string GetAttributesValue(XmlNode node, string attributeName)
        {
            if (node == null || node.Attributes == null)
            {
                return string.Empty;
            }
            XmlAttribute attribute = node.Attributes[attributeName];
            return attribute == null ? string.Empty : attribute.Value;
        }
    }
}
