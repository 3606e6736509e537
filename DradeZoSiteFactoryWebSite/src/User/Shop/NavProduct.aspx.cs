/*
 * Lets the user pick a shop node and a content model before adding a product. The node list is
 * filled on first load. The model list is rebuilt from the selected node at that point and
 * whenever the node selection changes. On confirm, the chosen node must appear in the user's role
 * node list for the product-add operation code. The page then redirects to Product.aspx with the
 * node, model and action.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public class NavProduct : UserPage
    {

        #region Web 窗体设计器生成的代码

        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected DradeZo.Framework.Controls.AlternateLiteral AlternateLiteral1;
        protected UpdatePanel UpdatePanel1;
        protected Localize Localize1;
        protected DropDownList DropShopNodeList;
        protected Localize Localize2;
        protected DropDownList DropModelList;
        protected Button BtnSelectNode;
        protected HiddenField HdnNodeId;
        protected HiddenField HdnModelId;

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                DropShopNodeList.DataSource = Nodes.GetShopNodeList();
                DropShopNodeList.DataBind();
                // Called directly so the model list matches the first node right away, without
                // waiting for a change event.
                DropShopNodeList_SelectedIndexChanged(sender, e);
            }
        }
        protected void DropShopNodeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selected node value is converted with CLng, and the models for that node replace
            // the list's items.
            DropModelList.DataSource = ModelManager.GetModelListByNodeId(DataConverter.CLng(DropShopNodeList.SelectedValue),true);
            DropModelList.DataBind();
        }
        protected void BtnSelectNode_Click(object sender, EventArgs e)
        {
            string action= BasePage.RequestString("Action");
            if (string.IsNullOrEmpty(action))
            {
                // Action defaults to "add" when the request has none.
                action = "add";
            }
            // Returns the allowed node ids as a comma-separated list. Whether group roles are
            // inherited is passed as 1 or 0.
            string CheckNodeValue = UserPermissions.GetRoleNodeId(PEContext.Current.User.RoleId, OperateCode._101005030, PEContext.Current.User.UserInfo.IsInheritGroupRole ? 1 : 0);
            // Ids are trimmed before matching, so a list like "1, 5" still matches node 5. The
            // match is on the exact text of the selected value.
            if (! CheckNodeValue.Split(',').Select(id => id.Trim()).Contains(DropShopNodeList.SelectedValue))
            {
                DynamicPage.WriteUserErrMsg(BasePage.GetGlobalDynamicPage("User_Content_NavContent_ErrNodePurview"), BasePage.AppendUrl("NavProduct.aspx"));
            }
            DynamicPage.DynamicResponseRedirect(SiteConfig.SiteInfo.VirtualPath + "User/Shop/" + "Product.aspx?nodeId=" + DropShopNodeList.SelectedValue + "&modelId=" + DropModelList.SelectedValue + "&Action=" +action);
        }

    }
}
