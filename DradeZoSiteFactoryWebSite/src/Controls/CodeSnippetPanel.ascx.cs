/*
 * Builds the insertion panel of a template editor. On first load it fills clickable entries for
 * label attributes, built-in snippets read from an XML config file, stored code snippets, content
 * labels and pager labels, each rendered as a spanfixdiv that calls cit() on click. PanelType
 * decides which sections show and which config classifications are listed, so the host must set
 * it, along with LabelFilePath, Action and LabelName, before Page_Load runs. The category
 * dropdowns and search buttons post back and rebuild only their own list.
 */
namespace DradeZo.SiteFactory.WebSite.Controls
{
    #region

    using System;
    using System.Text;
    using System.Web;
    using System.Xml;
    using DradeZo.SiteFactory.Bll.Templates;
    using DradeZo.SiteFactory.Web.UI;


    #endregion

    public partial class CodeSnippetPanel : BaseUserControl
    {
        public string Action { get; set; }

        public string PanelType { get; set; }

        public string LabelName { get; set; }

        public string LabelFilePath { get; set; }

        /// <summary>
        /// Set by the host page; the getter is protected, so only this control and classes deriving
        /// from it can read the value.
        /// </summary>
        public string TxtTemplateClientID { protected get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            // "Template" shows every section except DivAttribute, and the other three known types
            // show all four; any other value leaves the visibility set in the markup.
            switch (PanelType)
            {
                case "Template":
                    DivPagerLabel.Visible = true;
                    DivContentLabel.Visible = true;
                    DivQuickPositioning.Visible = true;
                    break;
                case "TemplateStatic":
                    DivAttribute.Visible = true;
                    DivPagerLabel.Visible = true;
                    DivContentLabel.Visible = true;
                    DivQuickPositioning.Visible = true;
                    break;
                case "LabelTemplate":
                    DivAttribute.Visible = true;
                    DivPagerLabel.Visible = true;
                    DivContentLabel.Visible = true;
                    DivQuickPositioning.Visible = true;
                    break;
                case "LabelTemplateStatic":
                    DivAttribute.Visible = true;
                    DivPagerLabel.Visible = true;
                    DivContentLabel.Visible = true;
                    DivQuickPositioning.Visible = true;
                    break;
            }

            var builder = new StringBuilder();
            // The include is keyed "jQuery", so it is not added again if that key is already
            // registered on the page.
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("jQuery"))
            {
                //一定要Js内
                Page.ClientScript.RegisterClientScriptInclude("jQuery", ResolveUrl("~/Js/jQuery.pack.js"));
            }
            // These two tags are built on every load but emitted only when the block key below is
            // not yet registered.
            builder.Append("<script src=\"" + BasePath + "JS/ui.core.js\" type=\"text/javascript\"></script>\n");
            builder.Append("<script src=\"" + BasePath + "JS/ui.accordion.js\" type=\"text/javascript\"></script>\n");
            if (!Page.ClientScript.IsClientScriptBlockRegistered("(function($)"))
            {
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "(function($)", builder.ToString());
            }


