/*
 * Serves a popup that lets an admin pick a client and hand the choice back to the page that opened
 * it. Page_Load registers a ReturnValue script built from query values. EgvClientList_RowDataBound
 * turns each row's short name and name into links that call this script with the client's name and
 * ID. A client whose name matches EliminateClientName is hidden.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class ClientList : AdminPage
    {
        protected string m_ClientName;
        protected HtmlForm form1;
        protected TextBox TxtKeyWord;
        protected Button BtnSearch;
        protected ExtendedGridView EgvClientList;
        protected HiddenField hdnType;
        protected ObjectDataSource OdsClientList;

        protected void Page_Load(object sender, EventArgs e)
        {
            string s = RequestString("OpenerText");
            string t = RequestString("OpenerKey");
            string v = RequestString("ReturnJs");//返回后调用自定义的JS
            m_ClientName = RequestString("EliminateClientName");//指定移除的客户名称
            // The script writes the ID into the opener element named by OpenerKey and the name
            // into the one named by OpenerText. It may then call a named opener function, and it
            // closes the popup last.
            if (!Page.ClientScript.IsStartupScriptRegistered("ReturnValue"))
            {
                string strScript = "<script type='text/javascript'>";
                strScript += "function ReturnValue(strText ,strValue)";
                strScript += "{window.opener.document.getElementById('" + HttpUtility.JavaScriptStringEncode(t) + "').value=strValue;";
                strScript += "window.opener.document.getElementById('" + HttpUtility.JavaScriptStringEncode(s) + "').value=strText;";
                // ReturnJs is written into the script without quotes, so it is used only when
                // IsScriptName accepts it.
                if (!string.IsNullOrEmpty(v) && IsScriptName(v))
                {
                    strScript += "window.opener." + v + "();";
                }
                strScript += "window.close();}";
                strScript += "</script>";
                Page.ClientScript.RegisterStartupScript(this.GetType(), "ReturnValue", strScript);
            }

        }
        protected void EgvClientList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ClientInfo model = e.Row.DataItem as ClientInfo;
                if (model.ClientName == m_ClientName)
                {
                    e.Row.Visible = false;
                }
                else
                {
                    // These values sit inside a JavaScript string inside an HTML attribute, so
                    // they are JavaScript-encoded first and attribute-encoded last. The browser
                    // undoes the attribute encoding before it runs the script.
                    string nameArgument = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(model.ClientName));
                    string idArgument = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(model.ClientId.ToString()));
                    e.Row.Cells[1].Text = "<a href='#' onclick=\"ReturnValue('" + nameArgument + "','" + idArgument + "')\">" + HttpUtility.HtmlEncode(model.ShortedForm) + "</a>";
                    e.Row.Cells[2].Text = "<a href='#' onclick=\"ReturnValue('" + nameArgument + "','" + idArgument + "')\">" + HttpUtility.HtmlEncode(model.ClientName) + "</a>";
                    // Cells 1 to 4 are addressed by position, so the grid's column order has to
                    // match.
                    e.Row.Cells[3].Text = Client.GetClientTypeName(model.ClientType);
                    e.Row.Cells[4].Text = Client.GetClientGroupName(model.GroupId);
                }
            }
        }

        /// <summary>
        /// Accepts dotted names: "list.refresh" passes, while "a();b" fails at '('.
        /// char.IsLetterOrDigit also admits non-ASCII letters, and an empty string returns true.
        /// </summary>
        private static bool IsScriptName(string name)
        {
            foreach (char c in name)
            {
                if (!(char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '.'))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
