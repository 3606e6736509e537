using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using System.Xml.Xsl;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.TemplateEngine.Factory;
using DradeZo.TemplateEngine.Model;

namespace DradeZo.TemplateEngine.Parser
{
    /// <summary>
    /// 自定义标签解析器：按标签库中与标签 id 同名的标签文件，为一个 {PE.Label id="…" …/} 标签取数据
    /// （LabelDataType 选定 IEngineTemplateDataAccess 的方法），再套用标签模板（LabelTemplate：XSLT 或循环模板）。
    /// </summary>
    /// <remarks>
    /// 标签文件：root 下 LabelType、LabelIntro、LabelDataType、LabelSqlString、LabelSqlCount、LabelSqlPage、
    /// LabelDataSource、PageMark、EnabelAjax、LabelTemplate，以及参数 attributes/attribute[@name,@default,@type,@intro]。
    /// 参数 pagesize 大于 0 时分页查询。XSLT 模板的参数就是标签参数，内置静态标签（IInsideStaticLabel）
    /// 以扩展对象在命名空间 InsideStaticLabelNamespace 下可用。循环模板中 {$loop}…{$/loop} 对每条记录重复，
    /// {$字段名/} 为记录的字段值（循环外为第一条记录的），没有这个字段时为同名参数的值。
    /// </remarks>
    public class CustomLabelParser
    {
        /// <summary>
        /// XSLT 模板中内置静态标签的命名空间
        /// </summary>
        public const string InsideStaticLabelNamespace = "urn:DradeZo.TemplateEngine.InsideStaticLabel";

        private const string EmptyData = "<NewDataSet />";
        private static readonly Regex LoopRegex = new Regex(@"\{\$loop\}([\s\S]*?)\{\$\/loop\}", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly Regex FieldRegex = new Regex(@"\{\$([\w\.]+)\/\}", RegexOptions.Compiled);

        private readonly EngineLabelInfo m_LabelInfo;
        private readonly bool m_IsAjax;
        private readonly string m_LabelText;

        /// <summary>
        /// 解析器
        /// </summary>
        /// <param name="labelInfo">标签：OriginalData 为模板中标签的属性，或由 labelText 读出</param>
        /// <param name="isAjax">是否为 Ajax 请求中的解析：是时启用了 Ajax 的标签直接输出，否则输出由 Ajax.aspx 填充的占位</param>
        /// <param name="labelText">模板中写下的标签，如 {PE.Label id="x" /}；为空时用 labelInfo.OriginalData</param>
        public CustomLabelParser(EngineLabelInfo labelInfo, bool isAjax, string labelText)
        {
            m_LabelInfo = labelInfo;
            m_IsAjax = isAjax;
            m_LabelText = labelText;
        }

        /// <summary>
        /// 解析到哪一步，默认 Normal
        /// </summary>
        public ParseType ParseType { get; set; }

        /// <summary>
        /// 取数据的数据访问对象，由使用引擎的程序给出（只读标签定义时不用）
        /// </summary>
        public IEngineTemplateDataAccess DataAccess { get; set; }

        /// <summary>
        /// 解析标签，结果写入 labelInfo.LabelContent
        /// </summary>
        public void Parse()
        {
            if (!string.IsNullOrEmpty(m_LabelText) && !ReadOriginalData())
            {
                return;
            }
            string labelName = m_LabelInfo.OriginalData["id"] ?? string.Empty;
            EngineLabelManageInfo label = TemplateLabelFiles.GetCacheLabelByName(labelName);
            if (label.IsNull)
            {
                SetError(1, ResourceUtilities.FormatString(Properties.Resources.Label_Not_Exists, labelName));
                return;
            }
            ReadDefine(label);
            if (ParseType == ParseType.OnlyLabelInfo)
            {
                m_LabelInfo.LabelContent = new StringBuilder(m_LabelInfo.LabelDefineData["LabelTemplate"]);
                return;
            }
            if (label.EnableAjax && !m_IsAjax && ParseType == ParseType.Normal)
            {
                m_LabelInfo.LabelContent = new StringBuilder(GetAjaxPlaceholder());
                return;
            }
            GetData(labelName);
            if (m_LabelInfo.Error == 0 && ParseType == ParseType.Normal)
            {
                Transform(labelName);
            }
        }

        private bool ReadOriginalData()
        {
            var doc = new XmlDocument { XmlResolver = null };
            try
            {
                doc.LoadXml(EngineUtility.FormatLabel(m_LabelText));
            }
            catch (XmlException ex)
            {
                SetError(1, ResourceUtilities.FormatString(Properties.Resources.Label_Scheme_Error, m_LabelText, ex.Message));
                return false;
            }
            foreach (XmlAttribute attribute in doc.DocumentElement.Attributes)
            {
                m_LabelInfo.OriginalData[attribute.Name] = attribute.Value;
            }
            return true;
        }

        /// <summary>
        /// 标签文件 root 下各元素写入 LabelDefineData，参数按模板中的值或默认值写入 AttributesData 和 AttributesType
        /// </summary>
        private void ReadDefine(EngineLabelManageInfo label)
        {
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(label.Define.ToString());
            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element && node.Name != "attributes")
                {
                    m_LabelInfo.LabelDefineData[node.Name] = node.InnerText;
                }
            }
            foreach (XmlNode node in doc.DocumentElement.SelectNodes("attributes/attribute"))
            {
                string name = XmlManage.GetAttributesValue(node, "name");
                m_LabelInfo.AttributesData[name] = m_LabelInfo.OriginalData[name] ?? XmlManage.GetAttributesValue(node, "default");
                m_LabelInfo.AttributesType[name] = XmlManage.GetAttributesValue(node, "type");
            }
            m_LabelInfo.PageSize = DataConverter.CLng(m_LabelInfo.AttributesData["pagesize"]);
        }

