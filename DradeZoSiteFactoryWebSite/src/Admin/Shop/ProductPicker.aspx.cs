/*
 * Reads ShowType and ReturnJsFunction from the query string on every request into protected fields
 * that the page markup can read.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductPicker : AdminPage
    {
        protected int m_ShowType;
        protected string m_ReturnJsFunction;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_ShowType = RequestInt32("ShowType");
            m_ReturnJsFunction = RequestString("ReturnJsFunction");
        }
    }
}
