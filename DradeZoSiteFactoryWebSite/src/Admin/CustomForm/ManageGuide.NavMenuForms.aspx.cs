/*
 * Binds the RptModelList repeater to the custom form models that ModelManager returns for the
 * NavMenu display type. This runs on every load, postbacks included.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.CustomForm
{
    public partial class ManageGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The NavMenu value picks which models are listed; the result goes straight to the
            // repeater.
            IList<ModelInfo> listmodel = ModelManager.CustomFormModelList(ModelShowType.NavMenu);  //获得自定义表单模型列表
            RptModelList.DataSource = listmodel;
            RptModelList.DataBind();
        }
    }
}