        private void GetData(string labelName)
        {
            string dataType = m_LabelInfo.LabelDefineData["LabelDataType"] ?? string.Empty;
            switch (dataType.ToLowerInvariant())
            {
                case "":
                case "static":
                    m_LabelInfo.LabelContent = new StringBuilder(EmptyData);
                    break;
                case "sqlquery":
                    DataAccess.GetSqlQuery(m_LabelInfo);
                    break;
                case "storequery":
                    DataAccess.GetStoreQuery(m_LabelInfo);
                    break;
                case "outsqlquery":
                    DataAccess.GetOutSqlQuery(m_LabelInfo);
                    break;
                case "xmlquery":
                    DataAccess.GetXmlQuery(m_LabelInfo);
                    break;
                case "olequery":
                    DataAccess.GetOleQuery(m_LabelInfo);
                    break;
                case "odbcquery":
                    DataAccess.GetOdbcQuery(m_LabelInfo);
                    break;
                case "oraclequery":
                    DataAccess.GetOracleQuery(m_LabelInfo);
                    break;
                case "sqlcommand":
                    DataAccess.GetSqlCommand(m_LabelInfo);
                    m_LabelInfo.LabelContent = new StringBuilder(EmptyData);
                    break;
                case "storecommand":
                    DataAccess.GetStoreCommand(m_LabelInfo);
                    if (m_LabelInfo.Error == 0)
                    {
                        m_LabelInfo.LabelContent = new StringBuilder(EmptyData);
                    }
                    break;
                default:
                    SetError(1, ResourceUtilities.FormatString(Properties.Resources.Label_DataType_Error, labelName, dataType));
                    break;
            }
        }

