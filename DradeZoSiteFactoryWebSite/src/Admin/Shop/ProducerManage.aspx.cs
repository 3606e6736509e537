/*
 * Manages the producer grid. A title taken from the query string is added as the last navigator
 * node. Row commands either set or clear the passed, on-top and elite flags, or delete a producer,
 * using the id in the command argument. The grid is rebound only when that call reports success.
 * Each data row gets on-top and elite marks built as HTML. A bulk delete removes the rows ticked
 * in the grid, then returns to this page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using System.Text;
using System.Web;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProducerManage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string producerTitle = RequestString("ProducerTitle");
            SmpNavigator.AdditionalNode = producerTitle;
        }

        protected void EgvProducer_RowCommand(object sender, CommandEventArgs e)
        {
           // Unknown command names leave this false, so the grid is not rebound for them.
           bool result = false;
            switch (e.CommandName)
            {
                case "Passed": //审核 
                    result = DradeZo.SiteFactory.Bll.Shop.Producer.SetPassed(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "CancelPassed": //取消审核
                    result = DradeZo.SiteFactory.Bll.Shop.Producer.SetPassed(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "OnTop": //固顶
                    result = DradeZo.SiteFactory.Bll.Shop.Producer.SetOnTop(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "CancelOnTop": //取消固顶
                    result = DradeZo.SiteFactory.Bll.Shop.Producer.SetOnTop(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "Elite":  //推荐 
                    result = DradeZo.SiteFactory.Bll.Shop.Producer.SetElite(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "CancelElite": //取消推荐
                    result = DradeZo.SiteFactory.Bll.Shop.Producer.SetElite(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "Del": //删除 
                    // The argument is passed as a string, the same form as the comma list used by
                    // the bulk delete.
                    result = DradeZo.SiteFactory.Bll.Shop.Producer.Delete (e.CommandArgument.ToString());
                    break;
                default:
                    result = false;
                    break;
            }
            if (result)
            {
                // Rebinding shows the changed flag or drops the deleted row without leaving the
                // page.
                EgvProducer.DataBind();
            }
        }

        protected void EgvProducer_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if ((e.Row.RowType == DataControlRowType.DataRow))
            {
                // The 'as' cast yields null for any other item type, and such rows are skipped.
                ProducerInfo producerInfo = e.Row.DataItem as ProducerInfo;
                if (!(producerInfo == null))
                {
                    Label lblProducerAttribute = e.Row.FindControl("LblProducerAttribute") as Label;
                    string strMsg = "";
                    // The mark is "固" for on top and "荐" for elite, joined by a space. Filler
                    // spaces stand in for a missing mark. A row with both gives "固&nbsp;荐"; a row
                    // with neither gives five non-breaking spaces.
                    if (producerInfo.OnTop)
                        strMsg = "<font color=blue>固</font>";
                    else
                        strMsg = "&nbsp;&nbsp;";
                    strMsg = strMsg + "&nbsp;";
                    if (producerInfo.IsElite) 
                        strMsg = strMsg + "<font color=green>荐</font>";
                    else
                        strMsg = strMsg + "&nbsp;&nbsp;";
                    lblProducerAttribute.Text = strMsg;
                }
            }
        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            // The empty builder is replaced at once by the grid's list of selected ids.
            StringBuilder producerId = new StringBuilder("");
            producerId = EgvProducer.SelectList;
            // With nothing ticked, an error is shown and the method returns before any delete is
            // attempted.
            if (producerId.Length == 0)
            {
                this.WriteErrMsg("<li>对不起，您还没选择要删除的厂商！</li>", "");
                return;
            }
            bool result = DradeZo.SiteFactory.Bll.Shop.Producer.Delete(producerId.ToString());
            if (result)
            {
                this.WriteSuccessMsg("删除厂商成功", "ProducerManage.aspx");
            }
            else
            {
                this.WriteErrMsg("删除失败", "");
            }
        }

    }
}
