/*
 * Manages the brand list grid. Row commands toggle a brand's passed, on-top and elite flags or
 * delete it, each through the matching Trademark call with the row's id. The grid is rebound only
 * when that call reports success. Row binding renders the on-top and elite flags as short markers,
 * and the delete button removes all checked brands in one call.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class TrademarkManage : AdminPage
    {
        /// <summary>
        /// 页面加载。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The TrademarkTitle query value is added to the navigation trail on every request.
            string producerTitle = RequestString("TrademarkTitle");
            SmpNavigator.AdditionalNode = producerTitle;
        }
        /// <summary>
        /// 按列表中的命令名称操作。
        /// </summary>
        protected void EgvTrademark_RowCommand(object sender, CommandEventArgs e)
        {
            var isSuccess = false;
            switch (e.CommandName)
            {
                // Each command name pairs with a setter and a true or false value, and the
                // argument is converted to a numeric id with DataConverter.CLng.
                case "Passed":
                    isSuccess = Trademark.SetPassed(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "CancelPassed":
                    isSuccess = Trademark.SetPassed(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "OnTop":
                    isSuccess = Trademark.SetOnTop(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "CancelOnTop":
                    isSuccess = Trademark.SetOnTop(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "Elite":
                    isSuccess = Trademark.SetElite(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "CancelElite":
                    isSuccess = Trademark.SetElite(DataConverter.CLng(e.CommandArgument), false);
                    break;
                // Del passes the argument as text, the same form BtnDelete_Click uses for its id
                // list.
                case "Del":
                    isSuccess = Trademark.Delete(e.CommandArgument.ToString());
                    break;
                default:
                    // Unknown command names change nothing and skip the rebind.
                    isSuccess = false;
                    break;
            }
            if (isSuccess)
            {
                EgvTrademark.DataBind();
            }
        }
        protected void EgvTrademark_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var info = e.Row.DataItem as TrademarkInfo;
                if (info != null)
                {
                    var lblTrademarkAttribute = e.Row.FindControl("LblTrademarkAttribute") as Label;
                    var trademarkAttribute = "";
                    // A flag that is off is replaced by three non-breaking spaces, so each marker
                    // keeps its position. For example, an elite brand that is not on top shows
                    // blank space and then 荐.
                    if (info.OnTop)
                    {
                        trademarkAttribute += "<font color=blue>固</font> ";
                    }
                    else
                    {
                        trademarkAttribute += "&nbsp;&nbsp;&nbsp;";
                    }
                    if (info.IsElite)
                    {
                        trademarkAttribute += "<font color=green>荐</font> ";
                    }
                    else
                    {
                        trademarkAttribute += "&nbsp;&nbsp;&nbsp;";
                    }
                    lblTrademarkAttribute.Text = trademarkAttribute;
                }
            }
        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            var strBuild = new StringBuilder("");
            strBuild = EgvTrademark.SelectList;
            // An empty selection stops here with an error, before Delete is called.
            if (strBuild.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的品牌！</li>", "");
                return;
            }
            // On success the user is sent back to this manage page; on failure an error is shown.
            var result = Trademark.Delete(strBuild.ToString());
            if (result)
            {
                WriteSuccessMsg("删除品牌成功", "TrademarkManage.aspx");
            }
            else
            {
                WriteErrMsg("删除失败", "");
            }
        }
    }
}
