/*
 * A popup list for picking a client. Page_Load registers a ReturnValue script that writes the
 * clicked client's name and ID into the opener fields named in the query string, optionally calls
 * a function on the opener and closes the popup. RowDataBound turns the short-name and name cells
 * into calls to that script and hides the row matching EliminateClientName.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    /// <summary>
    /// 选择单位的列表页面
    /// </summary>
    public partial class ClientList : AdminPage
    {
        protected string m_ClientName; //要剔除的客户名

        protected void Page_Load(object sender, EventArgs e)
        {
            var openerText = RequestString("OpenerText");//返回值
            var openerKey = RequestString("OpenerKey");//键值
            var returnJs = RequestString("ReturnJs");//执行的js
            m_ClientName = RequestString("EliminateClientName");
            // The script is registered once under the key ReturnValue. The opener element ids are
            // JavaScript-string encoded because they sit inside quoted getElementById calls.
            if (!ClientScript.IsStartupScriptRegistered("ReturnValue"))
            {
                var str = @"<script type='text/javascript'>";
                str += @"function ReturnValue(strText ,strValue)";
                str += "{window.opener.document.getElementById('" + HttpUtility.JavaScriptStringEncode(openerKey) + "').value=strValue;";
                str += "window.opener.document.getElementById('" + HttpUtility.JavaScriptStringEncode(openerText) + "').value=strText;";
                // ReturnJs is only appended as a call when it is a dotted identifier chain, such
                // as refresh or ui.reload, so text like alert(1) is left out.
                if (!string.IsNullOrEmpty(returnJs) && Regex.IsMatch(returnJs, @"^[A-Za-z_$][\w$]*(\.[A-Za-z_$][\w$]*)*$"))
                {
                    str += "window.opener." + returnJs + "();";
                }
                str += "window.close();}";
                str += @"</script>";
                ClientScript.RegisterStartupScript(GetType(), "ReturnValue", str);
            }
        }

        protected void EgvClientList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var entity = e.Row.DataItem as ClientInfo;
                // Rows whose ClientName equals the excluded name are hidden rather than removed.
                if (entity.ClientName == m_ClientName)
                {
                    e.Row.Visible = false;
                    return;
                }
                // The name is JavaScript-string encoded and then HTML-attribute encoded because it
                // sits in a single-quoted JS string inside a double-quoted onclick attribute.
                var clientNameArg = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(entity.ClientName));
                e.Row.Cells[1].Text = "<span style='cursor: pointer;' onclick=\"ReturnValue('" + clientNameArg +
                    "','" + entity.ClientId + "')\">" + HttpUtility.HtmlEncode(entity.ShortedForm) + "</span>";
                e.Row.Cells[2].Text = "<span style='cursor: pointer;' onclick=\"ReturnValue('" + clientNameArg +
                    "','" + entity.ClientId + "')\">" + HttpUtility.HtmlEncode(entity.ClientName) + "</span>";
                // Cells are addressed by index, so the grid's column order must match these
                // indexes.
                e.Row.Cells[3].Text = entity.Owner;
                e.Row.Cells[4].Text = Client.GetClientTypeName(entity.ClientType);
                e.Row.Cells[5].Text = Client.GetClientGroupName(entity.GroupId);
            }
        }
    }
}
