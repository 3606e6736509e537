using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 购物车中的商品（CartId 所指购物车的商品记录）
    /// </summary>
    public class ShoppingCartUI : BaseUserControl
    {
        protected Repeater RptShoppingCart;

        /// <summary>
        /// 购物车ID
        /// </summary>
        public string CartId { get; set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            RptShoppingCart.DataSource = ShoppingCart.GetList(0, 0, 4, CartId);
            RptShoppingCart.DataBind();
        }
    }
}
