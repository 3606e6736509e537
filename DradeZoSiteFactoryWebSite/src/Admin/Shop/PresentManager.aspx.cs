/*
 * Admin grid of presents or credit products, selected by the Type query value. The type and its
 * display name are stored in hidden fields and read back through CurrentPresentType on postbacks.
 * In credit-product mode the grid relabels its columns and shows column 6. Row binding formats the
 * price cell as credits or as original and current prices. A single row is deleted through the
 * "Del" row command after CheckPresnt, which also deletes its stock items. BtnDelete_Click sorts
 * the checked rows into blocked groups and deletes the rest, then clears their stock items and
 * shows one combined message.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class PresentManager : AdminPage
    {
        /// <summary>
        /// 路径导航
        /// </summary>
        protected ExtendedSiteMapPath SmpNavigator;

        protected ExtendedGridView EgvPresent;
        protected ObjectDataSource ObjPresent;
        protected Button BtnDelete;
        protected HiddenField HdnPresentType;
        protected HiddenField HdnTypeName;

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing Type defaults to 0.
            var type = (PresentType) RequestInt32("Type", 0);
            HdnPresentType.Value = ((int) type).ToString("D");
            HdnTypeName.Value = Bll.Shop.Present.GetPresentTypeName(type);

            if (!IsPostBack)
            {
                EgvPresent.RowDblclickUrl = "PresentView.aspx?Type=" + HdnPresentType.Value + "&presentId={$Field}";

                if (type == PresentType.CreditProduct)
                {
                    // Column indexes 0, 2 and 6 depend on the column order in the page markup.
                    EgvPresent.Columns[0].HeaderText = HdnTypeName.Value + "名称";
                    EgvPresent.Columns[2].HeaderText = "换购积分";
                    EgvPresent.Columns[2].ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                    EgvPresent.Columns[6].Visible = true;
                    BtnDelete.Text = "删除选择的" + HdnTypeName.Value;
                    Page.Title = HdnTypeName.Value + "管理";
                }
            }
        }
        
        /// <summary>
        /// GridView的RowDataBound事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        protected void EgvPresent_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
			{
                var info = e.Row.DataItem as PresentInfo;
                if (info != null)
                {
                    Label LblPrice = e.Row.FindControl("LblPrice") as Label;

                    // CurrentPresentType reads the hidden field, so it matches the Type used when
                    // the page first loaded.
                    if (CurrentPresentType == PresentType.CreditProduct)
                    {
                        LblPrice.Text = info.NeedCredits.ToString();

                        var LblProperty = (Label)e.Row.FindControl("LblProperty");
                    }
                    else
                    {
                        // A discounted item shows the market price struck through in red; for
                        // example, a market price of 100.00 with a price of 80.00 shows 100.00
                        // crossed out and a current price of 80.00. Otherwise both prices are
                        // shown plainly.
                        if (info.Price < info.PriceMarket)
                            LblPrice.Text =
                                "原价：<span style='Color:Red;TEXT-DECORATION: line-through'>" +
                                info.PriceMarket.ToString("0.00") + "</span><br />现价：" + info.Price.ToString("0.00");
                        else
                            LblPrice.Text = "原价：" + info.PriceMarket.ToString("0.00") + "<br />现价：" +
                                            info.Price.ToString("0.00");
                    }

                    // Shows the term number followed by the HTML that EnumToHtml produces for its
                    // unit.
                    var LblServiceTerm = e.Row.FindControl("LblServiceTerm") as Label;
                    if (LblServiceTerm != null)
                        LblServiceTerm.Text = info.ServiceTerm +
                                              EnumToHtml<ServiceTermUnit>(info.ServiceTermUnit);
                }
			}
        }

        /// <summary>
        /// GridView的RowCommand事件
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        protected void EgvPresent_RowCommand(object sender, CommandEventArgs e)
        {
            // The command argument holds the record id as text and is passed unchanged to the
            // delete calls.
            string presentId = e.CommandArgument.ToString();

            switch (e.CommandName)
            {
                case "Del":
                    // CheckPresnt runs first; the present and then its stock-item rows are deleted
                    // for the same id.
                    CheckPresnt(DataConverter.CLng(presentId));
                    Bll.Shop.Present.DeletePresents(presentId);
                    Bll.Shop.StockItem.DeletePresentById(presentId);

                    // Rebinding refreshes the grid so the deleted row disappears.
                    EgvPresent.DataBind();
                    break;
                case "Modify":
                    ResponseRedirect("Present.aspx?Type=" + HdnPresentType.Value + "&Action=Modify&ID=" + presentId);
                    break;
            }
        }

        /// <summary>
        /// For the Present type, checks bundling with normal products and then membership in a
        /// promotion plan, reporting only the first that applies; for every type, it also checks
        /// whether the record appears in orders.
        /// </summary>
        private void CheckPresnt(int id)
        {
            if (CurrentPresentType == PresentType.Present)
            {
                if (Bll.Shop.Product.ExistsPresent(id))
				{
                    WriteErrMsg("不能删除此促销商品，它已捆绑了正常商品一起销售！");
				}
				else if (Bll.Shop.PresentProject.ExistsPresent(id))
				{
                    WriteErrMsg("不能删除此促销商品，它已存在于促销方案中！");
				}
            }

			if (Bll.Shop.OrderItem.ExistsPresent(id))
			{
                WriteErrMsg("不能删除此"+HdnTypeName.Value+"，它已存在于订单中！");
			}
        }

        /// <summary>
        /// 删除选中的记录
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            // Shows an error and returns when no row is selected.
            if (EgvPresent.SelectList.Length == 0)
            {
                WriteErrMsg("请选择要删除的" + HdnTypeName.Value + "！");
                return;
            }

            var sbInOrders = new StringBuilder();//不能删除，因为它已存在于订单中
            var sbBundled = new StringBuilder();//不能删除，因为它已捆绑了正常商品一起销售
            var sbInPromotions = new StringBuilder();//不能删除，因为它已存在于促销方案中
            var sbDeleted = new StringBuilder();
            var sbPresentIds = new StringBuilder();//能够删除商品ID

            // Each checked row is tested in a fixed order: bundled, then in orders, then in
            // promotion plans. Only rows that match none of these are deleted right away.
            foreach (GridViewRow row in EgvPresent.Rows)
            {
                var chk = (CheckBox) row.FindControl("CheckBoxButton");
                if (chk.Checked == false)
                    continue;

                // The id and name come from DataKeys, so the grid's data keys must include both
                // PresentId and PresentName.
                int presentId = DataConverter.CLng(EgvPresent.DataKeys[row.RowIndex]["PresentId"]);
                string presentName = EgvPresent.DataKeys[row.RowIndex]["PresentName"].ToString();

                if (Product.ExistsPresent(presentId))
                    sbBundled.AppendString(presentName);
                else if (OrderItem.ExistsPresent(presentId))
                    sbInOrders.AppendString(presentName);
                else if (PresentProject.ExistsPresent(presentId))
                    sbInPromotions.AppendString(presentName);
                else
                {
                    sbDeleted.AppendString(presentName);
                    Bll.Shop.Present.DeletePresents(presentId.ToString());
                    // The ids of deleted rows are collected with a "," separator, so a single call
                    // removes all their stock items.
                    sbPresentIds.AppendString(presentId.ToString(), ",");
                }
            }

            //删除库存表中和该促销商品有关的库存信息
            Bll.Shop.StockItem.DeletePresentById(sbPresentIds.ToString());

            var sbMessage = new StringBuilder();

            // The bundled and promotion groups are reported only for the Present type, although
            // every row was tested against them.
            if (CurrentPresentType == PresentType.Present)
            {
                if (sbBundled.Length != 0)
                {
                    sbMessage.Append("不能删除以下促销商品，它已捆绑了正常商品一起销售！<br />");
                    sbMessage.Append(sbBundled.ToString()).Append("<br /><br />");
                }
                if (sbInPromotions.Length != 0)
                {
                    sbMessage.Append("不能删除以下促销商品，它已存在于促销方案中！<br />");
                    sbMessage.Append(sbInPromotions.ToString()).Append("<br /><br />");
                }
            }

            if (sbInOrders.Length != 0)
            {
                sbMessage.Append("不能删除以下" + HdnTypeName.Value + "，它已存在于订单中！<br />");
                sbMessage.Append(sbInOrders.ToString()).Append("<br /><br />");
            }

            // When nothing was deleted, the message lists only the blocked groups as an error.
            // Otherwise the blocked groups are followed by the deleted names as a success message;
            // both lead back to the list for the same Type.
            if (sbDeleted.Length == 0)
            {
                WriteErrMsg(sbMessage.ToString(), "PresentManager.aspx?Type=" + HdnPresentType.Value);
            }
            else
            {
                string message = sbMessage.Append("成功删除以下" + HdnTypeName.Value + "！<br />").Append(sbDeleted).ToString();
                WriteSuccessMsg(message, "PresentManager.aspx?Type=" + HdnPresentType.Value);
            }
        }

        /// <summary>
        /// Parses the hidden field on each access, so it reflects the type written in Page_Load.
        /// </summary>
        private PresentType CurrentPresentType
        {
            get { return (PresentType) DataConverter.CLng(HdnPresentType.Value); }
        }
    }
}
