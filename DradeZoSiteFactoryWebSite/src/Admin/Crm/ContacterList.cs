/*
 * A popup page that lists contacts so that one can be picked and handed back to the window that
 * opened it. Page_Load adds a ReturnValue script function: it writes the picked id and name into
 * two elements of the opener window, whose ids come from the OpenerKey and OpenerText query
 * parameters, then closes the popup. RowDataBound makes each contact's name clickable, with a call
 * to that function, and HTML-encodes the other columns. ToJsString escapes every value that ends
 * up inside the script text.
 */
using System;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Collection;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model.Accessories;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class ContacterList : AdminPage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox TxtKeyWord;
        protected Button BtnSearch;
        protected DradeZo.Framework.Controls.ExtendedGridView ExtendedGridView1;
        protected HiddenField hdnType;
        protected ObjectDataSource OdsContacter;

        protected void Page_Load(object sender, EventArgs e)
        {
            string OpenerText = RequestString("OpenerText");
            string OpenerKey = RequestString("OpenerKey");
            // The "ReturnValue" key check keeps the function from being registered a second time
            // if it was already added during this request.
            if (!this.ClientScript.IsStartupScriptRegistered("ReturnValue"))
            {
                String strScript = "<script type='text/javascript'>";
                strScript += "function ReturnValue(strText ,strValue)";
                strScript += "{window.opener.document.getElementById('" + ToJsString(OpenerKey) + "').value=strValue;";
                strScript += "window.opener.document.getElementById('" + ToJsString(OpenerText) + "').value=strText;";
                strScript += "window.close();}";
                strScript += "</script>";
                this.ClientScript.RegisterStartupScript(this.GetType(), "ReturnValue", strScript);
            }
        }


        protected void ExtendedGridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows are filled; header and footer rows keep what the grid renders. Cells
            // 1 to 6 are overwritten here, and cell 0 is left as bound.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ContacterInfo contacterinfo = e.Row.DataItem as ContacterInfo;
                // The name appears twice, escaped two ways: with ToJsString as the script argument
                // and with HtmlEncode as the visible text. ContacterId is an integer and needs
                // neither.
                e.Row.Cells[1].Text = "<span style='cursor: pointer;' onclick=\"ReturnValue('" + ToJsString(contacterinfo.TrueName)  + "','" + contacterinfo.ContacterId.ToString() + "')\">" + System.Web.HttpUtility.HtmlEncode(contacterinfo.TrueName) + "</span>";
                e.Row.Cells[2].Text = System.Web.HttpUtility.HtmlEncode(contacterinfo.Title);
                e.Row.Cells[3].Text = System.Web.HttpUtility.HtmlEncode(contacterinfo.OfficePhone);
                e.Row.Cells[4].Text = System.Web.HttpUtility.HtmlEncode(contacterinfo.Mobile);
                e.Row.Cells[5].Text = EnumToHtml(contacterinfo.UserType);
                e.Row.Cells[6].Text = System.Web.HttpUtility.HtmlEncode(contacterinfo.ShortedForm);
            }
        }

        private static string ToJsString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (char.IsLetterOrDigit(c) || c == '_' || c == '-' || c == '.')
                {
                    sb.Append(c);
                }
                else
                {
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
                }
            }
            return sb.ToString();
        }
    }
}