            // The lists are built only on the first request; on postbacks only the event handlers
            // below rebuild the list they own.
            if (!IsPostBack)
            {
                //添加参数
                if (LabelManage.GetAttributeList(LabelFilePath).Count == 0)
                    attlist.Text = "<div style=\"width:150px;margin:3px auto; color:red;\">您尚未添加参数!" +
                                   "<a href=\"LabelProperty.aspx?action=" + Server.HtmlEncode(HttpUtility.UrlEncode(Action)) + "&name=" + Server.HtmlEncode(HttpUtility.UrlEncode(LabelName)) + "\">添加参数</a></div>";
                else
                    foreach (var labelAttributeInfo in LabelManage.GetAttributeList(LabelFilePath))
                    {
                        // Each attribute becomes an entry tagged outype 3, and its alt joins the
                        // intro and default value with a line-feed character reference so the two
                        // show on separate lines.
                        attlist.Text += "<div onclick=\"cit()\" outype=\"3\" class=\"spanfixdiv\" alt=\"" + Server.HtmlEncode(labelAttributeInfo.Intro) + "&#10默认值：" + Server.HtmlEncode(labelAttributeInfo.DefaultValue) + "\">" + Server.HtmlEncode(labelAttributeInfo.AttributeName) + "</div>";
                    }

                //内置代码块（如导航）
                BuildSysCodeSnippetList();

                //自定义代码块（分类）
                var item = new System.Web.UI.WebControls.ListItem { Text = "全部分类", Value = string.Empty };
                CodeSnippetDropDownList.DataSource = CodeSnippetManage.GetCodeSnippetCategoryList();
                CodeSnippetDropDownList.DataBind();
                // The same "全部分类" item, with an empty value, is put first in all three dropdowns.
                // Choosing it passes an empty category, which is the same filter used for the
                // initial snippet and pager lists.
                CodeSnippetDropDownList.Items.Insert(0, item);
                CodeSnippetDropDownList.AppendDataBoundItems = true;

                BuildCodeSnippetList(string.Empty);

                //内容标签（分类）
                ContentLabelDropDownList.DataSource = LabelManage.GetLabelTypeList();
                ContentLabelDropDownList.DataTextField = "Name";
                ContentLabelDropDownList.DataValueField = "Name";
                ContentLabelDropDownList.DataBind();
                ContentLabelDropDownList.Items.Insert(0, item);

                // The content label list starts filtered to the 列表类 type, while the snippet and
                // pager lists start with an empty filter.
                BuildLabelList("列表类");

                //翻页标签（分类）
                PagerLabelDropDownList.DataSource = PagerManage.GetPagerTypeList();
                PagerLabelDropDownList.DataTextField = "Name";
                PagerLabelDropDownList.DataValueField = "Name";
                PagerLabelDropDownList.DataBind();
                PagerLabelDropDownList.Items.Insert(0, item);

                BuildPagerList(string.Empty);
            }
        }

        /// <summary>
        /// For each root/classification whose second attribute equals PanelType, ignoring case,
        /// this emits an h3 heading from the first attribute and then a div of its codeSnippet
        /// children. These h3/div pairs are the markup the accordion script works on. Attributes
        /// are read by position, so their order in the config file matters.
        /// </summary>
        protected void BuildSysCodeSnippetList()
        {
            var doc = new XmlDocument();
            doc.Load(Server.MapPath("~/Config/CodeSnippetPanel.config"));

            XmlNodeList nodelist = doc.SelectNodes("root/classification");
            var builder = new StringBuilder();

            if (nodelist != null)
            {
                foreach (XmlNode node in nodelist)
                {
                    if (String.Compare(PanelType, node.Attributes[1].Value, true) == 0)
                    {
                        builder.Append("<h3><a href=\"###\">" + node.Attributes[0].Value + "</a></h3>");
                        XmlNodeList codeSnippetNodeList = node.SelectNodes("codeSnippets/codeSnippet");
                        if (codeSnippetNodeList != null)
                        {
                            builder.Append("<div>");
                            foreach (XmlNode m in codeSnippetNodeList)
                            {
                                // The inner text is HTML-encoded into the code attribute. The
                                // third attribute becomes outype, the second the title and the
                                // first the visible text, and these three are written without
                                // encoding.
                                builder.AppendFormat("<div onclick=\"cit()\" class=\"spanfixdiv\" code=\"{0}\" outype=\"{1}\" title=\"{2}\">{3}</div>", Server.HtmlEncode(m.InnerText), m.Attributes[2].Value, m.Attributes[1].Value, m.Attributes[0].Value);
                            }
                            builder.Append("</div>");
                        }
                    }
                }
            }
            SysCodeSnippetList.Text = builder.ToString();
        }

        /// <summary>
        /// An empty category gives the "全部分类" list. Each entry is tagged outype 4 and carries its
        /// encoded content in the code attribute.
        /// </summary>
        protected void BuildCodeSnippetList(string category)
        {
            var builder = new StringBuilder();
            foreach (CodeSnippetInfo info in CodeSnippetManage.GetCodeSnippetList(-1, 0, null, category))
            {
                builder.AppendFormat("<div class=\"spanfixdiv\" outype=\"4\" alt=\"{0}\" onclick=\"cit()\" code=\"{1}\">{2}</div>", Server.HtmlEncode(info.Description), Server.HtmlEncode(info.Content), Server.HtmlEncode(info.Name));
            }
            LblCodeSnippetList.Text = builder.ToString();
        }

        protected void CodeSnippetDropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            BuildCodeSnippetList(CodeSnippetDropDownList.SelectedValue);
        }

        /// <summary>
        /// Search results replace the current snippet list whatever category is selected, and they
        /// are tagged outype 1 instead of 4.
        /// </summary>
        protected void BtnCodeSnippetSearch_Click(object sender, EventArgs e)
        {
            LblCodeSnippetList.Text = String.Empty;
            foreach (var info in CodeSnippetManage.GetCodeSnippetList(1, 0, CodeSnippetSearch.Text, String.Empty))
            {
                LblCodeSnippetList.Text += "<div outype=\"1\" class=\"spanfixdiv\" alt=\"" + Server.HtmlEncode(info.Description) + "\" onclick=\"cit()\" code=\"" + Server.HtmlEncode(info.Content) + "\">" + Server.HtmlEncode(info.Name) + "</div>";
            }
        }

        /// <summary>
        /// Label entries are tagged outype 21 with the intro as title and carry no code attribute.
        /// </summary>
        protected void BuildLabelList(string typename)
        {
            var builder = new StringBuilder();
            foreach (LabelManageInfo info in LabelManage.GetLabelList(typename))
            {
                builder.AppendFormat("<div onclick=\"cit()\" class=\"spanfixdiv\" outype=\"21\" title=\"{0}\">{1}</div>", Server.HtmlEncode(info.Intro), Server.HtmlEncode(info.Name));
            }
            LblLabelList.Text = builder.ToString();
        }

        protected void ContentLabelDropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            BuildLabelList(ContentLabelDropDownList.SelectedValue);
        }

        /// <summary>
        /// Search results put the intro in alt instead of title and keep outype 21.
        /// </summary>
        protected void BtnLabelSearch_Click(object sender, EventArgs e)
        {
            LblLabelList.Text = String.Empty;
            foreach (var info in LabelManage.GetLabelList(1, 0, LabelSearch.Text, String.Empty))
            {
                LblLabelList.Text += "<div onclick=\"cit()\" outype=\"21\" class=\"spanfixdiv\" alt=\"" + Server.HtmlEncode(info.Intro) + "\">" + Server.HtmlEncode(info.Name) + "</div>";
            }
        }

        /// <summary>
        /// Clears the list, then appends one outype 22 entry for each pager of the given type. An
        /// empty typename comes from the "全部分类" entry.
        /// </summary>
        protected void BuildPagerList(string typename)
        {
            LblPageList.Text = string.Empty;
            foreach (var info in PagerManage.GetPagerList(typename))
            {
                LblPageList.Text += "<div onclick=\"cit()\" outype=\"22\" class=\"spanfixdiv\" alt=\"" + Server.HtmlEncode(info.Intro) + "\">" + Server.HtmlEncode(info.Name) + "</div>";
            }
        }

        protected void PagerLabelDropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            BuildPagerList(PagerLabelDropDownList.SelectedValue);
        }
    }
}
