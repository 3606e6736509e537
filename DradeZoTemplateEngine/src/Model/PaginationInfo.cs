/*
 * Holds the numbers and link patterns of one paged list and renders its pager HTML from a label
 * template. A caller fills in the page count, current page, link patterns and label settings, then
 * calls GetListPage, which wraps the output of GetListPageBody in an element. GetListPageBody
 * loads the template text for LabelId and expands each {$loop}…{$/loop} block into one entry per
 * page. It then fills the single placeholders for the first, previous, current, next and last
 * pages. Page links come from ReplacePageUrlId, and the optional PageOtherSet XML can give
 * individual pages their own title and link.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.TemplateEngine.Model
{
    /// <summary>
    /// 分页对象，负责生成分页代码
    /// </summary>
    public class PaginationInfo
    {
        #region 页面标签相关

        /// <summary>
        /// 标签ID
        /// </summary>
        public string LabelId { get; set; }

        /// <summary>
        /// An empty or null value here makes the getter fall back to "span", so AppendSpan always
        /// has an element name even when a label gives no span attribute.
        /// </summary>
        private string m_PageSpan = string.Empty;
        /// <summary>
        /// 标签装载类型
        /// </summary>
        public string PageSpan
        {
            get
            {
                if (!string.IsNullOrEmpty(m_PageSpan))
                {
                    return m_PageSpan;
                }
                return "span";
            }
            set
            {
                m_PageSpan = value;
            }
        }

        /// <summary>
        /// Same fallback rule as PageSpan: an empty value yields the class name "pagecss".
        /// </summary>
        private string m_PageSpanCss = string.Empty;
        /// <summary>
        /// 标签CSS名称
        /// </summary>
        public string PageSpanCss
        {
            get
            {
                if (!string.IsNullOrEmpty(m_PageSpanCss))
                {
                    return m_PageSpanCss;
                }
                return "pagecss";
            }
            set
            {
                m_PageSpanCss = value;
            }
        }

        /// <summary>
        /// Link pattern for pages, in which {$pageid/} is replaced by the page number. A null value
        /// reads back as an empty string, so the Replace calls in ReplacePageUrlId never run on
        /// null.
        /// </summary>
        private string m_PageName;
        /// <summary>
        /// 分页链接
        /// </summary>
        public string PageName
        {
            get
            {
                return m_PageName ?? string.Empty;
            }
            set
            {
                m_PageName = value;
            }
        }

        /// <summary>
        /// Optional link pattern used only for page 1; when it is empty, page 1 is built from
        /// PageName instead.
        /// </summary>
        private string m_IndexPageName;
        /// <summary>
        /// 首页分页链接
        /// </summary>
        public string IndexPageName
        {
            get
            {
                return m_IndexPageName ?? string.Empty;
            }
            set
            {
                m_IndexPageName = value;
            }
        }

        /// <summary>
        /// 内容列表区别名
        /// </summary>
        public string SpanName { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string UnitName { get; set; }

        #endregion

        #region 分页值相关属性

        /// <summary>
        /// 站点安装目录
        /// </summary>
        public string InstallDir { get; set; }

        /// <summary>
        /// Only written into {$totalpub/} and copied to the template by ListPaginationParser;
        /// PageCount is not derived from it.
        /// </summary>
        private int m_TotalPub = 1;
        /// <summary>
        /// 总记录数
        /// </summary>
        public int TotalPub
        {
            get { return m_TotalPub; }
            set { m_TotalPub = value; }
        }

        /// <summary>
        /// Only written into {$pagesize/}; it plays no part in the page range.
        /// </summary>
        private int m_PageSize = 1;
        /// <summary>
        /// 当前页数量
        /// </summary>
        public int PageSize
        {
            get { return m_PageSize; }
            set { m_PageSize = value; }
        }

        /// <summary>
        /// Also serves as the last page number. A value of 0 or less makes GetListPageBody return
        /// an empty string.
        /// </summary>
        private int m_PageCount = 1;
        /// <summary>
        /// 总页数
        /// </summary>
        public int PageCount
        {
            get { return m_PageCount; }
            set { m_PageCount = value; }
        }

        private int m_CurrentPage = 1;
        /// <summary>
        /// 当前页号
        /// </summary>
        public int CurrentPage
        {
            get
            {
                // Values below 1 are read as 1 in both the getter and the setter, but there is no
                // upper clamp against PageCount.
                if (m_CurrentPage < 1)
                {
                    return 1;
                }
                return m_CurrentPage;
            }
            set
            {
                m_CurrentPage = value >= 1 ? value : 1;
            }
        }

        /// <summary>
        /// 首页页号
        /// </summary>
        public int FirstPage
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// 上一页页号
        /// </summary>
        public int PreviousPage
        {
            get
            {
                // Never goes below page 1: CurrentPage 1 gives 1, and CurrentPage 5 gives 4.
                if (CurrentPage <= FirstPage)
                {
                    return FirstPage;
                }
                return CurrentPage - 1;
            }
        }

        /// <summary>
        /// 下一页页号
        /// </summary>
        public int NextPage
        {
            get
            {
                // Stops at LastPage: with PageCount 10, CurrentPage 10 gives 10 and CurrentPage 4
                // gives 5. If PageCount is 0, this returns 0.
                if (CurrentPage >= LastPage)
                {
                    return LastPage;
                }
                return CurrentPage + 1;
            }
        }

        /// <summary>
        /// 尾页页号
        /// </summary>
        public int LastPage
        {
            get
            {
                return PageCount;
            }
        }


        /// <summary>
        /// 当前页链接
        /// </summary>
        public string CurrentPageUrl
        {
            get
            {
                // Each link property passes its page number through ReplacePageUrlId, so page 1
                // always gets the index form of the link.
                return ReplacePageUrlId(CurrentPage);
            }
        }

        /// <summary>
        /// 首页链接
        /// </summary>
        public string FirstPageUrl
        {
            get
            {
                return ReplacePageUrlId(FirstPage);
            }
        }

        /// <summary>
        /// 上一页链接
        /// </summary>
        public string PreviousPageUrl
        {
            get
            {
                return ReplacePageUrlId(PreviousPage);
            }
        }

        /// <summary>
        ///  下一页链接
        /// </summary>
        public string NextPageUrl
        {
            get
            {
                return ReplacePageUrlId(NextPage);
            }
        }

        /// <summary>
        /// 尾页链接
        /// </summary>
        public string LastPageUrl
        {
            get
            {
                return ReplacePageUrlId(LastPage);
            }
        }

        /// <summary>
        /// XML of the form
        /// &lt;pageset&gt;&lt;item&gt;&lt;title/&gt;&lt;url/&gt;&lt;/item&gt;…&lt;/pageset&gt;,
        /// where the nth item gives page n its own title and link. GetListPageBody ignores
        /// malformed XML.
        /// </summary>
        private string m_PageOtherSet = string.Empty;
        /// <summary>
        /// 分页的其它配置
        /// </summary>
        public string PageOtherSet
        {
            get
            {
                return m_PageOtherSet;
            }
            set
            {
                m_PageOtherSet = value;
            }
        }

        /// <summary>
        /// 是否为主分页
        /// </summary>
        public bool IsMainPage { get; set; }

        /// <summary>
        /// 是否为动态页面
        /// </summary>
        public bool IsDynamicPage { get; set; }


        #endregion


        /// <summary>
        /// 拼接Span标签
        /// </summary>
        public string GetListPage()
        {
            // The wrapper element is emitted even when the body is empty, for example when LabelId
            // is not set.
            return AppendSpan(GetListPageBody());
        }

        /// <summary>
        /// 获取分页体
        /// </summary>
        public string GetListPageBody()
        {
            if (string.IsNullOrEmpty(LabelId))
            {
                return string.Empty;
            }


            if (PageCount > 0)
            {
                #region 设置默认值

                // Default links computed from the pattern; the per-page scan further down may
                // replace them with links from PageOtherSet.
                string firstUrl = FirstPageUrl;
                string prvUrl = PreviousPageUrl;
                string currentUrl = CurrentPageUrl;
                string nextUrl = NextPageUrl;
                string finalUrl = LastPageUrl;

                // Default titles, which are likewise replaced by PageOtherSet titles when an item
                // exists for that page.
                string firstTitle = "首页";
                string prvTitle = "上一页";
                string currentTitle = "当前页";
                string nextTitle = "下一页";
                string finalTitle = "尾页";

                #endregion

                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, loading PageOtherSet or the loop attributes never fetches
                // external DTDs or entities.
                xmlDoc.XmlResolver = null;

                // Template text looked up by LabelId; if it is empty, none of the steps below run
                // and an empty string is returned.
                StringBuilder sbHolder = new StringBuilder(TemplateLabelFiles.GetPagerLabelTemplate(LabelId));
                if (!string.IsNullOrEmpty(sbHolder.ToString()))
                {

                    XmlNodeList pageNodeList = null;
                    bool isExistSpecialPage = false;
                    int specialPageCount = 0;
                    // A parse error leaves isExistSpecialPage false and specialPageCount 0, so
                    // every page falls back to its number and generated link.
                    if (!string.IsNullOrEmpty(PageOtherSet))
                    {
                        try
                        {
                            xmlDoc.LoadXml(PageOtherSet);
                            pageNodeList = xmlDoc.SelectNodes("pageset/item");
                            if (pageNodeList != null)
                            {
                                specialPageCount = pageNodeList.Count;
                            }

                            isExistSpecialPage = true;
                        }
                        catch (XmlException)
                        {
                        }
                    }

                    // Page range for loop blocks: 1 to PageCount, widened to the number of
                    // PageOtherSet items if there are more. For example, PageCount 3 with 5 items
                    // lists pages 1 to 5. endTitleNum keeps this full bound for the title scan and
                    // the {$nexttitle/} check even after a window narrows beginNum and endNum.
                    int beginNum = 1;
                    int endNum = PageCount;
                    if (specialPageCount > endNum)
                    {
                        endNum = specialPageCount;
                    }
                    int endTitleNum = endNum;
                    // These replacements run before loop matching, so loop bodies already contain
                    // their values. {$spanname/} receives LabelId, not SpanName.
                    sbHolder.Replace("{$pagename/}", PageName).Replace("{$sourcename/}", SpanName).Replace("{$spanname/}", LabelId);
                    // Group 1 holds the attribute text after {$loop, and group 3 holds the body
                    // before {$/loop}. The lazy quantifiers make each block end at its nearest
                    // closing tag. Matches are taken from the text as it stands here.
                    MatchCollection bodyMathces = Regex.Matches(sbHolder.ToString(), @"\{\$loop(([\s\S])*?)\}(([\s\S])*?)\{\$\/loop\}", RegexOptions.Compiled);
                    foreach (Match tmpSM in bodyMathces)
                    {
                        string loopBody = tmpSM.Groups[3].Value;
                        int loopRange = 0;
                        // The attributes are parsed by wrapping them in an empty XML element, so
                        // they must be valid XML attributes such as range="3". If they are not,
                        // the whole body becomes the error message from resources.
                        if (!string.IsNullOrEmpty(tmpSM.Groups[1].Value))
                        {
                            string labelTag = "<loopbody " + tmpSM.Groups[1].Value + "/>";
                            try
                            {
                                xmlDoc.LoadXml(labelTag);
                                XmlElement loopNode = (XmlElement)xmlDoc.FirstChild;
                                loopRange = DataConverter.CLng(XmlManage.GetAttributesValue(loopNode, "range"));
                            }
                            catch (XmlException ex)
                            {
                                return ResourceUtilities.FormatString(Properties.Resources.PagerLabel_LoopDefine_Error, LabelId, ex.Message);
                            }
                        }

                        // Parts are separated by $$$: the first part is used for ordinary pages,
                        // and the last part is used for the current page when there are at least
                        // two. With "A$$$B" the current page renders B and all other pages render
                        // A; with no $$$, every page uses the whole body.
                        string[] matchesText = loopBody.Split(new string[] { "$$$" }, StringSplitOptions.None);

                        // Windowing applies only when range is positive and the pages do not all
                        // fit into 2*range+1 slots. With range 2 and PageCount 10, CurrentPage 2
                        // shows pages 1-5, CurrentPage 6 shows 4-8, and CurrentPage 9 shows 6-10.
                        if (loopRange > 0 && PageCount > loopRange * 2 + 1)
                        {
                            //当总页数大于分布区域的时候
                            if (CurrentPage > loopRange + 1)
                            {
                                if (CurrentPage >= PageCount - loopRange)
                                {
                                    beginNum = PageCount - loopRange * 2;
                                    endNum = PageCount;
                                }
                                else
                                {
                                    beginNum = CurrentPage - loopRange;
                                    endNum = CurrentPage + loopRange;
                                }

                            }
                            else
                            {
                                endNum = loopRange * 2 + 1;
                            }
                        }


                        StringBuilder newPartSb = new StringBuilder();

                        string thisPageUrl = string.Empty;
                        string thisPageTitle = string.Empty;

                        // Each page in the range gets one copy of the chosen part, with {$pageid/}
                        // set to the page number.
                        for (int loopi = beginNum; loopi <= endNum; loopi++)
                        {
                            string currentNewPart;
                            if (CurrentPage == loopi && matchesText.Length > 1)
                            {
                                currentNewPart = matchesText[matchesText.Length - 1].Replace("{$pageid/}", Convert.ToString(loopi));
                            }
                            else
                            {
                                currentNewPart = matchesText[0].Replace("{$pageid/}", Convert.ToString(loopi));
                            }

                            // Pages covered by a PageOtherSet item take its title and url. If
                            // there are several title or url children, the last one wins because
                            // each foreach overwrites the value. An empty title or url falls back
                            // to the page number or to ReplacePageUrlId.
                            if (loopi <= specialPageCount)
                            {
                                thisPageUrl = string.Empty;
                                thisPageTitle = string.Empty;
                                if (isExistSpecialPage)
                                {
                                    foreach (XmlNode nodeUrl in pageNodeList[loopi - 1].SelectNodes("title"))
                                    {
                                        thisPageTitle = nodeUrl.InnerText;
                                    }
                                    foreach (XmlNode nodeUrl in pageNodeList[loopi - 1].SelectNodes("url"))
                                    {
                                        thisPageUrl = nodeUrl.InnerText;
                                    }
                                }

                                if (!string.IsNullOrEmpty(currentNewPart))
                                {
                                    if (!string.IsNullOrEmpty(thisPageTitle))
                                    {
                                        currentNewPart = currentNewPart.Replace("{$pagetitle/}", thisPageTitle);
                                    }
                                    else
                                    {
                                        currentNewPart = currentNewPart.Replace("{$pagetitle/}", Convert.ToString(loopi));
                                    }

                                    if (!string.IsNullOrEmpty(thisPageUrl))
                                    {
                                        currentNewPart = currentNewPart.Replace("{$pageurl/}", thisPageUrl);
                                    }
                                    else
                                    {
                                        currentNewPart = currentNewPart.Replace("{$pageurl/}", ReplacePageUrlId(loopi));
                                    }
                                }
                            }
                            else if (!string.IsNullOrEmpty(currentNewPart))
                            {
                                // Pages beyond the PageOtherSet items use their number as the
                                // title and the generated link.
                                currentNewPart = currentNewPart.Replace("{$pagetitle/}", Convert.ToString(loopi));
                                currentNewPart = currentNewPart.Replace("{$pageurl/}", ReplacePageUrlId(loopi));
                            }


                            newPartSb.Append(currentNewPart);
                        }

                        // A second pass runs over all pages up to endTitleNum, not just the
                        // window, to pick the PageOtherSet titles and links for the first,
                        // previous, current, next and last placeholders. With CurrentPage 3 and
                        // items for pages 1-5, prvTitle comes from item 2 and nextTitle from item
                        // 4. Because this pass sits inside the loop-block foreach, a template with
                        // no {$loop} block keeps the default titles and links.
                        for (int loopi = 1; loopi <= endTitleNum; loopi++)
                        {
                            if (loopi <= specialPageCount)
                            {
                                thisPageUrl = string.Empty;
                                thisPageTitle = string.Empty;
                                if (isExistSpecialPage)
                                {
                                    foreach (XmlNode nodeUrl in pageNodeList[loopi - 1].SelectNodes("title"))
                                    {
                                        thisPageTitle = nodeUrl.InnerText;
                                    }
                                    foreach (XmlNode nodeUrl in pageNodeList[loopi - 1].SelectNodes("url"))
                                    {
                                        thisPageUrl = nodeUrl.InnerText;
                                    }

                                    if (!string.IsNullOrEmpty(thisPageTitle))
                                    {
                                        if (loopi == 1)
                                        {
                                            firstTitle = thisPageTitle;
                                        }
                                        if (loopi == CurrentPage - 1)
                                        {
                                            prvTitle = thisPageTitle;
                                        }
                                        if (loopi == CurrentPage)
                                        {
                                            currentTitle = thisPageTitle;
                                        }

                                        if (loopi == CurrentPage + 1)
                                        {
                                            nextTitle = thisPageTitle;
                                        }
                                        // The last title comes from the item at endTitleNum, which
                                        // lies past PageCount when there are more items than
                                        // pages.
                                        if (loopi == endTitleNum)
                                        {
                                            finalTitle = thisPageTitle;
                                        }
                                    }

                                    if (!string.IsNullOrEmpty(thisPageUrl))
                                    {
                                        if (loopi == 1)
                                        {
                                            firstUrl = thisPageUrl;
                                        }
                                        if (loopi == CurrentPage - 1)
                                        {
                                            prvUrl = thisPageUrl;
                                        }
                                        if (loopi == CurrentPage)
                                        {
                                            currentUrl = thisPageUrl;
                                        }

                                        if (loopi == CurrentPage + 1)
                                        {
                                            nextUrl = thisPageUrl;
                                        }
                                        if (loopi == endTitleNum)
                                        {
                                            finalUrl = thisPageUrl;
                                        }
                                    }
                                }
                            }
                        }


                        // Replaces every occurrence of the block's exact text, so identical blocks
                        // are all filled with this result.
                        sbHolder.Replace(tmpSM.ToString(), newPartSb.ToString());
                    }

                    // Single-value placeholders are filled only when PageName is set; otherwise
                    // they stay in the output as written.
                    if (!string.IsNullOrEmpty(PageName))
                    {
                        sbHolder.Replace("{$prvid/}", PreviousPage.ToString());
                        sbHolder.Replace("{$currentid/}", CurrentPage.ToString());
                        sbHolder.Replace("{$nextid/}", NextPage.ToString());
                        sbHolder.Replace("{$endid/}", LastPage.ToString());
                        sbHolder.Replace("{$totalpub/}", TotalPub.ToString());
                        sbHolder.Replace("{$pagesize/}", PageSize.ToString());
                        sbHolder.Replace("{$unitname/}", UnitName);
                        sbHolder.Replace("{$installdir/}", InstallDir);
                        sbHolder.Replace("{$originurl/}", PageName);
                        sbHolder.Replace("{$firsttitle/}", firstTitle);

                        // The previous title is blank on page 1, and the next title is blank once
                        // CurrentPage reaches endTitleNum. {$prvurl/} and {$nexturl/} are still
                        // filled in either case.
                        if (CurrentPage > 1)
                        {
                            sbHolder.Replace("{$prvtitle/}", prvTitle);
                        }
                        else
                        {
                            sbHolder.Replace("{$prvtitle/}", string.Empty);
                        }

                        sbHolder.Replace("{$currenttitle/}", currentTitle);

                        if (CurrentPage < endTitleNum)
                        {
                            sbHolder.Replace("{$nexttitle/}", nextTitle);
                        }
                        else
                        {
                            sbHolder.Replace("{$nexttitle/}", string.Empty);
                        }
                        sbHolder.Replace("{$endtitle/}", finalTitle);
                        sbHolder.Replace("{$firsturl/}", firstUrl);
                        sbHolder.Replace("{$prvurl/}", prvUrl);
                        sbHolder.Replace("{$currenturl/}", currentUrl);
                        sbHolder.Replace("{$nexturl/}", nextUrl);
                        sbHolder.Replace("{$endurl/}", finalUrl);
                    }
                }
                return sbHolder.ToString();

            }
            return string.Empty;
        }

        /// <summary>
        /// For page 1, the {$pageid/} token is removed together with a leading "_", "?page=" or
        /// "&amp;page=", from IndexPageName or from PageName when IndexPageName is empty. Every
        /// other page substitutes its number. With PageName "list_{$pageid/}.html", page 1 gives
        /// "list.html" and page 3 gives "list_3.html". A token with any other prefix is left in the
        /// page 1 link.
        /// </summary>
        private string ReplacePageUrlId(int pageId)
        {
            string relUrl;
            if (pageId == 1)
            {
                if (string.IsNullOrEmpty(IndexPageName))
                {
                    relUrl = PageName.Replace("_{$pageid/}", "").Replace("?page={$pageid/}", "").Replace("&page={$pageid/}", "");
                }
                else
                {
                    relUrl = IndexPageName.Replace("_{$pageid/}", "").Replace("?page={$pageid/}", "").Replace("&page={$pageid/}", "");
                }
            }
            else
            {
                relUrl = PageName.Replace("{$pageid/}", pageId.ToString());
            }
            return relUrl;
        }

        private string AppendSpan(string body)
        {
            // The element name is PageSpan, the class is PageSpanCss, and the id is a fixed prefix
            // followed by SpanName, so SpanName "news" gives an id ending in "_news".
            return string.Format("<{0} id=\"pe100_page_{1}\" class=\"{2}\">{3}</{0}>", PageSpan, SpanName, PageSpanCss, body);
        }
    }
}
