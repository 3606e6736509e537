/*
 * Reads a template file named by the "name" query value and lists the template-engine tags it
 * contains as quoted, comma-terminated entries in outxmltext. Page_Load calls InitPage, which
 * clears the builder and runs RexLabel before RexDataSourceLabel, so label entries always come
 * before data-source entries. RexLabel recurses into each label's parsed content to record nesting
 * depth, while RexDataSourceLabel pairs each DataSource tag with the Field tags that share its id.
 * Both add 25 to m_TemplateHight for each entry.
 */
using System;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.TemplateEngine;
using DradeZo.TemplateEngine.Model;
using DradeZo.TemplateEngine.Parser;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml;
using System.IO;
using DradeZo.TemplateEngine.Tags;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    public partial class LabelLevelAnalay : AdminPage
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Compiled;
        /// <summary>
        /// Matches from "{PE.Label" to the nearest "/}" only where no character in between is
        /// followed by "{PE", so a span that would enclose another PE tag start is not matched as
        /// one label; the DataSource and Field patterns follow the same rule.
        /// </summary>
        private static readonly Regex CommonLabelRegex = new Regex(@"{PE\.Label([\s\S](?!{PE))*?\/}", Options);
        private static readonly Regex DatasourceLabelRegex = new Regex(@"{PE\.DataSource([\s\S](?!{PE))*?\/}", Options);
        private static readonly Regex FieldLabelRegex = new Regex(@"{PE\.Field([\s\S](?!{PE))*?\/}", Options);
        /// <summary>
        /// Picks the file name between a slash and the next dot with no further slash between them;
        /// for "Default/Index.html" it matches "/Index.", which Page_Load strips to "Index".
        /// </summary>
        private static readonly Regex GetTemplateNameRegex = new Regex(@"\/([\s\S](?!\/))*?\.", Options);

        private string m_TemplateName;

        public StringBuilder outxmltext = new StringBuilder(string.Empty);
        public string out_TemplateName;
        public int m_TemplateHight = 100;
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
            MatchCollection gettemplatename = GetTemplateNameRegex.Matches(m_TemplateName);
            out_TemplateName = gettemplatename[0].Value.Replace("/", string.Empty).Replace(".", string.Empty);
            // This runs after InitPage has grown the width and sets a floor of 830: a width of 390
            // becomes 830, while 975 is kept.
            if (m_TemplateWidth + 20 < 830)
            {
                m_TemplateWidth = 830;
            }
        }

        protected void InitPage()
        {
            string templatebody = string.Empty;
            //得到模板文件路径
            string templatefilename = Request.PhysicalApplicationPath + SiteConfig.SiteOption.TemplateDir + m_TemplateName;
            templatefilename = templatefilename.Replace("/", "\\");
            // The file is read only on the first request; on a postback templatebody stays empty,
            // so the builder is cleared and no tags are analysed.
            if (!Page.IsPostBack)
            {
                try
                {
                    templatebody = FileSystemObject.ReadFile(templatefilename);
                }
                catch (FileNotFoundException)
                {
                    WriteErrMsg("文件未找到", ViewState["UrlReferrer"].ToString());
                }
                catch (UnauthorizedAccessException)
                {
                    WriteErrMsg("<li>读取文件失败！检查您的服务器是否给模板文件夹写入权限。</li>", ViewState["UrlReferrer"].ToString());
                }
            }
            outxmltext.Remove(0, outxmltext.Length);
            if (!string.IsNullOrEmpty(templatebody))
            {
                RexLabel(templatebody, 0);  //分析标签
                RexDataSourceLabel(templatebody);  //分析循环标签
            }
        }

        #region 解析标签

        public void RexLabel(string templatebody, int baselevel)
        {
            var getlabelmodel = new TemplateEngine.Model.EngineLabelInfo();
            var doc = new XmlDocument(); //Xml文档对象,用于得标签属性使用
            MatchCollection commonlabel = CommonLabelRegex.Matches(templatebody); //解析出标签Table
            for (int i = 0; i < commonlabel.Count; i++)
            {
                m_TemplateHight += 25;
                getlabelmodel = GetLabelContent(commonlabel[i].Value);  //取得标签资料模型
                // Child labels are searched in the content the parser extracted for this label,
                // not in the template text, and their count goes into the entry below.
                MatchCollection childlabel = CommonLabelRegex.Matches(getlabelmodel.LabelContent.ToString());   //子标签
                string labelformat = EngineUtility.FormatLabel(commonlabel[i].Value);  //格式化标签
                try
                {
                    doc.LoadXml(labelformat);
                    XmlNode xn = doc.FirstChild;
                    outxmltext.Append("\"");
                    // Entry layout is level.index.childCount.ajax.dataType|||id; for example the
                    // third label at depth 0 with one child starts "0.2.1.", followed by its
                    // EnabelAjax and LabelDataType values.
                    outxmltext.Append(baselevel + "." + i + "." + childlabel.Count);
                    outxmltext.Append("." + getlabelmodel.LabelDefineData["EnabelAjax"]);
                    outxmltext.Append("." + getlabelmodel.LabelDefineData["LabelDataType"]);
                    outxmltext.Append("|||" + StringHelper.SubString(XmlManage.GetAttributesValue(xn, "id").Trim(), 28, string.Empty) + "\",");
                }
                catch (XmlException)
                {
                    // A label that does not load as XML ends the loop, so it and every later label
                    // at this level are left out.
                    break;
                }

                if (childlabel.Count > 0)
                {
                    // Width grows by one 195 step only when the child depth exceeds it: from 0, a
                    // depth-1 child raises it to 195, a depth-2 child to 390, and a later depth-1
                    // child changes nothing.
                    if ((baselevel + 1) * 195 > m_TemplateWidth)
                    {
                        m_TemplateWidth += 195;
                    }
                    RexLabel(getlabelmodel.LabelContent.ToString(), baselevel + 1);
                }
            }
        }

        protected EngineLabelInfo GetLabelContent(string getlabel)
        {
            var engineInfo = new EngineLabelInfo() { RootPath = string.Empty, PageName = string.Empty, Page = 1 };

            if (string.IsNullOrEmpty(getlabel))
            {
                return engineInfo;
            }

            //为了迁就label库里开发的标签，暂做的时化替换
            getlabel = getlabel.Replace("{", "<").Replace("}", ">");

            // Turning braces into angle brackets lets the tag load as an XML element, whose
            // attributes are copied into OriginalData before the parser runs.
            var doc = new XmlDocument();
            try
            {
                doc.LoadXml(getlabel);
                XmlNode xn = doc.FirstChild;
                foreach (XmlAttribute attr in xn.Attributes)
                {
                    engineInfo.OriginalData[attr.Name] = attr.Value;
                }
            }
            catch (XmlException)
            {
                return engineInfo;
            }

            // The parser runs in OnlyLabelInfo mode over engineInfo; RexLabel then reads
            // LabelContent and LabelDefineData from the returned object.
            var getLabelParser = new CustomLabelParser(engineInfo, false, string.Empty) { ParseType = ParseType.OnlyLabelInfo };
            getLabelParser.Parse();

            return engineInfo;
        }
        #endregion

        #region 解析循环标签

        public void RexDataSourceLabel(string templatebody)
        {
            var fieldlabel = new XmlDocument();
            var datasourcelabel = new XmlDocument();
            MatchCollection datasourcelabellength = DatasourceLabelRegex.Matches(templatebody); // 解析出循环标签
            MatchCollection fieldlabellength = FieldLabelRegex.Matches(templatebody);
            for (int j = 0; j < datasourcelabellength.Count; j++)
            {
                int Fieldcount = 0;
                // Field entries are buffered here because the data-source entry, which needs their
                // final count, must be written before them.
                var sbchildlableinfo = new StringBuilder();
                string getid = string.Empty, getfield = string.Empty, datasourcefield = string.Empty, getfieldname = string.Empty;
                m_TemplateHight += 25;
                string labelformat = EngineUtility.FormatLabel(datasourcelabellength[j].Value);  //1、格式化标签
                try
                {
                    datasourcelabel.LoadXml(labelformat);
                    XmlNode xn = datasourcelabel.FirstChild;
                    getid = XmlManage.GetAttributesValue(xn, "id");
                    datasourcefield = XmlManage.GetAttributesValue(xn, "datasource");
                }
                catch (XmlException)
                {
                    // A malformed data-source tag stops processing of it and of all later data
                    // sources.
                    break;
                }

                //解析字段标签内容
                for (int ii = 0; ii < fieldlabellength.Count; ii++)
                {
                    string formatlabel = EngineUtility.FormatLabel(fieldlabellength[ii].Value);
                    try
                    {
                        fieldlabel.LoadXml(formatlabel);
                        XmlNode xn = fieldlabel.FirstChild;
                        getfield = XmlManage.GetAttributesValue(xn, "id");
                        getfieldname = XmlManage.GetAttributesValue(xn, "fieldname");
                    }
                    catch (XmlException)
                    {
                        // A malformed field tag stops the field scan for this data source only;
                        // its entry is still written with the fields counted so far.
                        break;
                    }
                    // Fields belong to a data source when their id equals its id, compared
                    // case-sensitively; the entry index ii counts all Field tags in the template,
                    // matching or not.
                    if (string.Compare(getid, getfield) == 0)
                    {
                        m_TemplateHight += 25;
                        Fieldcount++;
                        sbchildlableinfo.Append("\"1." + ii + ".0.False.Field");
                        sbchildlableinfo.Append("|||" + StringHelper.SubString(getfieldname, 28, string.Empty) + "\",");
                    }
                }

                // Example: data source j=0 with matching fields at indexes 0 and 2 yields
                // "0.0.2.False.DataSource|||…" followed by "1.0.0.False.Field|||…" and
                // "1.2.0.False.Field|||…".
                outxmltext.Append("\"0." + j + "." + Fieldcount + ".False.DataSource");
                outxmltext.Append("|||" + StringHelper.SubString(datasourcefield, 28, string.Empty) + "\",");
                outxmltext.Append(sbchildlableinfo);
            }
        }
        #endregion
    }
}
