/*
 * Lets an admin move a batch of products to another node. The ID list arrives in the GeneralIdList
 * query value and is copied into TxtGeneralId on first load, next to a list of nodes that can hold
 * items. On postback, the click handler takes the selected node and the possibly edited ID list,
 * checks the list with DataValidator.IsValidId, and passes both to ContentManage.BatchMove. It
 * then reports the outcome with a message that leads back to ProductManage.aspx.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using RequiredFieldValidator = DradeZo.Framework.Controls.RequiredFieldValidator;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;


namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class ProductBatchMove : AdminPage
    {
        protected ExtendedSiteMapPath SmpNavigator;
        protected TextBox TxtGeneralId;
        protected ListBox LstNode;
        protected RequiredFieldValidator ValrLstNode;
        protected Button EBtnBacthMove;
        protected Button BtnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // In ASP.NET, Page_Load runs before control event handlers, so this permission check
            // also covers the move and cancel clicks.
            RolePermissions.BusinessAccessCheck(OperateCode.ProductEdit);
            Initial();
        }

        private void Initial()
        {
            // The query value is read on every request but used only on first load; on postback
            // the list comes from the text box, which the user may have edited.
            string generalIdList = RequestString("GeneralIdList");
            // Binding only on first load keeps the user's node selection across the postback;
            // rebinding would clear SelectedValue before the click handler reads it.
            if (!Page.IsPostBack)
            {
                IList<NodeInfo> nodeList = Nodes.GetNodeNameForContainerItems();
                LstNode.DataSource = nodeList;
                LstNode.DataBind();
                TxtGeneralId.Text = generalIdList;
            }
        }

        protected void EBtnBacthMove_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                int newNodeId = DataConverter.CLng(LstNode.SelectedValue);
                string generalIdList = TxtGeneralId.Text;
                // The ID text is checked before BatchMove receives it as a raw string.
                if (!DataValidator.IsValidId(generalIdList))
                {
                    this.WriteErrMsg("指定的ID不正确，请重新指定！", "ProductManage.aspx");
                }
                // BatchMove's boolean result alone decides whether the success or the failure
                // message is shown.
                if (ContentManage.BatchMove(generalIdList, newNodeId))
                {
                    this.WriteSuccessMsg("批量移动成功！", "ProductManage.aspx");
                }
                else
                {
                    this.WriteErrMsg("批量移动失败！", "ProductManage.aspx");
                }
            }
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            // Returns to the product list without moving anything.
            BasePage.ResponseRedirect("ProductManage.aspx");
        }
    }
}
