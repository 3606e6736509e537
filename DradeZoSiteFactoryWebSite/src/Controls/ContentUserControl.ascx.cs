/*
 * Code-behind for a user control that hosts one FieldControl named Field. Its Page_Load is empty,
 * so all behavior comes from the markup and that control.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.ExtendedControls;
namespace DradeZo.SiteFactory.WebSite.Controls
{
    public partial class ContentUserControl : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }

}
