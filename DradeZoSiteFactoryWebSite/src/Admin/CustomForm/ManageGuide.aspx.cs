/*
 * Shows the admin guide for custom forms. On every request, postbacks included, it lists each
 * enabled custom form model in a repeater.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Work;
using DradeZo.SiteFactory.Web.UI;


namespace DradeZo.SiteFactory.WebSite.Admin.CustomForm
{
	/// <summary>
	/// 管理指引页
	/// </summary>
	public partial class ManageGuide : AdminPage
	{
		
		#region Public Methods

        protected void Page_Load(object sender, EventArgs e)
		{
			// ModelShowType.Enabled keeps disabled custom forms out of the list, so they never
			// appear in the guide.
			IList<ModelInfo> modelList= ModelManager.CustomFormModelList(ModelShowType.Enabled);

			RptModelList.DataSource = modelList;
			RptModelList.DataBind();
		}

		#endregion Public Methods
	}
}
