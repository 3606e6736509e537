/*
 * Admin page for shopping carts. A request with Action=Clear deletes cart records older than the
 * span chosen by DatePartType and reports the outcome. The grid handlers show the notify column
 * only for carts with a user name and send the notify button to the SMS page. The row-bound
 * handler packs the cart id and user name into the button's CommandArgument, and the row command
 * splits them back apart.
 */
using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class ShoppingCartManage : AdminPage
    {
        protected ExtendedSiteMapPath SmpNavigator;
        protected ExtendedGridView GdvShoppingCart;
        protected ObjectDataSource OdsShoppingCart;

        protected void Page_Load(object sender, EventArgs e)
        {
            string strType = RequestString("SearchType");
            string strAction = RequestString("Action");
            int iDatePart = RequestInt32("DatePartType");
            // The clear runs on any request carrying Action=Clear, postbacks included.
            if (strAction == "Clear")
            {
                Clear(iDatePart);
            }
        }

        #region 清理购物车记录
        protected void Clear(int datePartType)
        {
            string txt = "";
            bool ok = true;
            // Only 0 to 3 are accepted (one day, one week, one month, three months). The text is
            // used only in the success message, and any other value stops before anything is
            // deleted.
            switch (datePartType)
            {
                case 0:
                    txt = "1天前";
                    break;
                case 1:
                    txt = "1个星期前";
                    break;
                case 2:
                    txt = "1个月前";
                    break;
                case 3:
                    txt = "3个月前";
                    break;
                default:
                    ok = false;
                    break;
            }
            if (!ok)
            {
                WriteErrMsg("指定的删除类型错误！");
                return;
            }

            var result = ShoppingCart.Delete(datePartType);
            // A positive count reports success and zero reports that nothing was deleted; a
            // negative result writes no message.
            if (result > 0)
            {
                WriteSuccessMsg("成功删除了 " +  txt+" 的记录！","ShoppingCartManage.aspx");
            }
            else if (result == 0)
            {
                WriteErrMsg("没有要删除的记录！", "ShoppingCartManage.aspx");
            }
            
        }
        #endregion

        protected void GdvShoppingCart_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var cart = e.Row.DataItem as ShoppingCartInfo;

                // Carts without a user name hide both the notify button and its result.
                if (string.IsNullOrEmpty(cart.UserName))//未注册购物车不显示 通知列
                {
                    ((Button) e.Row.FindControl("BtnInform")).Visible = false;
                    ((Literal)e.Row.FindControl("LtrInformResult")).Visible = false;
                }
                else
                {
                    //通知签收动作
                    ((Literal) e.Row.FindControl("LtrInformResult")).Text = cart.InformResult == 1 ? "√" : "×";
                    ((Button) e.Row.FindControl("BtnInform")).CommandArgument = cart.CartId + "$$$" + cart.UserName;
                }
            }
        }

        protected void GdvShoppingCart_RowCommand(object sender, CommandEventArgs e)
        {
            if (e.CommandName == "Inform")
            {
                var cmds = e.CommandArgument.ToString().Split(new[] {"$$$"}, StringSplitOptions.None);
                ResponseRedirect("../SMS/SmsMessageToUser.aspx?CartID=" + cmds[0] + "&UserName=" + cmds[1]);
            }
        }
    }
}
