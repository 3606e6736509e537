/*
 * Cuts an article's content down to the page being viewed and records the page count on the
 * ContentPageInfo. The Parameter XML chooses the mode. "auto" slices by character count, using
 * GetSpecialPosition to nudge cut points past tag ends. "manual" splits at [NextPage] markers in
 * ManualPage and builds a page selector from titled markers. Any other mode just strips the
 * markers, and the chosen page from either splitting mode goes through HtmlToXhtml before it is
 * stored back into Content.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.TemplateEngine.Model;


namespace DradeZo.TemplateEngine.Parser
{
    /// <summary>
    /// 内容分页解析
    /// </summary>
    public class ContentPaginationParser
    {
        /// <summary>
        /// 解析内容分页
        /// </summary>
        /// <param name="contentPageInfo"></param>
        public static void TransContentPageLabel(ContentPageInfo contentPageInfo)
        {
            // Empty content is left alone, and PageNum is not touched.
            if (!string.IsNullOrEmpty(contentPageInfo.Content))
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                string pageType;
                int pageSize;
                try
                {
                    // Mode and page size come from attributes of the first node. Any XML error is
                    // rethrown as an XmlException carrying a resource message, without the
                    // original message.
                    xmlDoc.LoadXml(contentPageInfo.Parameter);
                    XmlElement moduleList = (XmlElement)xmlDoc.FirstChild;
                    pageType = XmlManage.GetAttributesValue(moduleList, "mode");
                    pageSize = DataConverter.CLng(XmlManage.GetAttributesValue(moduleList, "pagesize"), 2);
                }
                catch (XmlException)
                {
                    throw new XmlException(ResourceUtilities.FormatString(Properties.Resources.PagerLabel_Parse_Error));
                }

                if (string.Compare(pageType, "auto", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Markers are removed first so they are not counted in the length.
                    contentPageInfo.Content = contentPageInfo.Content.Replace("[NextPage]", string.Empty);
                    int contentLength = contentPageInfo.Content.Length;
                    // The content is split only when the page size is above 100 and the content is
                    // longer than it. Otherwise the whole content stays, with markers removed and
                    // PageNum not set here.
                    if (pageSize > 100 && contentLength > pageSize)
                    {
                        // Ceiling division: 2500 characters with a page size of 1000 give 3 pages.
                        if (contentLength % pageSize == 0)
                        {
                            contentPageInfo.PageNum = contentLength / pageSize;
                        }
                        else
                        {
                            contentPageInfo.PageNum = contentLength / pageSize + 1;
                        }

                        if (contentPageInfo.CurrentPage < 1)  //小于1，置1
                        {
                            contentPageInfo.CurrentPage = 1;
                        }
                        if (contentPageInfo.CurrentPage > contentPageInfo.PageNum)  //当前页大于总页数，置成最后一页
                        {
                            contentPageInfo.CurrentPage = contentPageInfo.PageNum;
                        }
                        int beginPoint;
                        // Later pages start at pageSize*(n-1), moved by GetSpecialPosition past
                        // the end of any tag that point falls inside. With a page size of 1000,
                        // page 2 starts at 1000 or just after it.
                        if (contentPageInfo.CurrentPage == 1)
                        {
                            beginPoint = 0;
                        }
                        else
                        {
                            beginPoint = pageSize * (contentPageInfo.CurrentPage - 1);  //当前页的起始点
                            beginPoint = GetSpecialPosition(contentPageInfo.Content, beginPoint);
                        }
                        int endPoint;
                        // The last page runs to the end. Other pages end at pageSize*n, adjusted
                        // the same way, or at the content length if that is shorter.
                        if (contentPageInfo.CurrentPage == contentPageInfo.PageNum)
                        {
                            endPoint = contentLength;
                        }
                        else
                        {
                            endPoint = pageSize * contentPageInfo.CurrentPage;                          //当前页的结束点
                            endPoint = endPoint > contentLength ? contentLength : GetSpecialPosition(contentPageInfo.Content, endPoint);
                        }
                        // If the start moved past the end, the page is empty rather than a
                        // negative-length Substring.
                        if (endPoint < beginPoint)
                        {
                            endPoint = beginPoint;
                        }

                        contentPageInfo.Content = DradeZo.Framework.Common.SgmlReader.Helper.HtmlToXhtml(contentPageInfo.Content.Substring(beginPoint, endPoint - beginPoint), true);
                    }
                }
                else if (string.Compare(pageType, "manual", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    ManualPage(contentPageInfo);
                }
                else
                {
                    contentPageInfo.Content = contentPageInfo.Content.Replace("[NextPage]", string.Empty);
                }
            }
        }

        /// <summary>
        /// 手动分页
        /// </summary>
        /// <param name="contentPageInfo">模版对象</param>
        private static void ManualPage(ContentPageInfo contentPageInfo)
        {
            // Matches [NextPage] and [NextPage title], with group 1 holding the text up to the
            // first ].
            const string matchStr = @"\[NextPage(.*?)\]";
            Regex regex = new Regex(matchStr, RegexOptions.Compiled);

            // Resource format string; the collected option tags are placed into its {0}.
            string tiltleLabel = Properties.Resources.PagerSelectTag;
            StringBuilder options = new StringBuilder();

            MatchCollection matches = regex.Matches(contentPageInfo.Content);
            // Options are numbered by 1-based marker index and created only for markers with
            // non-blank text, so untitled markers leave gaps in the numbering. The first option
            // links to PageName with "_{$pageid/}" removed, and the others put the index into it.
            // With "a_{$pageid/}.html", marker 1 gives a.html and marker 2 gives a_2.html.
            for (int currentMatchnum = 1; currentMatchnum < matches.Count + 1; currentMatchnum++)
            {
                if (!string.IsNullOrEmpty(matches[currentMatchnum - 1].Groups[1].Value.Trim()))
                {
                    options.Append("<option ");

                    if (contentPageInfo.CurrentPage == currentMatchnum)
                    {
                        options.Append(" selected=\"true\" ");
                    }
                    if (currentMatchnum == 1)
                    {
                        options.Append(" value=\"" + contentPageInfo.PageName.Replace("_{$pageid/}", "") + "\"");
                    }
                    else
                    {
                        options.Append(" value=\"" + contentPageInfo.PageName.Replace("{$pageid/}", currentMatchnum.ToString()) + "\"");
                    }
                    options.Append(">");
                    options.Append(string.Format(Properties.Resources.PagerSelectTag_ItemText, currentMatchnum));
                    options.Append(matches[currentMatchnum - 1].Groups[1].Value);
                    options.Append("</option>");

                }
            }
            if (options.Length > 0)
            {
                tiltleLabel = "<p>" + string.Format(tiltleLabel, options) + "</p>";
            }
            else
            {
                tiltleLabel = string.Empty;
            }

            // No markers means a single page, and the content is kept whole.
            if (matches.Count == 0)//没有分页标签的情况下
            {
                contentPageInfo.PageNum = 1;
            }
            else
            {
                // Titled markers are normalised to plain [NextPage] so that one split handles both
                // kinds. The split yields one more piece than there are markers.
                contentPageInfo.Content = regex.Replace(contentPageInfo.Content, "[NextPage]");
                const string replaceStr = @"\[NextPage\]";
                Regex nextPageRegex = new Regex(replaceStr, RegexOptions.Compiled);
                string[] pages = nextPageRegex.Split(contentPageInfo.Content);
                if (contentPageInfo.CurrentPage < 1)  //小于1，置1
                {
                    contentPageInfo.CurrentPage = 1;
                }
                // Without titles, each piece is a page: "A[NextPage]B" gives 2 pages, and a
                // CurrentPage past the end shows the last piece.
                if (string.IsNullOrEmpty(tiltleLabel))
                {
                    contentPageInfo.PageNum = pages.Length;
                    contentPageInfo.Content = contentPageInfo.CurrentPage <= pages.Length
                                                  ? pages[contentPageInfo.CurrentPage - 1]
                                                  : pages[pages.Length - 1];
                }
                else
                {
                    // With titles, the text before the first marker is dropped and page n is piece
                    // n, headed by the selector. "[NextPage Intro]A[NextPage More]B" splits into
                    // "", "A" and "B", so PageNum is 2 and page 1 shows A.
                    contentPageInfo.PageNum = pages.Length - 1;
                    if (contentPageInfo.CurrentPage < pages.Length)
                    {
                        contentPageInfo.Content = tiltleLabel + pages[contentPageInfo.CurrentPage];
                    }
                    else
                    {
                        contentPageInfo.Content = tiltleLabel + pages[pages.Length - 1];
                    }
                }
            }

            // Every manual-mode result, including the one-page case, goes through XHTML
            // conversion.
            contentPageInfo.Content = DradeZo.Framework.Common.SgmlReader.Helper.HtmlToXhtml(contentPageInfo.Content, true);
        }

        /// <summary>
        /// 遇到br、p、li等断行标签后跳后
        /// </summary>
        /// <param name="content">页面内容</param>
        /// <param name="beginPoint">起始点</param>
        /// <returns></returns>
        private static int GetSpecialPosition(string content, int beginPoint)
        {
            // The pattern is anchored at the start of the remaining text. Group 2 runs up to the
            // last '>' that comes before the first '<', and only its length is used. For "p>Next"
            // the point moves 2 forward; if a '<' comes first, nothing matches and the point is
            // returned unchanged. Callers keep beginPoint within the content length.
            const string expression = @"^(([^<]*>)[^<]{0,100})(?:<p|<img|<br|<li)*";
            const RegexOptions options = RegexOptions.IgnoreCase;
            Regex reg = new Regex(expression, options);
            MatchCollection mc = reg.Matches(content.Substring(beginPoint));
            if (mc.Count > 0)
            {
                return mc[0].Groups[2].Length + beginPoint;
            }

            return beginPoint;
        }
    }
}
