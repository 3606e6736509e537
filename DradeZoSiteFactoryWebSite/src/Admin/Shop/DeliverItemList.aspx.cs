/*
 * Lists shipping and return records under tabs for all, consignment and hand-back entries. Each
 * admin's last chosen tab is kept in a cookie named after the admin, so the first load reopens
 * that tab. The tab links call ShowBookmarks. BindDeliverItem marks the active tab, records the
 * type in a hidden field, updates the cookie, resets paging and rebinds the grid. Each row's
 * courier column shows the courier's short name.
 */
using System;
using System.Web;
using DradeZo.SiteFactory.Web.UI;
using System.Data;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Common;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class DeliverItemList : AdminPage
    {
        private string m_AdminShowType;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ExtendedLiteral LitAll;
        protected LinkButton LinkAll;
        protected ExtendedLiteral LitConsignment;
        protected LinkButton LinkConsignment;
        protected ExtendedLiteral LitHandBack;
        protected LinkButton LinkHandBack;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvDeliverItem;
        protected HiddenField HdnType;
        protected ObjectDataSource OdsDeliverItem;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Built on every request, postbacks included, because BindDeliverItem uses it as the
            // cookie name.
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_DeliverItemList_ShowType";
            if (!Page.IsPostBack)
            {
                HttpCookie cookie = Request.Cookies[m_AdminShowType];
                if (null != cookie)
                {
                    // The cookie value is the type last chosen, so a value of 3 reopens the
                    // consignment tab.
                    BindDeliverItem(DataConverter.CLng(cookie.Value));
                }
                else
                {
                    // Without a cookie the grid is not bound here, and only the All tab is marked
                    // current.
                    LitAll.Text = "id=\"current\"";
                }
            }
        }

        //绑定列表中每行的快递公司
        protected void EgvDeliverItem_OnRowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DeliverItemInfo deliverItem = e.Row.DataItem as DeliverItemInfo;


                Literal LitExpressCompany = (Literal)e.Row.FindControl("LitExpressCompany");
                LitExpressCompany.Text = GetExpressCompony(deliverItem.CourierId);
            }
        }

        //显示书签
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            // The tab link's CommandArgument holds the type number.
            LinkButton lb = (LinkButton)sender;
            BindDeliverItem(DataConverter.CLng(lb.CommandArgument));
        }

        /// <summary>
        /// 绑定发退货记录
        /// </summary>
        /// <param name="argument">发退货类型,为0时为全部记录</param>
        private void BindDeliverItem(int argument)
        {
            LitAll.Text = string.Empty;
            LitConsignment.Text = string.Empty;
            LitHandBack.Text = string.Empty;
            const string s = "id=\"current\"";
            // The attribute text marks one tab as current: 0 marks All, 3 consignment and 4
            // hand-back, and any other number leaves no tab marked.
            switch (argument)
            {
                case 0:
                    LitAll.Text = s;
                    break;
                case 3:
                    LitConsignment.Text = s;
                    break;
                case 4:
                    LitHandBack.Text = s;
                    break;


            }

            // The hidden field keeps the chosen type across postbacks.
            HdnType.Value = argument.ToString();

            //保存Cookie信息
            HttpCookie deliverItemCookie = Request.Cookies[m_AdminShowType];
            if (null == deliverItemCookie)
            {
                deliverItemCookie = new HttpCookie(m_AdminShowType, argument.ToString());
            }
            else
            {
                deliverItemCookie.Value = argument.ToString();
            }
            // No expiry is set, so the browser keeps the cookie only for its session.
            Response.Cookies.Add(deliverItemCookie);
            // Paging restarts at the first page so a newly chosen type never opens on a later page
            // number.
            EgvDeliverItem.PageIndex = 0;


            EgvDeliverItem.DataBind();
        }

        public string GetExpressCompony(int courierId)
        {
            CourierInfo courierInfo = Courier.GetCourier(courierId);
            return courierInfo.ShortName;
        }
    }
}
