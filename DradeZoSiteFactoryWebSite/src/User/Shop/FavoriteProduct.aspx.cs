/*
 * Manages the signed-in user's product favorites. Page_Load resolves the user id and keeps it in
 * m_UserId, which the grid's data source and both button handlers share. On first load it handles
 * an "add" or "delete" action from the request. "add" checks the id and the user's saved-item
 * quota before storing a new favorite. "delete" removes one favorite and redirects back here. The
 * buttons act on the grid's selected ids, either deleting them or sending them to the shopping
 * cart page as a batch add.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    public class FavoriteProduct : UserPage
    {
        /// <summary>
        /// Set at the start of every Page_Load, so it is filled before any button click handler
        /// runs.
        /// </summary>
        private int m_UserId;
        protected System.Web.UI.WebControls.Localize LocalizePageTitle;
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvFavorite;
        protected System.Web.UI.WebControls.Localize Localize3;
        protected System.Web.UI.WebControls.Button BtnBatchDelete;
        protected System.Web.UI.WebControls.Button BtnAddShoppingCart;
        protected System.Web.UI.WebControls.ObjectDataSource OdsFavorite;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The user is reloaded by name to get both the id and the purview settings used by the
            // add action.
            UserInfo user = Users.GetUsersByUserName(PEContext.Current.User.UserName);
            m_UserId = user.UserId;
            // Set on every request, so the grid always lists the current user's favorites.
            OdsFavorite.SelectParameters["userId"].DefaultValue = m_UserId.ToString();
            if (!IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Shop_FavoriteProduct_PageTitle");
                // Built before the action switch. Only the add branch stores this object; delete
                // uses the id alone.
                DradeZo.SiteFactory.Model.Accessories.FavoriteInfo info = new DradeZo.SiteFactory.Model.Accessories.FavoriteInfo();
                info.FavoriteTime = DateTime.Now;
                info.InfoId = BasePage.RequestInt32("Id");
                info.UserId = m_UserId;
                // The action is lowercased, so "Add" and "ADD" also match. A missing or other
                // action just shows the list.
                switch (BasePage.RequestStringToLower("Action"))
                {
                    case "add":
                        {
                            if (info.InfoId <= 0)
                            {
                                WriteErrMsg(GetGlobalDynamicPage("User_Content_Favorite_ErrCollectionMsg"), "Index.aspx");
                            }
                            UserPurviewInfo purviewinfo = user.UserPurview;
                            // Stays 0 when the user has no purview record, which is then handled
                            // the same as a zero quota.
                            int maxCollections = 0;
                            if (!purviewinfo.IsNull)
                            {
                                maxCollections = purviewinfo.MaxSaveInfos;
                            }
                            if (maxCollections <= 0)
                            {
                                WriteErrMsg(GetGlobalDynamicPage("User_Content_Favorite_ErrCollectionPurviewMsg"), "Index.aspx");
                            }
                            // The add goes through only while the current count is below the
                            // limit. For example, with a limit of 10, a user with 9 favorites can
                            // add one more but a user with 10 cannot.
                            if (maxCollections > Favorite.GetUserFavoiteCount(m_UserId))
                            {
                                Favorite.Add(info);
                                WriteSuccessMsg(GetGlobalDynamicPage("User_Content_Favorite_SuccessCollection"), AppendUrl("~/Item/" + info.InfoId + ".aspx"));
                            }
                            else
                            {
                                WriteErrMsg(GetGlobalDynamicPage("User_Content_Favorite_OverCollectionMsg"));
                            }
                            break;
                        }
                    case "delete":
                        {
                            if (info.InfoId <= 0)
                            {
                                WriteErrMsg(GetGlobalDynamicPage("User_Content_Favorite_InexistenceCollection"), "Favorite.aspx");
                            }

                            if (!Favorite.Delete(m_UserId, BasePage.RequestInt32("Id")))
                            {
                                WriteErrMsg(GetGlobalDynamicPage("User_Content_Favorite_ErrCancel"));
                            }
                            // After a delete the page redirects to itself without the query
                            // string, so a refresh does not repeat the action.
                            DynamicResponseRedirect("FavoriteProduct.aspx");
                            break;
                        }
                }


            }
        }
        protected void BtnBatchDelete_Click(object sender, EventArgs e)
        {
            // SelectList holds the ids of the ticked rows; an empty one means nothing was
            // selected.
            StringBuilder ID = EgvFavorite.SelectList;
            if (ID.Length == 0)
            {
                WriteErrMsg("<li>对不起，您没有选择任何商品！</li>");
               
            }
            else
            {
                if (Favorite.Delete(m_UserId, ID.ToString()))
                {
                    // Rebinding refreshes the grid so the removed rows disappear.
                    EgvFavorite.DataBind();
                }
                else
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Content_Favorite_ErrCancel"));
                }
            }
        }
        protected void BtnAddShoppingCart_Click(object sender, EventArgs e)
        {
            StringBuilder ID = EgvFavorite.SelectList;
            Button btn = sender as Button;
            if (ID.Length == 0 && btn.CommandName != "BtnAddShoppingCart")
            {
                WriteErrMsg("<li>对不起，您没有选择任何商品！</li>", "");
               
            }
            // The selected ids go to the configured shopping cart page as the IDList of a
            // "batchadd" action.
            DynamicResponseRedirect("~/Shop/" + SiteConfig.ShopConfig.ShoppingCartPage + "?Action=batchadd&IDList=" + ID);

        }
    }
}
