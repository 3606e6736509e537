/*
 * Lets an admin pick a data source tag found in a template and see the field names that the tag's
 * label defines. The tags arrive in the "match" query value, written with braces in place of angle
 * brackets. On the first request, each tag that has both an id and a datasource attribute becomes
 * an entry in ddlDataSource. When the selection changes, the label name is cut from the item text
 * and looked up. Element names in the label's FieldTipsStart/FieldTipsEnd block then fill
 * listfield, keeping only its first entry. Errors are shown HTML-encoded in lblMsg.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    public class Template_AddField : AdminPage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Panel pnlContent;
        protected DropDownList ddlDataSource;
        protected ListBox listfield;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLabel lblMsg;
        protected TextBox nodata;
        protected HtmlInputButton btnAdd;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The message is reset on every request, so the appended text further down holds only
            // this request's messages.
            lblMsg.Text = "";
            lblMsg.Visible = true;
            if (!Page.IsPostBack)
            {
                BindDataSourceLabelList();
            }
        }

        /// <summary>
        /// 绑定数据源
        /// </summary>
        protected void BindDataSourceLabelList()
        {
            string strMatchs = RequestString("match");
            if (!string.IsNullOrEmpty(strMatchs))
            {
                // Lowercasing runs before the braces are swapped, so attribute values are
                // lowercased too. For example, {ds id="1" datasource="News"/} becomes <root><ds
                // id="1" datasource="news"/></root>.
                strMatchs = string.Format("<root>{0}</root>", strMatchs.ToLower());
                strMatchs = strMatchs.Replace("{", "<").Replace("}", ">");
                XmlDocument doc = new XmlDocument();
                // With no resolver, external references in the text are not fetched while parsing.
                doc.XmlResolver = null;
                try
                {
                    doc.LoadXml(strMatchs);
                }
                catch (XmlException ex)
                {
                    // On malformed input, the message is shown and no entries are added.
                    lblMsg.Text = HttpUtility.HtmlEncode(ex.Message);
                    return;
                }
                XmlNodeList nodes = doc.SelectNodes("root/*");

                foreach (XmlNode item in nodes)
                {
                    if (item.Attributes["id"] != null && item.Attributes["datasource"] != null)
                    {
                        // Item text reads "news(id=1)" and the value is "1"; the selection handler
                        // depends on the "(id=" marker in the text.
                        ListItem li = new ListItem(string.Format("{0}(id={1})", item.Attributes["datasource"].InnerText, item.Attributes["id"].InnerText), item.Attributes["id"].InnerText);
                        ddlDataSource.Items.Add(li);
                    }
                }
            }
            else
            {
                // Without a "match" value, the form and button are hidden and only the message is
                // shown.
                pnlContent.Visible = false;
                lblMsg.Visible = true;
                btnAdd.Visible = false;
                lblMsg.Text = "模板中搜索不到数据源标签";
            }
        }

        protected void ddlDataSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!ddlDataSource.SelectedValue.Equals("-1", StringComparison.OrdinalIgnoreCase))
            {
                // The label name is the text before "(id=", so "news(id=1)" gives "news".
                string tagname = ddlDataSource.SelectedItem.Text.Substring(0, ddlDataSource.SelectedItem.Text.IndexOf("(id="));
                LabelManageInfo labelInfo = LabelManage.GetLabelByName(tagname);
                if (!labelInfo.IsNull)
                {
                    Regex reg = new Regex(@"<!--.*FieldTipsStart.*-->(.+)<!--.*FieldTipsEnd.*-->", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
                    Match m = reg.Match(labelInfo.Define.ToString());
                    if (m.Success && m.Groups.Count > 0)
                    {
                        string strfields = m.Groups[0].Value;
                        strfields = string.Format("<root>{0}</root>", strfields);
                        XmlDocument doc = new XmlDocument();
                        try
                        {
                            doc.LoadXml(strfields);
                            // Clearing happens only after the block parses, so a failed parse
                            // falls through to the catch, which clears as well.
                            ClearFieldsItem();
                            XmlNodeList nodes = doc.SelectNodes("root/*");
                            if (nodes != null && nodes.Count > 0)
                            {
                                foreach (XmlNode item in nodes)
                                {
                                    // Each element's name is both the text and the value of its
                                    // entry.
                                    ListItem li = new ListItem(item.Name, item.Name);
                                    this.listfield.Items.Add(li);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure while parsing or filling shows its message and resets
                            // the list.
                            lblMsg.Visible = true;
                            lblMsg.Text = HttpUtility.HtmlEncode(ex.Message);
                            ClearFieldsItem();
                        }

                    }
                    else
                    {
                        // When the label has no field tips block, the text of the nodata box is
                        // shown as the message.
                        lblMsg.Text = nodata.Text;
                        ClearFieldsItem();
                        return;
                    }
                }
                else
                {
                    // A missing label is appended to the message rather than replacing it.
                    lblMsg.Text += string.Format("找不到标签:{0}<br/>", HttpUtility.HtmlEncode(tagname));
                    ClearFieldsItem();
                    return;
                }

            }
            else
            {
                // Choosing "-1" resets listfield to its first entry.
                ClearFieldsItem();
            }
        }

        private void ClearFieldsItem()
        {
            // Keeps the first item and drops the rest; with zero or one item, nothing changes.
            if (this.listfield.Items.Count > 1)
            {
                System.Web.UI.WebControls.ListItem item = listfield.Items[0];
                this.listfield.Items.Clear();
                this.listfield.Items.Add(item);
            }
        }
    }
}
