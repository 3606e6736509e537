/*
 * Info field control whose Page_Load is empty, so it adds no code-behind behavior beyond
 * BaseFieldControl and its markup.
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
namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public partial class InfoType : BaseFieldControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
