/*
 * Shows contacters in a grid inside a popup window and sends the clicked one back to the window
 * that opened it. Page_Load registers the ReturnValue client script, which writes the chosen id
 * and name into the opener's elements whose ids come from the OpenerKey and OpenerText query
 * values and then closes the popup. RowDataBound renders each name as a link that calls that
 * script, and EncodeJsString escapes every string placed into script.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    /// <summary>
    /// 指定联系人页面的后台
    /// </summary>
    public partial class ContacterList : AdminPage
    {
        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            string openerText = RequestString("OpenerText");
            string openerKey = RequestString("OpenerKey");

            //由于在两个脚本块中都使用了ReturnValue 方法，所以把到打开窗体中重复设置value值和text，并关闭子窗体。
            if (!Page.ClientScript.IsStartupScriptRegistered("ReturnValue"))
            {
                string script = "<script type='text/javascript'>";
                script += "function ReturnValue(strText ,strValue)";
                script += "{" +
                          "window.opener.document.getElementById('" + EncodeJsString(openerKey) + "').value=strValue;";
                script += "window.opener.document.getElementById('" + EncodeJsString(openerText) + "').value=strText;";
                script += "window.close();}";
                script += "</script>";
                Page.ClientScript.RegisterStartupScript(GetType(), "ReturnValue", script);
            }
        }

        protected void ExtendedGridView1_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
        {
            if(e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
            {
                Model.Crm.ContacterInfo contacter = e.Row.DataItem as Model.Crm.ContacterInfo;
                // Cells 1 to 6 are replaced outright and cell 0 keeps its bound content. The name
                // is JS-escaped for the onclick argument and HTML-escaped for the link text, while
                // the id is a number and needs neither.
                e.Row.Cells[1].Text = "<a href='#' onclick=\"ReturnValue('" + EncodeJsString(contacter.TrueName) + "','" + contacter.ContacterId.ToString() + "')\">" + HttpUtility.HtmlEncode(contacter.TrueName) + "</a>";
                e.Row.Cells[2].Text = HttpUtility.HtmlEncode(contacter.Title);
                e.Row.Cells[3].Text = HttpUtility.HtmlEncode(contacter.OfficePhone);
                e.Row.Cells[4].Text = HttpUtility.HtmlEncode(contacter.Mobile);
                e.Row.Cells[5].Text = EnumToHtml<Enumerations.ContacterType>(contacter.UserType);
                e.Row.Cells[6].Text = HttpUtility.HtmlEncode(contacter.ShortedForm);
            }
        }

        private static string EncodeJsString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            var builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.' || c == ' ')
                {
                    builder.Append(c);
                }
                else
                {
                    builder.Append("\\u").Append(((int)c).ToString("x4"));
                }
            }
            return builder.ToString();
        }


    }
}
