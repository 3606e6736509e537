/*
 * Binds the shop models of the control-panel listing to a repeater, on every request including
 * postbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductModelManageGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            IList<ModelInfo> list = ModelManager.GetShopModelList(ModelShowType.ControlPanel);
            this.RptProductModelList.DataSource = list;
            this.RptProductModelList.DataBind();
        }
    }
}
