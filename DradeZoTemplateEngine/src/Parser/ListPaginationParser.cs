/*
 * Replaces each {PE.Page …/} label in a template with the pager HTML of the PaginationInfo that
 * its datasource attribute names. Each label is loaded as XML, and its id, unitname, span and
 * class attributes and the site's install path are copied onto the matching PaginationInfo before
 * GetListPage renders it. A main pagination also passes its page count and total onto the
 * template. Labels with an unknown datasource are removed, and labels that fail to parse are
 * replaced by an error message.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;

using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.TemplateEngine.Model;
using DradeZo.TemplateEngine.Factory;

namespace DradeZo.TemplateEngine.Parser
{
    /// <summary>
    /// 列表页面分页标签解析器
    /// </summary>
    public class ListPaginationParser
    {
        /// <summary>
        /// 静态内置标签对象
        /// </summary>
        public static IInsideStaticLabel InsideStaticLabelObject
        {
            get
            {
                // On a cache miss, the object is created by reflection from the assembly that holds
                // Bll.Templates (the site builds it with the engine into one assembly) and stored in
                // SiteCache under this key.
                IInsideStaticLabel insideStaticLabel = SiteCache.Get("CK_Label_LabelTransform_InsideStaticLabelObject") as IInsideStaticLabel;
                if (insideStaticLabel == null)
                {
                    var assembly = typeof(ListPaginationParser).Assembly;
                    insideStaticLabel = (IInsideStaticLabel)assembly.CreateInstance("DradeZo.SiteFactory.Bll.Templates.InsideStaticLabel");
                    SiteCache.Insert("CK_Label_LabelTransform_InsideStaticLabelObject", insideStaticLabel, 17280);
                }
                return insideStaticLabel;
            }
        }

        /// <summary>
        /// Runs from {PE.Page to the nearest /} and fails if another {PE starts in between, so one
        /// match never spans two labels. Case is ignored.
        /// </summary>
        private static readonly Regex ListPageLabelRegex = new Regex(@"{PE\.Page([\s\S](?!{PE))*?\/}", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private const RegexOptions Options = RegexOptions.Compiled | RegexOptions.IgnoreCase;

        /// <summary>
        /// 解析标签
        /// </summary>
        /// <param name="templateInfo">模版</param>
        /// <param name="pageList">页面列表</param>
        public static void Parse(TemplateInfo templateInfo, IDictionary<string, PaginationInfo> pageList)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            var mc = ListPageLabelRegex.Matches(templateInfo.TemplateContent);
            foreach (Match match in mc)
            {
                try
                {
                    // A parse failure replaces every copy of the label with the error text, and
                    // processing moves on to the next label.
                    xmlDoc.LoadXml(EngineUtility.FormatLabel(match.Value));
                }
                catch (XmlException ex)
                {
                    templateInfo.TemplateContent = templateInfo.TemplateContent.Replace(match.ToString(), 
                        ResourceUtilities.FormatString(Properties.Resources.PagerLabel_Error, match.Value, ex.Message));
                    continue;
                }

                XmlElement ctlNode = (XmlElement)xmlDoc.FirstChild;

                #region 参数获取

                // The lookup uses the lower-cased, trimmed attribute value.
                string dataSource = XmlManage.GetAttributesValue(ctlNode, "datasource").ToLower().Trim();
                if (pageList.ContainsKey(dataSource))
                {
                    var pageItem = pageList[dataSource];
                    pageItem.LabelId = XmlManage.GetAttributesValue(ctlNode, "id");
                    pageItem.UnitName = XmlManage.GetAttributesValue(ctlNode, "unitname");
                    // An empty span or class falls back to the defaults in PaginationInfo.
                    pageItem.PageSpan = XmlManage.GetAttributesValue(ctlNode, "span");
                    pageItem.PageSpanCss = XmlManage.GetAttributesValue(ctlNode, "class");

                    // With sub-domains, the full site URL with a trailing slash is used;
                    // otherwise, the virtual path is used.
                    if (templateInfo.EnableSubDomain)
                    {
                        pageItem.InstallDir = VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteInfo.SiteUrl);
                    }
                    else
                    {
                        pageItem.InstallDir = SiteConfig.SiteInfo.VirtualPath;
                    }

                    string labelContent = pageItem.GetListPage();
                    templateInfo.TemplateContent = templateInfo.TemplateContent.Replace(match.Value, labelContent);

                    // Only a main pagination that has pages sets the template's totals. If several
                    // are main, the last one processed wins.
                    if (pageItem.PageCount > 0 && pageItem.IsMainPage)
                    {
                        templateInfo.PageNum = pageItem.PageCount;
                        templateInfo.TotalPub = pageItem.TotalPub;
                    }
                }
                #endregion

                // Removes labels whose datasource is not in pageList. For matched labels the text
                // is already gone, so this changes nothing.
                templateInfo.TemplateContent = templateInfo.TemplateContent.Replace(match.Value, string.Empty);

            }
        }
    }
}
