/*
 * Popup that lists shop models. Clicking a name calls a function on the opener window, named by
 * the FunctionName query value (default DoProductListPostBack), passing "name$$$id", and then
 * closes the popup.
 */
using System;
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
    public partial class ProductModelList : AdminPage
    {
        /// <summary>
        /// Name of the opener function to call; it is filled on every request in Page_Load.
        /// </summary>
        private string m_FunctionName;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_FunctionName = RequestString("FunctionName");
            if (string.IsNullOrEmpty(m_FunctionName))
            {
                m_FunctionName = "DoProductListPostBack";
            }

            if (!Page.IsPostBack)
            {
                DlstProductModel.DataSource = ModelManager.GetShopModelList(ModelShowType.FirstShow);
                DlstProductModel.DataBind();
            }
        }

        protected void DlstProductModel_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                LinkButton LbtnModelName = e.Item.FindControl("LbtnModelName") as LinkButton;
                ModelInfo model = e.Item.DataItem as ModelInfo;

                // Rows whose model reports IsNull, or that lack the link control, keep the
                // template defaults.
                if (!model.IsNull && LbtnModelName != null)
                {
                    LbtnModelName.Text = model.ModelName;
                    LbtnModelName.OnClientClick = GetReturnValue(model);
                }
            }
        }

        private string GetReturnValue(ModelInfo info)
        {
            // Both strings sit inside single-quoted script literals, so they are
            // JavaScript-encoded. For example, model "Books" with id 3 gives
            // window.opener['DoProductListPostBack']('Books$$$3');window.close();.
            return string.Format("window.opener['{0}']('{1}$$${2}');window.close();", HttpUtility.JavaScriptStringEncode(m_FunctionName), HttpUtility.JavaScriptStringEncode(info.ModelName), info.ModelId);
        }
    }
}
