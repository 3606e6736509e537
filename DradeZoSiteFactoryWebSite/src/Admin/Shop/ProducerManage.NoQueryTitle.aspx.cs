/*
 * Backs the producer list grid EgvProducer. Row commands set or clear the passed, on-top and elite
 * flags, or delete one producer, using the id in CommandArgument. The grid rebinds only when the
 * call reports success. Row binding builds a short attribute label from OnTop and IsElite. The
 * bulk delete button sends the grid's selected ids to Producer.Delete as one string.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 厂商管理
    /// </summary>
    public partial class ProducerManage : AdminPage
    {
        protected void EgvProducer_RowCommand(object sender, CommandEventArgs e)
        {
            Boolean result = false;
            // An unknown command name falls to default, leaves result false and so causes no
            // rebind.
            switch (e.CommandName)
            {
                case "Passed":
                    result = Producer.SetPassed(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "CancelPassed":
                    result = Producer.SetPassed(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "OnTop":
                    result = Producer.SetOnTop(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "CancelOnTop":
                    result = Producer.SetOnTop(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "Elite":
                    result = Producer.SetElite(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "CancelElite":
                    result = Producer.SetElite(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "Del":
                    // Unlike the flag commands, Del passes the raw argument text. This is the same
                    // Delete call the bulk button uses for a whole selection.
                    result = Producer.Delete(e.CommandArgument.ToString());
                    break;
                default:
                    result = false;
                    break;
            }
            // A failed call leaves the grid as it was, and no message is shown.
            if (result) { EgvProducer.DataBind(); }
        }


        protected void EgvProducer_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            // Header, footer and pager rows are skipped, and the label is built only when DataItem
            // is a ProducerInfo.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ProducerInfo info = e.Row.DataItem as ProducerInfo;
                if (info != null)
                {
                    // The row template must hold a Label with ID LblProducerAttribute, whose Text
                    // is set below.
                    Label lblProducerAttribute = e.Row.FindControl("LblProducerAttribute") as Label;
                    string str = "";
                    // An unset flag writes two &nbsp; in place of its mark. This keeps the second
                    // mark in the same column on every row.
                    if (info.OnTop)
                    {
                        str += "<font color=blue>固</font>"; 
                    }
                    else { str += "&nbsp;&nbsp;"; }
                    // This single space separates the two marks. For example, OnTop true and
                    // IsElite false give the blue 固 mark followed by three &nbsp;.
                    str += "&nbsp;";
                    if (info.IsElite)
                    {
                        str += "<font color=green>荐</font>";
                    }
                    else { str += "&nbsp;&nbsp;"; }

                    lblProducerAttribute.Text = str;

                }
            }
        }



        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder("");
            sb = EgvProducer.SelectList;

            // An empty selection is reported before Delete is called.
            if (sb.Length == 0) { WriteErrMsg("<li>对不起，您还没选择要删除的厂商！</li>", ""); return; }
            // The whole selection goes to Delete in one call, so one message covers the entire
            // batch.
            Boolean result = Producer.Delete(sb.ToString());
            if (result) { WriteSuccessMsg("删除厂商成功", "ProducerManage.aspx"); }
            else { WriteErrMsg("删除失败", ""); }
        }
    }
}
