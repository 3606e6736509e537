/*
 * User control that builds the left-hand tool panel for label and template editing. On every
 * request, OutputPanel chooses which tab panels appear and sets their headers. On first load the
 * control fills the attribute list from the XML at Xmlfilepath, binds the label and pager type
 * dropdowns, and renders unfiltered label and pager lists as clickable divs. Those divs carry
 * outype 1, 2 or 3 for the client cit handler. Later postbacks from the two dropdowns and the
 * search button rebuild only the list they affect.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    public partial class LabelAndTemplateLeftPanel : UserControl
    {
        /// <summary>
        /// Path of the XML file whose attributes fill the attribute tab; it is read only on first
        /// load.
        /// </summary>
        public string Xmlfilepath { get; set; }
        /// <summary>
        /// Action and LabelName are used only in the add-parameter link that is shown when no
        /// attribute exists.
        /// </summary>
        public string Action { get; set; }
        public string LabelName { get; set; }
        /// <summary>
        /// Must be set, because Page_Load calls ToLower on it and a null value throws. Values other
        /// than normal, static or template match no case and leave every panel as declared.
        /// </summary>
        public string OutputPanel { get; set; }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, before the postback check, so the panel layout is applied on
            // postbacks too.
            switch (OutputPanel.ToLower())
            {
                case "normal":
                    //绘制自定义标签面板
                    TabContainer.Width = 220;
                    Standard.Visible = true;
                    Base.Visible = true;
                    Extended.Visible = true;
                    Attribute.Visible = true;

                    Standard.HeaderText = "标准";
                    Base.HeaderText = "基础";
                    Extended.HeaderText = "扩展";
                    Attribute.HeaderText = "属性";
                    break;
                case "static":
                    //绘制静态生成节点面板
                    TabContainer.Width = 225;
                    Attribute.Visible = true;
                    SpreadFunction.Visible = true;
                    ContentLabel.Visible = true;

                    Attribute.HeaderText = "引用属性";
                    SpreadFunction.HeaderText = "扩展函数";
                    ContentLabel.HeaderText = "内容标签";
                    break;
                case "template":
                    //绘制模板面板
                    TabContainer.Width = 252;
                    ContentLabel.Visible = true;
                    PagerLabel.Visible = true;
                    SpreadFunction.Visible = true;
                    DynamicControls.Visible = true;
                    DataSourceField.Visible = true;
                    QuickPositioning.Visible = true;

                    ContentLabel.HeaderText = "内容标签";
                    PagerLabel.HeaderText = "分页标签";
                    SpreadFunction.HeaderText = "固定标签";
                    QuickPositioning.HeaderText = "快速定位";
                    break;
            }
            // The lists and dropdowns are built only here; on postbacks only the event handlers
            // below change them.
            if(!IsPostBack)
            {
                List<LabelAttributeInfo> list = LabelManage.GetAttributeList(Xmlfilepath);
                if (list.Count == 0)
                {
                    attlist.Text = "您尚未添加参数!<a href=\"LabelProperty.aspx?action=" + Action + "&name=" + LabelName + "\">添加参数</a>";
                }
                else
                {
                    // Each attribute becomes a div with outype 3. Its alt text holds the intro, a
                    // &#10 line-break entity and the default value.
                    foreach (LabelAttributeInfo info in LabelManage.GetAttributeList(Xmlfilepath))
                        attlist.Text += "<div onclick=\"cit()\" outype=\"3\" class=\"spanfixdiv\" alt=\"" + info.Intro + "&#10默认值：" + info.DefaultValue + "\">" + info.AttributeName + "</div>";
                }
                
                // The ListItem has only Text set, and ASP.NET then returns that text as its value.
                // Choosing it therefore passes 全部分类 as the type name, not the empty string used
                // for the first build. The same item object is inserted at the top of both
                // dropdowns.
                ListItem li = new ListItem();
                li.Text = "全部分类";

                ContentLabelDropDownList.DataSource = LabelManage.GetLabelTypeList();
                ContentLabelDropDownList.DataTextField = "Name";
                ContentLabelDropDownList.DataValueField = "Name";
                ContentLabelDropDownList.DataBind();
                ContentLabelDropDownList.Items.Insert(0, li);

                PagerLabelDropDownList.DataSource = PagerManage.GetPagerTypeList();
                PagerLabelDropDownList.DataTextField = "Name";
                PagerLabelDropDownList.DataValueField = "Name";
                PagerLabelDropDownList.DataBind();
                PagerLabelDropDownList.Items.Insert(0, li);
                
                // An empty type name gives the unfiltered initial lists.
                BuildLabelList(string.Empty);
                BuildPagerList(string.Empty);
            }
        }

        ///<summary>
        ///绘制自定义标签列表
        ///</summary>
        protected void BuildLabelList(string typename)
        {
            // Cleared first because the loop appends. Each label becomes an outype 1 div whose alt
            // carries its intro.
            LblLabelList.Text = string.Empty;
            foreach (LabelManageInfo info in LabelManage.GetLabelList(typename))
            {
                LblLabelList.Text += "<div onclick=\"cit()\" outype=\"1\" class=\"spanfixdiv\" alt=\"" + info.Intro + "\">" + info.Name + "</div>";
            }
        }
        ///<summary>
        /// 按条件获过滤内容标签
        ///</summary>
        protected void ContentLabelDropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            BuildLabelList(ContentLabelDropDownList.SelectedValue);
        }
        ///<summary>
        ///绘制自定义分页标签列表
        ///</summary>
        protected void BuildPagerList(string typename)
        {
            // Cleared first because the loop appends. Each pager becomes an outype 2 div.
            LblPageList.Text = string.Empty;
            foreach (PagerManageInfo info in PagerManage.GetPagerList(typename))
            {
                LblPageList.Text += "<div onclick=\"cit()\" outype=\"2\" class=\"spanfixdiv\" alt=\"" + info.Intro + "\">" + info.Name + "</div>";
            }
        }
        protected void PagerLabelDropDownList_SelectedIndexChanged(object sender, EventArgs e)
        {
            BuildPagerList(PagerLabelDropDownList.SelectedValue);
        }
        /// <summary>
        /// Searches labels by the text box content through another GetLabelList overload, with 1, 0
        /// and an empty string passed as shown. It replaces the label list but leaves the type
        /// dropdown unchanged.
        /// </summary>
        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            LblLabelList.Text = string.Empty;
            foreach (LabelManageInfo info in LabelManage.GetLabelList(1, 0, LabelSearch.Text, string.Empty))
            {
                LblLabelList.Text += "<div onclick=\"cit()\" outype=\"1\" class=\"spanfixdiv\" alt=\"" + info.Intro + "\">" + info.Name + "</div>";
            }
        }
    }
}
