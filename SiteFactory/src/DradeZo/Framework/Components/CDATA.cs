using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 配置文件中以 CDATA 节保存的文本，如打印模板和邮件模板。
    /// </summary>
    [Serializable]
    public class CDATA : IXmlSerializable
    {
        private string m_Text;

        public CDATA()
        {
        }

        public CDATA(string text)
        {
            m_Text = text;
        }

        public static explicit operator CDATA(string text)
        {
            return new CDATA(text);
        }

        public static explicit operator string(CDATA cdata)
        {
            return cdata == null ? null : cdata.m_Text;
        }

        /// <summary>
        /// 替换文本中的字符串，返回替换后的文本。
        /// </summary>
        public string Replace(string oldValue, string newValue)
        {
            return ToString().Replace(oldValue, newValue);
        }

        public override string ToString()
        {
            return m_Text ?? string.Empty;
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            m_Text = reader.ReadElementContentAsString();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteCData(m_Text ?? string.Empty);
        }
    }
}
