/*
 * A page class whose load handler does nothing. It derives from System.Web.UI.Page rather than the
 * admin base page.
 */
using System;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class PrintScoreGuide : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
