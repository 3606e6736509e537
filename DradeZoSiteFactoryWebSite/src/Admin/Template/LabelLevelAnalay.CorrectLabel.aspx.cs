/*
 * Reads the template file named by the "name" request value from the site's template folder and
 * finds its {PE.Label}, {PE.DataSource} and {PE.Field} tags. It lists each tag in outxmltext as a
 * quoted, comma-ended entry of the form "level.index.childCount.flag.type|||name". Page_Load
 * checks the name and calls InitPage, which reads the file and then calls RexLabel and
 * RexDataSourceLabel; both append to the same builder and enlarge m_TemplateHight. RexLabel also
 * widens m_TemplateWidth as nesting deepens. GetLabelContent turns one tag into an EngineLabelInfo
 * through CustomLabelParser so that nested labels can be found.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.TemplateEngine;
using DradeZo.TemplateEngine.Model;
using DradeZo.TemplateEngine.Parser;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    public class LabelLevelAnalay : AdminPage
    {
        /// <summary>
        /// IgnoreCase lets "{pe.label" match as well as "{PE.Label".
        /// </summary>
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Compiled;

        /// <summary>
        /// Each consumed character must not be followed by "{PE", so a match runs lazily to the
        /// first "/}" but never across the opening of another tag.
        /// </summary>
        private static readonly Regex CommonLabelRegex = new Regex(@"{PE\.Label([\s\S](?!{PE))*?\/}", Options);
        private static readonly Regex DatasourceLabelRegex = new Regex(@"{PE\.DataSource([\s\S](?!{PE))*?\/}", Options);
        private static readonly Regex FieldLabelRegex = new Regex(@"{PE\.Field([\s\S](?!{PE))*?\/}", Options);
        /// <summary>
        /// Matches a "/" and then characters up to the first ".", with no further "/" in between;
        /// for "Default/Index.html" the first match is "/Index.", which becomes "Index" in
        /// Page_Load.
        /// </summary>
        private static readonly Regex GetTemplateNameRegex = new Regex(@"\/([\s\S](?!\/))*?\.", Options);
        /// <summary>
        /// Shared output of both scans; InitPage clears it before they append.
        /// </summary>
        public StringBuilder outxmltext = new StringBuilder(string.Empty);

        private string m_TemplateName;

        public string out_TemplateName;

        /// <summary>
        /// Starts at 100 and grows by 25 for every entry listed.
        /// </summary>
        public int m_TemplateHight = 100;

        /// <summary>
        /// ***Table Width***
        /// </summary>
        public int m_TemplateWidth;

        protected ExtendedSiteMapPath SmpNavigator;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_TemplateName = RequestString("name");
            if (string.IsNullOrEmpty(m_TemplateName))
            {
                ResponseRedirect("Template.aspx");
            }
            else
            {
                InitPage();
            }
            var m = GetTemplateNameRegex.Matches(m_TemplateName);
            out_TemplateName = m[0].Value.Replace("/", string.Empty).Replace(".", string.Empty);
            // Keeps a floor of 830; a width of 195 becomes 830, while 811 stays because 811 + 20
            // is not below 830.
            if (m_TemplateWidth + 20 < 830)
            {
                m_TemplateWidth = 830;
            }
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        protected void InitPage()
        {
            string templatebody = string.Empty;
            string arg = Request.PhysicalApplicationPath + SiteConfig.SiteOption.TemplateDir + m_TemplateName;
            // Turns every "/" into "\" so the relative template name joins the physical path.
            arg = arg.Replace(@"/", @"\");
            // The file is read only on the first request; on a postback templatebody stays empty,
            // so the builder is cleared and nothing is listed.
            if (!Page.IsPostBack)
            {
                try
                {
                    templatebody = FileSystemObject.ReadFile(arg);
                }
                catch (FileNotFoundException)
                {
                    WriteErrMsg("文件未找到", ViewState["UrlReferrer"].ToString());
                }
                catch (UnauthorizedAccessException)
                {
                    WriteErrMsg("<li>读取文件失败！检查您的服务器是否给模板文件夹写入权限。</li>",
                                ViewState["UrlReferrer"].ToString());
                }
            }
            outxmltext.Remove(0, outxmltext.Length);
            if (!string.IsNullOrEmpty(templatebody))
            {
                // Top-level labels start at level 0; nesting is followed by recursion in RexLabel.
                RexLabel(templatebody, 0);
                RexDataSourceLabel(templatebody);
            }
        }

        /// <summary>
        /// 获取模板中的公共标签
        /// </summary>
        /// <param name="templatebody"></param>
        public void RexLabel(string templatebody, int baselevel)
        {
            var xmldoc = new XmlDocument { XmlResolver = null };
            var labelMatchs = CommonLabelRegex.Matches(templatebody);
            for (int i = 0; i < labelMatchs.Count; i++)
            {
                // Height grows before parsing, so a tag that fails below still adds 25.
                m_TemplateHight += 25;
                EngineLabelInfo label = GetLabelContent(labelMatchs[i].Value);
                // Nested labels are counted in the parsed label content, not in the raw tag text.
                var labelMatchs2 = CommonLabelRegex.Matches(label.LabelContent.ToString());
                string formatlabel = EngineUtility.FormatLabel(labelMatchs[i].Value);
                try
                {
                    xmldoc.LoadXml(formatlabel);
                    XmlNode root = xmldoc.FirstChild;
                    outxmltext.Append("\"");
                    // The entry reads level.index.nestedCount.EnabelAjax.LabelDataType; for
                    // example, the second label at level 0 with three nested labels gives
                    // "0.1.3…", followed by its id cut to 28 characters.
                    outxmltext.Append(baselevel + "." + i + "." + labelMatchs2.Count);
                    outxmltext.Append("." + label.LabelDefineData["EnabelAjax"]);
                    outxmltext.Append("." + label.LabelDefineData["LabelDataType"]);
                    outxmltext.Append("|||" + StringHelper.SubString(XmlManage.GetAttributesValue(root, "id").Trim(), 28, string.Empty) + "\",");
                }
                catch (XmlException)
                {
                    // A malformed tag ends the scan at this level, so later labels in the same
                    // body are not listed.
                    break;
                }
                if (labelMatchs2.Count > 0)
                {
                    // Width grows only when the next depth needs more room; the first nesting at
                    // level 0 gives 195 > 0, so the width becomes 195, and a first nesting at
                    // level 1 gives 390 > 195, so it becomes 390.
                    if ((baselevel + 1)*195 > m_TemplateWidth)
                    {
                        m_TemplateWidth += 195;
                    }
                    RexLabel(label.LabelContent.ToString(), baselevel + 1);
                }
            }
        }

        /// <summary>
        /// 获取标签内容
        /// </summary>
        /// <param name="getlabel">XML文本</param>
        /// <returns></returns>
        protected EngineLabelInfo GetLabelContent(string getlabel)
        {
            var labelinfo = new EngineLabelInfo
                                {
                                    RootPath = string.Empty,
                                    PageName = string.Empty,
                                    Page = 1
                                };
            // An empty tag returns the default info with Page 1 and empty paths, without parsing.
            if (string.IsNullOrEmpty(getlabel))
            {
                return labelinfo;
            }
            // Braces become angle brackets so the tag can load as an XML element whose attributes
            // are copied into OriginalData.
            getlabel = getlabel.Replace("{", "<").Replace("}", ">");
            var xmldoc = new XmlDocument { XmlResolver = null };
            try
            {
                xmldoc.LoadXml(getlabel);
                XmlNode root = xmldoc.FirstChild;
                foreach (XmlAttribute attrib in root.Attributes)
                {
                    labelinfo.OriginalData[attrib.Name] = attrib.Value;
                }
            }
            catch (XmlException)
            {
                // Input that is not valid XML returns with its attributes only partly collected
                // and skips the parser.
                return labelinfo;
            }
            var customLabelParser = new CustomLabelParser(labelinfo, false, string.Empty)
                                        {
                                            ParseType = ParseType.CorrectLabel
                                        };
            CustomLabelParser parser = customLabelParser;
            // Parsing fills labelinfo in CorrectLabel mode; RexLabel then reads LabelContent and
            // LabelDefineData from it.
            parser.Parse();
            return labelinfo;
        }

        /// <summary>
        /// 获取模板中的数据源标签和字段标签
        /// </summary>
        /// <param name="templatebody"></param>
        public void RexDataSourceLabel(string templatebody)
        {
            var xmldoc = new XmlDocument { XmlResolver = null };
            var xmldoc2 = new XmlDocument { XmlResolver = null };
            var datasourceMatchs = DatasourceLabelRegex.Matches(templatebody);
            var fieldMatchs = FieldLabelRegex.Matches(templatebody);
            for (int i = 0; i < datasourceMatchs.Count; i++)
            {
                int cc = 0;
                var outtext = new StringBuilder();
                string attri = string.Empty;
                string attr1 = string.Empty;
                string attri1 = string.Empty;
                string attr2 = string.Empty;
                m_TemplateHight += 25;
                string formatlabel = EngineUtility.FormatLabel(datasourceMatchs[i].Value);
                try
                {
                    xmldoc.LoadXml(formatlabel);
                    XmlNode root = xmldoc.FirstChild;
                    attri = XmlManage.GetAttributesValue(root, "id");
                    attri1 = XmlManage.GetAttributesValue(root, "datasource");
                }
                catch (XmlException)
                {
                    break;
                }
                // Every field tag in the whole template is parsed again for each data source, and
                // a field's entry is kept when its id equals the data source's id
                // (case-sensitive).
                for (int j = 0; j < fieldMatchs.Count; j++)
                {
                    string fieldtext = EngineUtility.FormatLabel(fieldMatchs[j].Value);
                    try
                    {
                        xmldoc2.LoadXml(fieldtext);
                        XmlNode root = xmldoc2.FirstChild;
                        attr1 = XmlManage.GetAttributesValue(root, "id");
                        attr2 = XmlManage.GetAttributesValue(root, "fieldname");
                    }
                    catch (XmlException)
                    {
                        // A malformed field stops the field scan for this data source, but the
                        // data source entry is still appended below.
                        break;
                    }
                    if (string.Compare(attri, attr1) == 0)
                    {
                        m_TemplateHight += 25;
                        cc++;
                        // j indexes all field tags, not only matches; with fields whose ids are a,
                        // b, a under source "a", the entries are "1.0…" and "1.2…" and cc ends at
                        // 2.
                        outtext.Append("\"1." + j + ".0.False.Field");
                        outtext.Append("|||" + StringHelper.SubString(attr2, 28, string.Empty) + "\",");
                    }
                }
                outxmltext.Append("\"0." + i + "." + cc + ".False.DataSource");
                outxmltext.Append("|||" + StringHelper.SubString(attri1, 28, string.Empty) + "\",");
                // Fields are buffered in outtext so that each data source entry, carrying its
                // field count, comes before its fields.
                outxmltext.Append(outtext);
            }
        }
    }
}
