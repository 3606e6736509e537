/*
 * Holds one language choice of the site configuration, serialized to XML as the attributes
 * IsChoice, IsDefault, Value and Text. IsNull is fixed at construction and has only a getter, so
 * XmlSerializer neither writes nor reads it. A deserialized instance therefore always has IsNull
 * false.
 */
using System;
using System.Xml.Serialization;
using System.Web;
using System.Xml;
using System.Xml.Schema;

namespace DradeZo.Framework.Components
{
    [Serializable()]
    public class SiteConfigCulture
    {

        #region Field
        bool m_IsChoice;
        bool m_IsDefault;
        string m_Value;
        string m_Text;
        bool m_IsNull;
        #endregion

        /// <summary>
        /// XmlSerializer needs this parameterless constructor, which leaves every field at its
        /// default.
        /// </summary>
        public SiteConfigCulture()
        {
            
        }
        /// <summary>
        /// Sets only IsNull; the other properties keep their defaults, so Value and Text stay null.
        /// </summary>
        public SiteConfigCulture(bool value)
        {
            m_IsNull=value;
        }
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        /// <summary>
        /// 是否可选
        /// </summary>
        [XmlAttribute("IsChoice")]
        public bool IsChoice
        {
            get { return m_IsChoice; }
            set { m_IsChoice = value; }
        }

        /// <summary>
        /// 是否默认
        /// </summary>
        [XmlAttribute("IsDefault")]
        public bool IsDefault
        {
            get { return m_IsDefault; }
            set { m_IsDefault = value; }
        }

        /// <summary>
        /// 语言ＩＤ
        /// </summary>
        [XmlAttribute("Value")]
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }

        /// <summary>
        /// 语言名称
        /// </summary>
        [XmlAttribute("Text")]
        public string Text
        {
            get { return m_Text; }
            set { m_Text = value; }
        }
    }

}