        /// <summary>
        /// 把数据套用标签模板
        /// </summary>
        private void Transform(string labelName)
        {
            string template = m_LabelInfo.LabelDefineData["LabelTemplate"] ?? string.Empty;
            var data = new XmlDocument { XmlResolver = null };
            try
            {
                data.LoadXml(m_LabelInfo.LabelContent.ToString());
                m_LabelInfo.LabelContent = new StringBuilder(template.IndexOf("<xsl:", StringComparison.OrdinalIgnoreCase) >= 0
                                                                 ? TransformXslt(template, data)
                                                                 : TransformLoop(template, data));
            }
            catch (XmlException ex)
            {
                SetError(1, ResourceUtilities.FormatString(Properties.Resources.Label_Template_Error, labelName, ex.Message));
            }
            catch (XsltException ex)
            {
                SetError(1, ResourceUtilities.FormatString(Properties.Resources.Label_Template_Error, labelName, ex.Message));
            }
        }

        private string TransformXslt(string template, XmlDocument data)
        {
            var xslt = new XslCompiledTransform();
            using (XmlReader reader = XmlReader.Create(new StringReader(template)))
            {
                xslt.Load(reader);
            }
            var arguments = new XsltArgumentList();
            foreach (string name in m_LabelInfo.AttributesData.AllKeys)
            {
                arguments.AddParam(name, string.Empty, m_LabelInfo.AttributesData[name] ?? string.Empty);
            }
            arguments.AddExtensionObject(InsideStaticLabelNamespace, ListPaginationParser.InsideStaticLabelObject);
            using (var writer = new StringWriter())
            {
                xslt.Transform(data, arguments, writer);
                return writer.ToString();
            }
        }

        private string TransformLoop(string template, XmlDocument data)
        {
            XmlNodeList rows = data.DocumentElement.SelectNodes("*");
            string html = LoopRegex.Replace(template, match =>
            {
                var builder = new StringBuilder();
                foreach (XmlNode row in rows)
                {
                    builder.Append(FillFields(match.Groups[1].Value, row));
                }
                return builder.ToString();
            });
            return FillFields(html, rows.Count > 0 ? rows[0] : null);
        }

        private string FillFields(string text, XmlNode row)
        {
            return FieldRegex.Replace(text, match =>
            {
                string name = match.Groups[1].Value;
                XmlElement field = row == null ? null : row[name];
                if (field != null)
                {
                    return field.InnerText;
                }
                return m_LabelInfo.AttributesData[name] ?? string.Empty;
            });
        }

        /// <summary>
        /// 启用了 Ajax 的标签：占位的 span 和向 Ajax.aspx 取标签内容的脚本
        /// </summary>
        private string GetAjaxPlaceholder()
        {
            string labelText = m_LabelText;
            if (string.IsNullOrEmpty(labelText))
            {
                var builder = new StringBuilder("{PE.Label");
                foreach (string name in m_LabelInfo.OriginalData.AllKeys)
                {
                    builder.Append(" " + name + "=\"" + DataSecurity.XmlEncode(m_LabelInfo.OriginalData[name]) + "\"");
                }
                labelText = builder.Append(" /}").ToString();
            }
            string spanId = "pe_ajaxlabel_" + Guid.NewGuid().ToString("N");
            string body = "labelbody=" + HttpUtility.UrlEncode(labelText) + "&currentpage=" + m_LabelInfo.Page + "&pagename=" + HttpUtility.UrlEncode(m_LabelInfo.PageName ?? string.Empty);
            return "<span id=\"" + spanId + "\"></span><script type=\"text/javascript\">(function(){var x=new XMLHttpRequest();"
                   + "x.open(\"POST\",\"" + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteInfo.VirtualPath) + "Ajax.aspx\",true);"
                   + "x.setRequestHeader(\"Content-Type\",\"application/x-www-form-urlencoded\");"
                   + "x.onreadystatechange=function(){if(x.readyState==4&&x.status==200){document.getElementById(\"" + spanId + "\").innerHTML=x.responseText;}};"
                   + "x.send(\"" + DataSecurity.ConvertToJavaScript(body) + "\");})();</script>";
        }

        private void SetError(int error, string message)
        {
            m_LabelInfo.Error = error;
            m_LabelInfo.LabelContent = new StringBuilder(message);
        }
    }
}
