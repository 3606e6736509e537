/*
 * Guide page for the invoice list; its Page_Load does nothing, so only the markup renders.
 */
using System;
using System.Web;
using System.Web.UI;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class InvoiceItemListGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
