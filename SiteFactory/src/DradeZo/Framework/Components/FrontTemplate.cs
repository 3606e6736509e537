/*
 * Holds one front-end template entry as a Key/Value pair written as XML attributes.
 */
using System;


using System.Xml.Serialization;


namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 前台模板路径、目录。
    /// </summary>
    [Serializable]
    public class FrontTemplate
    {
        string m_Key;

        string m_Value;

        bool m_IsNull;

        public FrontTemplate()
        {
        }

        public FrontTemplate(bool value)
        {
            m_IsNull = value;
        }


        /// <summary>
        /// Only the bool constructor sets this. Because it is read-only, XmlSerializer neither
        /// writes nor restores it, so deserialized entries report false.
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        [XmlAttribute("Key")]
        public string Key
        {
            get { return m_Key; }
            set { m_Key = value; }
        }
        /// <summary>
        ///  值
        /// </summary>
        [XmlAttribute("Value")]
        public string Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }
}
