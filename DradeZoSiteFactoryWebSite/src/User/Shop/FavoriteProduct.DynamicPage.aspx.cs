/*
 * Lists the signed-in user's favourite products and handles adding and removing favourites through
 * the Action and Id query parameters. The user id is resolved on every request and fed to the
 * ObjectDataSource, so the grid and both buttons work on that user's favourites. Adding is refused
 * when the user's purview allows no saved items or the stored count has reached the limit. The
 * grid's comma-separated selection drives batch deletion and the redirect to the shopping cart's
 * batch add.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.User.Shop
{
    /// <summary>
    /// 收藏产品列表
    /// </summary>
    public class FavoriteProduct : DynamicPage
    {
        /// <summary>
        /// Set at the start of Page_Load and used by every handler, so it must be filled before the
        /// button events run.
        /// </summary>
        int m_UserId;
        protected Localize LocalizePageTitle;
        protected DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected HtmlForm form1;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvFavorite;
        protected Localize Localize3;
        protected Button BtnBatchDelete;
        protected Button BtnAddShoppingCart;
        protected ObjectDataSource OdsFavorite;

        protected void Page_Load(object sender, EventArgs e)
        {
            UserInfo User = Users.GetUsersByUserName(PEContext.Current.User.UserName);
            m_UserId = User.UserId;
            // Set before the IsPostBack check, so the data source also filters by this user on
            // postbacks.
            OdsFavorite.SelectParameters["userId"].DefaultValue = m_UserId.ToString();
            if (!IsPostBack)
            {
                UserPurviewInfo CurrentUserPurviewInfo = (UserPurviewInfo)PEContext.Current.User.PurviewInfo;
                if (!UserPermissions.CheckPurview(CheckCode.产品收藏, CurrentUserPurviewInfo))
                {
                    WriteErrMsg(GetGlobalDynamicPage("User_Shop_FavoriteProduct_ErrorPurview"));
                }
                Page.Title = GetGlobalDynamicPage("User_Shop_FavoriteProduct_PageTitle");

                FavoriteInfo FavoriteItem = new FavoriteInfo();
                FavoriteItem.FavoriteTime = DateTime.Now;
                FavoriteItem.InfoId = RequestInt32("Id");
                FavoriteItem.UserId = m_UserId;

                // Only "add" and "delete" are acted on, matched in lower case; any other Action
                // just shows the list.
                switch (RequestStringToLower("Action"))
                {
                    case "add":
                        {
                            if (FavoriteItem.InfoId <= 0)
                            {
                                WriteErrMsg(GetGlobalDynamicPage("User_Content_Favorite_ErrCollectionMsg"), AppendUrl("Index.aspx"));
                            }
                            //判断是否属于该用户能收藏的提问数
                            UserPurviewInfo UserPurviewInfoDetail = (UserPurviewInfo)User.UserPurview;
                            // Stays 0 when the user has no purview record, and 0 leads to the "no
                            // permission to collect" error.
                            int MaxSaveInfos = 0;
                            if (!UserPurviewInfoDetail.IsNull)
                                MaxSaveInfos = UserPurviewInfoDetail.MaxSaveInfos;
                            if (MaxSaveInfos <= 0)
                            {
                                WriteErrMsg(GetGlobalDynamicPage("User_Content_Favorite_ErrCollectionPurviewMsg"), AppendUrl("Index.aspx"));
                            }
                            // With a limit of 10 and 10 favourites already stored, the add is
                            // refused; only a count below the limit lets it through.
                            if (MaxSaveInfos <= Favorite.GetUserFavoiteCount(m_UserId))
                            {
                                WriteErrMsg(GetGlobalDynamicPage("User_Content_Favorite_OverCollectionMsg"));
                                return;
                            }

                            Favorite.Add(FavoriteItem);
                            // On success, the user is sent to the item's page built from its id.
                            WriteSuccessMsg(GetGlobalDynamicPage("User_Content_Favorite_SuccessCollection"), "~/Item/" + FavoriteItem.InfoId + ".aspx");
                        }
                        break;
                    case "delete":
                        {
                            if (FavoriteItem.InfoId <= 0)
                            {
                                WriteErrMsg(GetGlobalDynamicPage("User_Content_Favorite_InexistenceCollection"), AppendUrl("Favorite.aspx"));
                            }

                            // Deletes by the user id plus the item id, so only the current user's
                            // favourite is removed.
                            if (!Favorite.Delete(m_UserId, RequestInt32("Id")))
                            {
                                WriteErrMsg(GetGlobalDynamicPage("User_Content_Favorite_ErrCancel"));
                            }
                        }
                        break;

                }

            }
        }

        protected void BtnBatchDelete_Click(object sender, System.EventArgs e)
        {
            // The selection is passed as a comma-separated id string, and the grid is rebound only
            // when the delete reports success.
            if (Favorite.Delete(m_UserId, EgvFavorite.SelectList.ToString()))
            {
                EgvFavorite.DataBind();
            }
            else
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Content_Favorite_ErrCancel"));
            }
        }

        protected void BtnAddShoppingCart_Click(object sender, EventArgs e)
        {
            StringBuilder IDList = EgvFavorite.SelectList;
            Button btn = sender as Button;
            // The "nothing selected" error is raised only when the selection is empty and the
            // sender's CommandName is not "BtnAddShoppingCart".
            if (IDList.Length == 0 && btn.CommandName != "BtnAddShoppingCart")
            {
                WriteErrMsg("<li>对不起，您没有选择任何商品！</li>", "");
            }
            // The selected ids are passed on to the cart page for a batch add.
            ResponseRedirect("~/Shop/ShoppingCart.aspx?Action=batchadd&IDList=" + IDList);
        }
    }
}
