/*
 * A page class with an empty load handler and a single form field.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class PrintTargetScore : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
