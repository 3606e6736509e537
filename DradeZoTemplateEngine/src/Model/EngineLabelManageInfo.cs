/*
 * Holds one template label as read from its XML file: name, type, intro, full definition, template
 * text, last write time and an Ajax flag. String fields start empty and builders start as new
 * empty instances, so a default instance reads as blank values, not null, unless null is assigned.
 * IsNull marks a result that stands for no label, such as a missing or unparsable file, and it is
 * left out of XML serialization.
 */
using System;
using System.Text;
using System.Xml.Serialization;

namespace DradeZo.TemplateEngine.Model
{

    public class EngineLabelManageInfo
    {
        
        private StringBuilder m_Define = new StringBuilder();
        private string m_Intro = string.Empty;
        private string m_Name = string.Empty;
        private StringBuilder m_Template = new StringBuilder();
        private string m_Type = string.Empty;

        public EngineLabelManageInfo() { }
        /// <summary>
        /// Apart from derived types, only this constructor sets IsNull, since its setter is
        /// protected.
        /// </summary>
        public EngineLabelManageInfo(bool value) { IsNull = value; }
        public EngineLabelManageInfo(string name) { m_Name = name; }
        public EngineLabelManageInfo(int id, string name, string type, string intro, DateTime updatetime, bool enabelajax, StringBuilder define, StringBuilder template)
        {
            Id = id;
            m_Name = name;
            m_Type = type;
            // The builders are stored by reference, so later appends by the caller show up in this
            // instance.
            m_Define = define;
            m_Template = template;
            UpdateTime = updatetime;
            m_Intro = intro;
            EnableAjax = enabelajax;
        }

        public int Id { get; set; }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public StringBuilder Define
        {
            get { return m_Define; }
            set { m_Define = value; }
        }

        public StringBuilder Template
        {
            get { return m_Template; }
            set { m_Template = value; }
        }

        public DateTime UpdateTime { get; set; }

        public string Intro
        {
            get { return m_Intro; }
            set { m_Intro = value; }
        }

        public bool EnableAjax { get; set; }

        [XmlIgnore]
        public bool IsNull { get; protected set; }
    }
}
