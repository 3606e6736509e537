/*
 * Parses one data-source label written with braces instead of angle brackets and checks that it
 * has an id and a datasource attribute. The caller sets Attributes to a collection, calls
 * Initialize, then reads IsValid and ErrorMessage. Id and Datasource read the lowercased attribute
 * names that Initialize fills in.
 */
using System;
using System.Collections.Specialized;
using System.Xml;

namespace DradeZo.TemplateEngine.Parser
{
    public class DatasourceLabelElement
    {
        private readonly string m_OriginalString;

        public DatasourceLabelElement(string originalString)
        {
            m_OriginalString = originalString;
        }

        public string OriginalString
        {
            get { return m_OriginalString; }
        }

        /// <summary>
        /// 属性集合
        /// </summary>
        public NameValueCollection Attributes { get; set; }

        /// <summary>
        /// 该标签的ID属性
        /// </summary>
        public string Id
        {
            get { return Attributes == null ? string.Empty : Attributes["id"]; }
        }

        /// <summary>
        /// 该标签的数据源属性
        /// </summary>
        public string Datasource
        {
            get { return Attributes == null ? string.Empty : Attributes["datasource"]; }
        }

        /// <summary>
        /// 该标签是否有效
        /// </summary>
        public bool IsValid { get; set; }

        /// <summary>
        /// 该标签错误消息
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Validation stops at the first problem, in this order: malformed XML, missing id, missing
        /// datasource. For example, "{ds id="n1" datasource="news"/}" parses to id=n1 and
        /// datasource=news and ends valid. Without datasource, it ends invalid with the
        /// DataSource_Not_Set_DataSource message.
        /// </summary>
        public void Initialize()
        {
            // Reset first so that every early return leaves the element invalid.
            IsValid = false;
            string reLabel = m_OriginalString.Replace("{", "<").Replace("}", ">");

            //取出属性
            var xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.LoadXml(reLabel);
                XmlNode root = xmlDoc.FirstChild;
                foreach (XmlAttribute attribute in root.Attributes)
                {
                    // Keys are lowercased, so ID and id both land on "id" and the later one wins.
                    // The collection is filled in place, not replaced, so it must already be set.
                    Attributes[attribute.Name.ToLower()] = attribute.Value;
                }
            }
            catch (XmlException ex)
            {
                ErrorMessage = ResourceUtilities.FormatString(Properties.Resources.DataSource_Scheme_Error,
                                                              m_OriginalString, ex.Message);
                return;
            }

            if (String.IsNullOrEmpty(Id))
            {
                ErrorMessage = ResourceUtilities.FormatString(Properties.Resources.DataSource_Not_Set_Id,
                                                              m_OriginalString);
                return;
            }
            if (String.IsNullOrEmpty(Datasource))
            {
                ErrorMessage = ResourceUtilities.FormatString(Properties.Resources.DataSource_Not_Set_DataSource,
                                                              m_OriginalString);
                return;
            }
            IsValid = true;
        }
    }
}
