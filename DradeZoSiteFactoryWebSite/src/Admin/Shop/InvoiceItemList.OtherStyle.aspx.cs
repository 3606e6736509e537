/*
 * Lists invoices filtered by a tab choice and remembers each admin's last tab in a cookie. The tab
 * value goes into HdnType, the matching tab literal gets the "current" marker, and the grid is
 * rebound from page 0. Clicking a tab and loading the page with the cookie present both go through
 * BindInvoiceItem.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class InvoiceItemList : AdminPage
    {
        /// <summary>
        /// The cookie name includes the admin's name, so each administrator keeps their own
        /// remembered tab.
        /// </summary>
        private string m_AdminShowType;
        protected void Page_Load(object sender, EventArgs e)
        {
            this.m_AdminShowType = PEContext.Current.Admin.AdminName + "_InvoiceItemList_ShowType";
            if (!this.Page.IsPostBack)
            {
                // A remembered tab is restored by rebinding with its stored value; the return
                // skips the default "All" highlighting below.
                var cookie = this.Request.Cookies[this.m_AdminShowType];
                if (cookie != null)
                {
                    this.BindInvoiceItem(DataConverter.CLng(cookie.Value));
                    return;
                }
                this.LitAll.Text = "id=\"current\"";
            }
        }

        /// <summary>
        /// Tab click handler: the button's CommandArgument holds the tab number passed to the
        /// binder.
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            var lb = (LinkButton)sender;
            this.BindInvoiceItem(DataConverter.CLng(lb.CommandArgument));
        }

        /// <summary>
        /// Clears every tab marker first so only one can be current. It then saves the choice to
        /// the hidden field and the cookie, and resets the grid to page 0.
        /// </summary>
        private void BindInvoiceItem(int argument)
        {
            this.LitAll.Text = string.Empty;
            this.Litds.Text = string.Empty;
            this.Litpf.Text = string.Empty;
            this.Litzf.Text = string.Empty;
            const string Menucss = "id=\"current\"";
            // Only 0, 3, 4 and 5 have tabs; any other value still reaches the hidden field and
            // cookie but highlights no tab.
            switch (argument)
            {
                case 0:
                    this.LitAll.Text = Menucss;
                    break;

                case 3:
                    this.Litds.Text = Menucss;
                    break;

                case 4:
                    this.Litpf.Text = Menucss;
                    break;

                case 5:
                    this.Litzf.Text = Menucss;
                    break;
            }

            this.HdnType.Value = argument.ToString();



            var authorityCookie = this.Request.Cookies[this.m_AdminShowType];
            if (authorityCookie == null)
            {
                // The cookie is written with no expiry set, so browsers treat it as a session
                // cookie.
                authorityCookie = new HttpCookie(this.m_AdminShowType, argument.ToString());
            }
            else
            {
                authorityCookie.Value = argument.ToString();
            }
            this.Response.Cookies.Add(authorityCookie);

            // Going back to the first page keeps a new filter from showing a page index left over
            // from the previous tab.
            this.EgvInvoice.PageIndex = 0;
            this.EgvInvoice.DataBind();
        }

        /// <summary>
        /// Lets the grid markup bind type names through the business layer's shared mapping.
        /// </summary>
        protected string GetInvoiceType(int invoiceType)
        {
            return Invoice.GetInvoiceType(invoiceType);
        }
    }
}
