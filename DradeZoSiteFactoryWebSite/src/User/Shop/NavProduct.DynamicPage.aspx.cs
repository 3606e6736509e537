/*
 * Lets a user with the ManageProduct purview pick a shop node and one of its models, then sends
 * them to Product.aspx to add or manage products there. On the first load it checks the purview,
 * binds the node list and fills the model list for the default node. Each node change refreshes
 * the model list. The button re-checks that the chosen node is among the role's product-manage
 * node ids, then builds the target URL from both selections.
 */
using System;
using System.Linq;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.Framework.Components; 

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public partial class NavProduct : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                UserPurviewInfo PurviewInfo = PEContext.Current.User.PurviewInfo as UserPurviewInfo;
                if (!UserPermissions.CheckPurview(CheckCode.ManageProduct, PurviewInfo))
                {
                    WriteErrMsg(BasePage.GetGlobalDynamicPage("User_Shop_NavProduct_ErrorPurview"));
                }
                DropShopNodeList.DataSource = Bll.Contents.Nodes.GetShopNodeList();
                DropShopNodeList.DataBind();
                // Calling the handler by hand fills DropModelList for the node selected right
                // after binding; otherwise the model list stays empty until the user changes node.
                DropShopNodeList_SelectedIndexChanged(sender, e);
            }
        }

        /// <summary>
        /// 选择频道后同时获取对应的模型列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void DropShopNodeList_SelectedIndexChanged(object sender, EventArgs e)
        {
            DropModelList.DataSource = Bll.CommonModel.ModelManager.GetModelListByNodeId(Framework.Common.DataConverter.CLng(DropShopNodeList.SelectedValue), true);
            DropModelList.DataBind();

        }

        /// <summary>
        /// 跳转到相应的添加，管理页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnSelectNode_Click(object sender, EventArgs e)
        {
            // The action comes from the query string and falls back to "add" when absent or empty.
            string Action = RequestString("Action");
            if (string.IsNullOrEmpty(Action))
            {
                Action = "add";
            }
            string NodeId = UserPermissions.GetRoleNodeId(PEContext.Current.User.RoleId, OperateCode.Shop_Product_Manage, PEContext.Current.User.UserInfo.IsInheritGroupRole ? 1 : 0);
            // The role's node ids come back as one comma-separated string, so they are split and
            // trimmed before comparing, e.g. "3, 7,12" yields "3","7","12" and a selected "7"
            // matches.
            if (!NodeId.Split(',').Select(s => s.Trim()).Contains(DropShopNodeList.SelectedValue))
            {
                WriteUserErrMsg(GetGlobalDynamicPage("User_Content_NavContent_ErrNodePurview"), AppendUrl("NavProduct.aspx"));
            }
            // With node 7, model 2 and no Action the target is VirtualPath +
            // "User/Shop/Product.aspx?nodeId=7&modelId=2&Action=add".
            ResponseRedirect(AppendUrl(SiteConfig.SiteInfo.VirtualPath + "User/Shop/Product.aspx?nodeId=" + DropShopNodeList.SelectedValue + "&modelId=" + DropModelList.SelectedValue + "&Action=" + Action));
        }
    }
}
