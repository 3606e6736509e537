/*
 * Page_Load is empty, so this control's behaviour comes only from its markup and base class.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    public partial class ShowWait : BaseUserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        { }
    }
}
