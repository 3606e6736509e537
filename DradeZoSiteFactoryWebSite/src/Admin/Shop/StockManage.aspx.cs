/*
 * Lists stock documents (inbound and outbound), shows the line items of one of them, deletes
 * documents and exports them all to Excel. Choosing View on a stock row binds that document's
 * items into the detail grid. While those rows bind, each line amount is added to m_TotalMoney,
 * and the grid's DataBound handler then writes the total into the footer. The total is therefore
 * complete only after RowDataBound has run for every row of the current bind.
 */
using System;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class StockManage : AdminPage
    {
        /// <summary>
        /// Running sum of Amount × Price for the detail rows bound in this request. It starts at
        /// zero in each page instance and is read by EgvStockItem_DataBound to fill the footer.
        /// </summary>
        private decimal m_TotalMoney;

        /// <summary>
        /// 页面加载。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The page size is set only on the first request, so postbacks do not reset it.
                EgvStock.PageSize = 10;
            }
        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            // SelectList yields the ids of the checked rows as text; when nothing is checked the
            // text is empty and no delete is attempted.
            if (string.IsNullOrEmpty(EgvStock.SelectList.ToString()))
            {
                WriteErrMsg("请选择要删除的记录！");
            }
            else
            {
                DeleteStock(EgvStock.SelectList.ToString());
            }
        }

        private void DeleteStock(string idList)
        {
            if (Bll.Shop.StockManage.Delete(idList))
            {
                WriteSuccessMsg("删除成功！", "StockManage.aspx");
            }
            else
            {
                WriteErrMsg("删除失败！");
            }
        }

        protected void EgvStock_RowCommand(object sender, CommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "View":
                    UpdatePanel1.Visible = true;
                    // The argument packs the stock id, the stock type name and the document
                    // number, separated by '|'. For example, "12|InStock|RK001" gives id 12 and
                    // the title "入库单 RK001 明细"; any other type name gets the 出库单 prefix.
                    var argumentParts = e.CommandArgument.ToString().Split('|');
                    var sId = DataConverter.CLng(argumentParts[0]);
                    PnlStockItem.Visible = true;
                    LblTitle.Text = (argumentParts[1] == "InStock" ? "入库单 " : "出库单 ") + argumentParts[2] + " 明细";
                    EgvStockItem.DataSource = Bll.Shop.StockItem.GetListByStockId(sId);
                    EgvStockItem.DataBind();
                    break;
                default:
                    UpdatePanel1.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// 将明细绑定到GridView中。
        /// </summary>
        protected void EgvStockItem_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var stockItem = e.Row.DataItem as StockItemInfo;
                var lblMoney = e.Row.FindControl("LblMoney") as Label;
                var LblProductName = e.Row.FindControl("LblProductName") as Label;
                if (lblMoney != null)
                {
                    // The line amount is quantity times unit price, e.g. 3 × 12.50 = 37.50, shown
                    // with two decimals and added to the footer total.
                    var money = stockItem.Amount*stockItem.Price;
                    lblMoney.Text = money.ToString("0.00");
                    m_TotalMoney += money;
                }
                if (LblProductName != null)
                {
                    // A non-empty Property is appended in full-width parentheses. Otherwise an
                    // empty TableName marks a present, which is looked up by ProductId and
                    // labelled as a points-exchange item or a promotion. In every other case the
                    // plain product name is shown.
                    if (!string.IsNullOrEmpty(stockItem.Property))
                    {
                        LblProductName.Text = stockItem.ProductName + "（" + stockItem.Property + "）";
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(stockItem.TableName))
                        {
                            var info = Bll.Shop.Present.GetPresentById(stockItem.ProductId);
                            LblProductName.Text = info.PresentType == PresentType.Exchange
                                                      ? stockItem.ProductName + "（积分商品）"
                                                      : stockItem.ProductName + "（促销）";
                        }
                        else
                        {
                            LblProductName.Text = stockItem.ProductName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 为GridView创建合计栏。
        /// </summary>
        protected void EgvStockItem_DataBound(object sender, EventArgs e)
        {
            // The footer is rebuilt only when there are item rows; with none, the delete button is
            // disabled instead.
            if (EgvStockItem.Rows.Count > 0)
            {
                var row = EgvStockItem.FooterRow;
                row.CssClass = EgvStockItem.RowStyle.CssClass;
                row.HorizontalAlign = HorizontalAlign.Right;
                // Leading cells are removed until two remain. The first spans five columns and
                // holds the label, and the second holds the money total, so the footer covers six
                // columns.
                while (row.Cells.Count != 2)
                {
                    row.Cells.RemoveAt(0);
                }
                row.Cells[0].ColumnSpan = 5;
                row.Cells[0].Text = "<b>合 计：</b>";
                row.Cells[1].Text = m_TotalMoney.ToString("0.00");
            }
            else
            {
                BtnDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Deletes the single stock whose StockId key the grid supplies and rebinds the list. It
        /// also hides the detail panel, which may still show the deleted stock's items.
        /// </summary>
        protected void EgvStock_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            var keys = e.Keys;
            Bll.Shop.StockManage.Delete(keys["StockId"].ToString());
            EgvStock.DataBind();
            PnlStockItem.Visible = false;
        }

        protected void BtnExportExcel_Click(object sender, EventArgs eventArgs)
        {
            var keyType = RequestInt32("SearchType");
            var keyWord = RequestString("Keyword");
            //导出全部库存
            var stock = Bll.Shop.StockManage.GetList(0, 0, keyType, keyWord);
            var sb = new System.Text.StringBuilder();
            // The response is cleared, sent as an attachment named Stocks.xls and encoded as
            // GB2312. The body is an HTML table, and Response.End stops the rest of the page from
            // being written after it.
            Response.Clear();
            Response.AppendHeader("content-disposition", "attachment;filename=Stocks.xls");
            Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
            Response.ContentType = "application/vnd.xls";
            sb.Append("<table border='1' cellspacing='1' style='border-collapse: collapse;table-layout:fixed' id='AutoNumber1' height='32'>");
            sb.Append("<tr align='center' style='font-weight:bold;'>");
            // Every row has seven cells. Stock rows fill five and pad with two empty cells, and
            // item rows leave the first cell empty so the items sit indented under their stock.
            NewCell(sb, "style='background-color:#ccc'", "单据编号", "录入时间", "录入者", "备注", "单据类型", "", "");
            sb.Append("</tr>");
            foreach (var item in stock)
            {
                sb.Append("<tr align='center' style='font-weight:bold;'>");
                var stockType = item.StockType == StockType.InStock ? "入库单" : "出库单";
                NewCell(sb, "style='background-color:#eee'", DataSecurity.HtmlEncode(item.StockNum), item.InputTime.ToString("yyyy-MM-dd HH:mm:ss"), DataSecurity.HtmlEncode(item.Inputer), DataSecurity.HtmlEncode(item.Remark), stockType, "", "");
                //导出此单据明细
                var stockItems = Bll.Shop.StockItem.GetListByStockId(item.StockId);
                if (stockItems.Count > 0)
                {
                    sb.Append("<tr><td></td><td  colspan='6' align='center'>").Append(stockType + item.StockNum + "明细").Append("</td></tr>");
                    sb.Append("<tr>");
                    NewCell(sb, "align='center'", "", "商品名称", "商品编号", "单位", "数量", "价格", "金额");
                    sb.Append("</tr>");
                }
                foreach (var itemss in stockItems)
                {
                    sb.Append("<tr>");
                    NewCell(sb, "", "", DataSecurity.HtmlEncode(itemss.ProductName), '\u001e' + DataSecurity.HtmlEncode(itemss.ProductNum), itemss.Unit, (itemss.Amount).ToString(), (itemss.Price).ToString("0.00"), (itemss.Price * itemss.Amount).ToString("0.00"));
                }
                sb.Append("</tr>");
            }
            Response.Write(sb.ToString());
            Response.End();
        }

        /// <summary>
        /// Writes one td per value, each with the same attribute text. Values are appended
        /// unencoded, so callers HtmlEncode the data fields they pass.
        /// </summary>
        private void NewCell(System.Text.StringBuilder sb, string tdStyle, params string[] values)
        {
            foreach (var value in values)
            {
                sb.Append("<td ").Append(tdStyle).Append(">").Append(value).Append("</td>");
            }
        }
    }
}
