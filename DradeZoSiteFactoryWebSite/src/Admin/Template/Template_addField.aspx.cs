/*
 * Lets an admin choose one of the data-source labels found in a template and see the field names
 * that label's definition declares. On first load BindDataSourceLabelList parses the label tags
 * passed in the match query value into ddlDataSource items of the form name(id=n). When the
 * selection changes, the label is fetched by name through LabelManage, the block between its
 * FieldTipsStart and FieldTipsEnd comments is parsed as XML, and each element name becomes an item
 * in listfield. Errors and notices go to lblMsg, which Page_Load blanks on every request.
 */
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    public class Template_AddField : AdminPage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Panel pnlContent;
        protected DropDownList ddlDataSource;
        protected ListBox listfield;
        protected ExtendedLabel lblMsg;
        protected TextBox nodata;
        protected HtmlInputButton btnAdd;

        #region Page_Load


        protected void Page_Load(object sender, EventArgs e)
        {

            // Blanking here means the += in the selection handler only collects messages from the
            // current request.
            lblMsg.Text = "";
            lblMsg.Visible = true;
            if (!Page.IsPostBack)
            {
                BindDataSourceLabelList();
            }
        }

        #endregion
        /// <summary>
        /// 绑定数据源标签列表
        /// </summary>
        protected void BindDataSourceLabelList()
        {
            string match = RequestString("match");

            if (!string.IsNullOrEmpty(match))
            {
                // Lowercasing before parsing makes element and attribute names, and their values,
                // lowercase, so the id and datasource lookups below only need lowercase names.
                match = string.Format("<root>{0}</root>", match.ToLower());
                // Braces stand in for angle brackets in the query value: {label id="3"
                // datasource="news"/} becomes <label id="3" datasource="news"/> inside <root>.
                match = match.Replace("{", "<").Replace("}", ">");
                XmlDocument KeywordsXmldoc = new XmlDocument();
                // A null resolver keeps the parser from fetching external resources such as DTDs
                // named in the input.
                KeywordsXmldoc.XmlResolver = null;
                try
                {
                    KeywordsXmldoc.LoadXml(match);
                }
                catch (XmlException ex)
                {
                    // Malformed input shows the encoded parser message and stops before any item
                    // is added to ddlDataSource.
                    lblMsg.Text = HttpUtility.HtmlEncode(ex.Message);
                    return;
                }
                XmlNodeList nodelist = KeywordsXmldoc.SelectNodes("root/*");
                foreach (XmlNode curNode in nodelist)
                {
                    // Elements missing either attribute are skipped; the example above yields the
                    // text news(id=3) with the value 3.
                    if (curNode.Attributes["id"] != null && curNode.Attributes["datasource"] != null)
                    {
                        ListItem li = new ListItem(curNode.Attributes["datasource"].InnerText + "(id=" + curNode.Attributes["id"].InnerText + ")",
                            curNode.Attributes["id"].InnerText);
                        ddlDataSource.Items.Add(li);
                    }
                }
            }
            else
            {
                // With no match value, the content panel and the add button are hidden and only
                // the message shows.
                pnlContent.Visible = false;
                lblMsg.Visible = true;
                btnAdd.Visible = false;
                lblMsg.Text = "模板中搜索不到数据源标签";
            }
        }

        /// <summary>
        /// 数据源改变
        /// </summary>
        protected void ddlDataSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!ddlDataSource.SelectedValue.Equals("-1", StringComparison.OrdinalIgnoreCase))
            {
                // Takes the text before "(id=", so news(id=3) gives news; every item that
                // BindDataSourceLabelList adds carries this suffix.
                string LabelName = ddlDataSource.SelectedItem.Text.Substring(0, ddlDataSource.SelectedItem.Text.IndexOf("(id="));
                LabelManageInfo label = LabelManage.GetLabelByName(LabelName);
                if (!label.IsNull)
                {

                    // Singleline lets the patterns cross line breaks, and because they are greedy
                    // the match runs from the first FieldTipsStart comment to the last
                    // FieldTipsEnd comment in the definition.
                    Regex regex = new Regex(@"<!--.*FieldTipsStart.*-->(.+)<!--.*FieldTipsEnd.*-->", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                    Match match = regex.Match(label.Define.ToString());
                    if (match.Success && match.Groups.Count > 0)
                    {
                        string fieldMatch = match.Groups[0].Value;
                        fieldMatch = string.Format("<root>{0}</root>", fieldMatch);
                        XmlDocument fieldXmlDoc = new XmlDocument();
                        fieldXmlDoc.XmlResolver = null;
                        try
                        {
                            fieldXmlDoc.LoadXml(fieldMatch);
                            // Clearing after a successful parse but before adding keeps the first
                            // listfield item and replaces the rest with this label's fields.
                            ClearFieldsItem();
                            XmlNodeList nodelist = fieldXmlDoc.SelectNodes("root/*");
                            if (nodelist != null && nodelist.Count != 0)
                            {
                                foreach (XmlNode curNode in nodelist)
                                {
                                    // Only the element name is used, so <title/> adds title;
                                    // attributes and content are ignored.
                                    ListItem li = new ListItem(curNode.Name, curNode.Name);
                                    listfield.Items.Add(li);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure while parsing or filling shows the exception text and
                            // trims listfield back to its first item.
                            lblMsg.Visible = true;
                            lblMsg.Text = ex.Message;
                            ClearFieldsItem();
                        }
                    }
                    else
                    {
                        // When the definition has no tips block, the text of the nodata box is
                        // shown instead.
                        lblMsg.Text = nodata.Text;
                        ClearFieldsItem();
                        return;
                    }

                }
                else
                {
                    // The message is appended rather than replaced, with the label name
                    // HTML-encoded.
                    lblMsg.Text += "找不到标签:" + string.Format("{0}<br/>", HttpUtility.HtmlEncode(LabelName));
                    ClearFieldsItem();
                    return;
                }

            }
            else
            {
                // Choosing the item valued "-1" trims the field list down to its first item.
                ClearFieldsItem();
            }
        }

        /// <summary>
        /// 清空字段
        /// </summary>
        private void ClearFieldsItem()
        {

            // Keeps the first item and drops the rest; with one item or none the list is left
            // unchanged.
            if (listfield.Items.Count > 1)
            {
                ListItem keep = listfield.Items[0];
                listfield.Items.Clear();
                listfield.Items.Add(keep);
            }
        }
    }
}
