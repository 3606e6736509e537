/*
 * Builds a base address from the request scheme, authority and application path, then adds the
 * management Shop folder when IsAdminManage is set and the user Accessories folder otherwise.
 */
using System;
using System.Web;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.AccessManage;


namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public partial class ProductCorrelativeItems : BaseFieldControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // A root application path "/" is treated as empty so the appended folder path does not
            // start with a doubled slash.
            string host = Page.Request.ApplicationPath.Equals("/") ? string.Empty : Page.Request.ApplicationPath;
            host = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + host;
            if (IsAdminManage)
            {
                host = host + "/" + SiteConfig.SiteOption.ManageDir + "/Shop/";
                return;
            }
            host = host + "/User/Accessories/";
        }
    }
}
