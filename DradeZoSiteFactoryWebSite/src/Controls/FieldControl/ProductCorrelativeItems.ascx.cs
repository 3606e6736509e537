/*
 * Builds an absolute base address on every load from the request's scheme, host and application
 * path. It ends in the manage directory's Shop folder for admin pages, or in /User/Accessories/
 * otherwise, and is kept in a local variable inside Page_Load.
 */
using System;
using System.Web;
using System.Web.Caching;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Collection;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Web.UI;
using EnumAcc = DradeZo.SiteFactory.Enumerations.Accessories;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 关联商品（表）
    /// </summary>
    public class ProductCorrelativeItems : BaseFieldControl
    {
        protected HtmlTableRow Tab;
        protected FloatingDialog FdAddCorrelativeItemsProduct;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvProduct;

        protected void Page_Load(object sender, EventArgs e)
        {
            string prevLoadUrl = Page.Request.ApplicationPath.Equals("/") ? string.Empty : Page.Request.ApplicationPath;
            prevLoadUrl = Page.Request.Url.Scheme + "://" + Page.Request.Url.Authority + prevLoadUrl;
            if (IsAdminManage)
            {
                prevLoadUrl += "/" + SiteConfig.SiteOption.ManageDir + "/Shop/";
            }
            else
            {
                prevLoadUrl += "/User/Accessories/";
            }
        }
    }
}
