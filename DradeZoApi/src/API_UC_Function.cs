using System.Collections;
using System.Globalization;
using System.Xml;

namespace DradeZo.Api
{
    /// <summary>
    /// 用户中心应答的解析
    /// </summary>
    public static class API_UC_Function
    {
        /// <summary>
        /// 把序列化的数组 &lt;root&gt;&lt;item id="键"&gt;值&lt;/item&gt;…&lt;/root&gt; 读成 Hashtable：
        /// 键为整数时以 int 为键，否则以字符串为键；值为嵌套的 item 时为嵌套的 Hashtable
        /// </summary>
        public static Hashtable xml_unserialize(string xml)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            return ReadItems(doc.DocumentElement);
        }

        private static Hashtable ReadItems(XmlNode parent)
        {
            var table = new Hashtable();
            foreach (XmlNode item in parent.SelectNodes("item"))
            {
                string id = item.Attributes["id"] == null ? string.Empty : item.Attributes["id"].Value;
                int index;
                object key = int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out index) ? (object)index : id;
                table[key] = item.SelectSingleNode("item") != null ? (object)ReadItems(item) : item.InnerText;
            }
            return table;
        }
    }
}
