/*
 * Lists trademarks in a grid bound through an ObjectDataSource and handles per-row actions and
 * batch delete. RowCommand maps each command name to a Trademark call: approve, pin on top or
 * recommend, each with its cancel, plus delete. It rebinds the grid only when that call reports
 * success. RowDataBound fills a marker label for pinned and recommended items. The delete button
 * removes every row selected in the grid in one Trademark.Delete call.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    [Control("Admin/Shop/ControlAdmin/ucShopAdminMenu.ascx", "TrademarkManage")]
    /// <summary>
    /// 商城 - 品牌设置
    /// </summary>
    public partial class TrademarkManage : AdminPage
    {
        #region 构件声明
      

        /// <summary>
        /// Smp 导航
        /// </summary>
        protected ExtendedSiteMapPath SmpNavigator;
        /// <summary>
        /// 品牌管理列表
        /// </summary>
        protected ExtendedGridView EgvTrademark;
       /// <summary>
       /// 品牌管理列表 ObjectDataSource
       /// </summary> 
        protected ObjectDataSource OdsTrademark;
       
        /// <summary>
        /// 删除
        /// </summary>
        protected ExtendedButton BtnDelete;

        #endregion

        #region 行事件
        /// <summary>
        /// 赋给接受按钮参数
        /// </summary>
        protected void EgvTrademark_RowCommand(object sender, CommandEventArgs e)
        {
           
            // Unknown command names leave isTrue false, so the grid is not rebound.
            bool isTrue=false;
            switch (e.CommandName)
            {
                case "Passed"://通过审核
                    // CommandArgument carries the row's trademark id, converted to a number for
                    // each flag-setting call.
                    isTrue = Trademark.SetPassed(DataConverter.CLng(e.CommandArgument), true); break;
                case "CancelPassed"://取消审核
                    isTrue = Trademark.SetPassed(DataConverter.CLng(e.CommandArgument), false); break;
                case "OnTop"://固顶
                    isTrue = Trademark.SetOnTop(DataConverter.CLng(e.CommandArgument), true); break;
                case "CancelOnTop"://取消固顶
                    isTrue = Trademark.SetOnTop(DataConverter.CLng(e.CommandArgument), false); break;
                case "Elite"://推荐
                    isTrue = Trademark.SetElite(DataConverter.CLng(e.CommandArgument), true); break;
                case "CancelElite"://取消推荐
                    isTrue = Trademark.SetElite(DataConverter.CLng(e.CommandArgument), false); break;
                case "Del"://删除
                    // Delete takes the argument as a string. This is the same method the batch
                    // delete button calls with the grid's selection list.
                    isTrue = Trademark.Delete(e.CommandArgument.ToString()); break;
                default: isTrue = false; break;

            }
            // A successful change rebinds the grid so the markers and state columns show the new
            // values.
            if (isTrue)
            {
                EgvTrademark.DataBind();
            }
        }
        /// <summary>
        /// 绑定EgvTrademark控件
        /// </summary>
        protected void EgvTrademark_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped. Only data rows have a trademark item and
            // a marker label.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                TrademarkInfo modelTrademark = e.Row.DataItem as TrademarkInfo;
                if (null != modelTrademark)
                {
                    Label trademarkAttribute = e.Row.FindControl("LblTrademarkAttribute") as Label;
                    string trademarkAttributeString = "";
                    // Each marker takes a coloured character or three non-breaking spaces, so the
                    // two markers keep their positions. Example: not on top but recommended gives
                    // "&nbsp;&nbsp;&nbsp;" followed by the green 荐.
                    if (modelTrademark.OnTop == true)
                    {
                        trademarkAttributeString += "<font color=blue>固</font> ";
                    }else{
                        trademarkAttributeString += "&nbsp;&nbsp;&nbsp;";
                    }
                    if (modelTrademark.IsElite == true)
                    {
                        trademarkAttributeString += "<font color=green>荐</font> ";
                    }else
                    {
                        trademarkAttributeString += "&nbsp;&nbsp;&nbsp;";
                    }
                   
                    trademarkAttribute.Text = trademarkAttributeString;
                
                }
            }
            
        }
       
        #endregion
        /// <summary>
        /// 批量删除
        /// </summary>
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder("");
           sb = EgvTrademark.SelectList;
            // An empty selection shows an error and nothing is deleted.
            if (sb.Length==0)
            {
                this.WriteErrMsg("<li>对不起，您还没选择要删除的品牌！</li>", "");
            }
            else
            {
                bool isTrue = Trademark.Delete(sb.ToString());
                if (isTrue)
                {
                    this.WriteSuccessMsg("删除品牌成功", "TrademarkManage.aspx");
                }
                else
                {
                    this.WriteErrMsg("删除失败", "");
                }
            }
        }
    }
}
