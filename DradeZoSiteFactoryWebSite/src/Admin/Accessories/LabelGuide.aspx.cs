/*
 * Admin page code-behind that derives from AdminPage and adds nothing of its own, since its only
 * member, the load handler, has an empty body.
 */
using System;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.TemplateEngine;
using DradeZo.TemplateEngine.Tags;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace DradeZo.SiteFactory.WebSite.Admin.Accessories
{
    public partial class LabelGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
