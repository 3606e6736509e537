/*
 * Lists shopping carts for an admin and removes stale ones. When the Action query value is
 * "Clear", Page_Load passes DatePartType to Clear, which maps it to a label, calls
 * ShoppingCart.Delete and reports the result. For each data row, RowDataBound sets up the notify
 * button, packing the cart id and user name into its CommandArgument joined by "$$$". RowCommand
 * splits that string again and redirects to the SMS page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ShoppingCartManage : AdminPage
    {
        #region 页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            string searchType = RequestString("SearchType");
            string action = RequestString("Action");
            int datepartType = RequestInt32("DatePartType");//datepartType  0代表一天，1代表一个周，2代表一个月，3代表三个月
            // A clear is started only by the query string, so the same page serves both the list
            // and the delete action.
            if (action == "Clear")
            {
                Clear(datepartType);
            }
        }
        #endregion

        /// <summary>
        /// 按购物车的时间删除过期的无效购物车
        /// </summary>
        /// <param name="datePartType">删除类型</param>
        protected void Clear(int datePartType)
        {
            string DelInfoFlag = "";//删除类型描述

            bool flage = true;

            // Only codes 0 to 3 are accepted. For example, 2 produces the one-month label, while 4
            // reaches default, shows an error and returns before anything is deleted.
            switch (datePartType)
            {
                case 0:DelInfoFlag = "1天前"; break;
                case 1:DelInfoFlag = "1个星期前"; break;
                case 2:DelInfoFlag = "1个月前"; break;
                case 3:DelInfoFlag = "3个月前"; break;
                default:flage = false; break;
            }
            if (!flage)
            {
                WriteErrMsg("指定的删除类型错误！");
                return;
            }
            // Delete receives the same raw code, so its meaning of 0 to 3 must match this switch.
            // The success message names the chosen period.
            flage = ShoppingCart.Delete(datePartType) > 0;
            WriteSuccessMsg("成功删除了 " + DelInfoFlag + " 的记录！", "ShoppingCartManage.aspx");
        }

        protected void GdvShoppingCart_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // An empty UserName marks a guest cart. For such a row, the notify button and the
                // result are hidden, and the method returns before a CommandArgument is set.
                ShoppingCartInfo info = e.Row.DataItem as ShoppingCartInfo;
                //非正式会员隐藏通知按钮及通知结果
                if (string.IsNullOrEmpty(info.UserName))
                {
                    (e.Row.FindControl("BtnInform") as Button).Visible = false;
                    (e.Row.FindControl("LtrInformResult") as Literal).Visible = false;
                    return;
                }
                (e.Row.FindControl("LtrInformResult") as Literal).Text = info.InformResult == 1 ? "√" : "×";
                (e.Row.FindControl("BtnInform") as Button).CommandArgument = info.CartId + "$$$" + info.UserName;
            }
        }
        protected void GdvShoppingCart_RowCommand(object sender, CommandEventArgs e)
        {
            if (e.CommandName == "Inform")
            {
                // Splitting on "$$$" with StringSplitOptions.None gives the cart id in args[0] and
                // the user name in args[1]. Both are passed to the SMS page as the CartID and
                // UserName query values.
                string[] args = e.CommandArgument.ToString().Split(new string[1] { "$$$" }, System.StringSplitOptions.None);
                ResponseRedirect("../SMS/SmsMessageToUser.aspx?CartID=" + args[0] + "&UserName=" + args[1]);
            }
        }
    }
}
