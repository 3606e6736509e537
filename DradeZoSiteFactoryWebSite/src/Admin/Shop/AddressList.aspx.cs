/*
 * Lists one user's addresses, selected by the UserName query value, in a popup. Each of the first
 * five cells becomes a clickable span. Clicking it calls the parent window's __doPostBack with
 * event target 'AddressList_PostBack' and the whole address as the argument, then closes the
 * window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AddressList : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // UserName is read on every request but used only for the first-load binding.
            string userName = RequestString("UserName");
            if (!Page.IsPostBack)
            {
                EgvAddress.DataSource = Address.GetAddressListByUserName(userName);
                EgvAddress.DataBind();
            }
        }

        protected void EgvAddress_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                AddressInfo info = (AddressInfo)e.Row.DataItem;
                // Joins country, province, city, area, zip code and street address in that order
                // with "$$$", giving six fields and five separators.
                string para = info.Country + "$$$"
                            + info.Province + "$$$"
                            + info.City + "$$$"
                            + info.Area + "$$$"
                            + info.ZipCode + "$$$"
                            + info.Address;
                // JavaScript-encoding first stops quotes or line breaks from ending the script
                // string literal. Attribute-encoding then fits the script inside the double-quoted
                // onclick attribute.
                para = HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(para));
                // {0} receives the encoded address payload and {1} the visible cell text.
                string Style = "<span style='cursor:pointer;' onclick=\"parent.__doPostBack('AddressList_PostBack','{0}');window.close();\">{1}</span>";
                // Display text is HTML-encoded separately. Cells 0–4 all post the same payload,
                // and the street address travels only inside that payload.
                e.Row.Cells[0].Text = string.Format(Style, para, HttpUtility.HtmlEncode(info.Country));
                e.Row.Cells[1].Text = string.Format(Style, para, HttpUtility.HtmlEncode(info.Province));
                e.Row.Cells[2].Text = string.Format(Style, para, HttpUtility.HtmlEncode(info.City));
                e.Row.Cells[3].Text = string.Format(Style, para, HttpUtility.HtmlEncode(info.Area));
                e.Row.Cells[4].Text = string.Format(Style, para, HttpUtility.HtmlEncode(info.ZipCode));
            }
        }
    }
}
