/*
 * Lists stock slips in a paged grid and shows a chosen slip's items with per-row and total
 * amounts. Detail rows add their money to a page field during row binding, and the grid's
 * DataBound handler then writes that total into the footer. Slips can be deleted by selection or
 * by row. The list, filtered by the SearchType and Keyword query values, can be downloaded as an
 * HTML table served as an Excel file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public class StockManage : AdminPage
    {
        /// <summary>
        /// Running total of amount times price for the detail grid; it is filled during row binding
        /// and read once the bind finishes.
        /// </summary>
        private decimal m_TotalMoney;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel UpdatePanel2;
        protected ObjectDataSource ObsStock;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvStock;
        protected Button BtnDelete;
        protected Button BtnExportExcel;
        protected UpdatePanel UpdatePanel1;
        protected Panel PnlStockItem;
        protected Label LblTitle;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvStockItem;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The page size is set on the first load only.
                EgvStock.PageSize = 10;
            }

        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {


            // SelectList holds the ticked ids as a string; an empty string stops with an error.
            if (string.IsNullOrEmpty(EgvStock.SelectList.ToString()))
            {
                WriteErrMsg("请选择要删除的记录！");
                return;
            }
            DeleteStock(EgvStock.SelectList.ToString());
        }

        private void DeleteStock(string idList)
        {
            if (DradeZo.SiteFactory.Bll.Shop.StockManage.Delete(idList))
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
                    {
                        UpdatePanel1.Visible = true;
                        // The argument packs the id, type and number separated by '|'. For example
                        // "15|InStock|A1" shows the items of slip 15 titled as an in slip, and any
                        // type other than InStock is titled as an out slip.
                        string[] str = e.CommandArgument.ToString().Split(new char[] { '|' });
                        int stickId = DataConverter.CLng(str[0]);
                        PnlStockItem.Visible = true;
                        LblTitle.Text = (str[1] == "InStock" ? "入库单 " : "出库单 ") + str[2] + " 明细";
                        EgvStockItem.DataSource = StockItem.GetListByStockId(stickId);
                        EgvStockItem.DataBind();
                    }
                    break;
                default:
                    // Any other command hides the detail panel.
                    UpdatePanel1.Visible = false;
                    break;
            }
        }

        protected void EgvStockItem_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                StockItemInfo itemInfo = e.Row.DataItem as StockItemInfo;
                Label lblMoney = e.Row.FindControl("LblMoney") as Label;
                Label lblProductName = e.Row.FindControl("LblProductName") as Label;

                if (lblMoney != null)
                {
                    // Example: 3 units at 4.50 show 13.50 and add 13.50 to the total.
                    decimal price = itemInfo.Amount * itemInfo.Price;
                    lblMoney.Text = price.ToString("0.00");
                    m_TotalMoney += price;
                }
                if(lblProductName!=null)
                {
                    // The name gets the property in brackets, or a present mark when TableName is
                    // empty.
                    if (!string.IsNullOrEmpty(itemInfo.Property))
                    {
                        lblProductName.Text = itemInfo.ProductName + "（" + itemInfo.Property + "）";
                    }
                    else if (string.IsNullOrEmpty(itemInfo.TableName))
                    {
                        lblProductName.Text = itemInfo.ProductName + "（促销）";
                    }
                    else
                    {
                        lblProductName.Text = itemInfo.ProductName;
                    }                    
                }
               
                
            }
        }

        /// <summary>
        /// Runs after all rows are bound, so the total is complete. Leading footer cells are
        /// removed until two remain; the first spans 5 columns as the label and the second shows
        /// the total, e.g. 13.50 plus 12.00 gives 25.50.
        /// </summary>
        protected void EgvStockItem_DataBound(object sender, EventArgs e)
        {
            if (EgvStockItem.Rows.Count > 0)
            {
                GridViewRow gvr = EgvStockItem.FooterRow;
                gvr.CssClass = EgvStockItem.RowStyle.CssClass;
                gvr.HorizontalAlign = HorizontalAlign.Right;
                while (gvr.Cells.Count != 2)
                {
                    gvr.Cells.RemoveAt(0);
                }
                gvr.Cells[0].ColumnSpan = 5;
                gvr.Cells[0].Text = "<b>合 计：</b>";
                gvr.Cells[1].Text = m_TotalMoney.ToString("0.00");
            }
            else
            {
                // With no detail rows the delete button is disabled.
                BtnDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Deletes the slip by its StockId key, rebinds, and hides the detail panel, which may
        /// still show that slip's items.
        /// </summary>
        protected void EgvStock_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            DradeZo.SiteFactory.Bll.Shop.StockManage.Delete(e.Keys["StockId"].ToString());
            EgvStock.DataBind();
            PnlStockItem.Visible = false;
        }

        protected void BtnExportExcel_Click(object sender, EventArgs e)
        {
            // Loads the slips matching the SearchType and Keyword query values, with 0 passed for
            // the first two arguments.
            IList<StockInfo> list = DradeZo.SiteFactory.Bll.Shop.StockManage.GetList(0, 0, RequestInt32("SearchType"),RequestString("Keyword"));
            StringBuilder sb = new StringBuilder();
            // The response is cleared and replaced by an HTML table sent as a Stocks.xls
            // attachment in GB2312, so the browser offers it as an Excel download.
            Response.Clear();
            Response.AppendHeader("content-disposition", "attachment;filename=Stocks.xls");
            Response.ContentEncoding = Encoding.GetEncoding("GB2312");
            Response.ContentType = "application/vnd.xls";

            sb.Append("<table border='1' cellspacing='1' style='border-collapse: collapse;table-layout:fixed' id='AutoNumber1' height='32'>");
            sb.Append("<tr align='center' style='font-weight:bold;'>");
            NewCell(sb, "style='background-color:#ccc'", "单据编号", "录入时间", "录入者", "备注", "单据类型", "", "");
            sb.Append("</tr>");
            foreach (StockInfo item in list)
            {
                sb.Append("<tr align='center' style='font-weight:bold;'>");
                string strType = item.StockType == StockType.In ? "入库单" : "出库单";
                NewCell(sb, "style='background-color:#eee'", DataSecurity.HtmlEncode(item.StockNum), item.InputTime.ToString("yyyy-MM-dd HH:mm:ss"), DataSecurity.HtmlEncode(item.Inputer), DataSecurity.HtmlEncode(item.Remark), strType, "", "");

                IList<StockItemInfo> itemList = StockItem.GetListByStockId(item.StockId);
                // A detail heading is written only for slips that have items.
                if (itemList.Count > 0)
                {
                    sb.Append("<tr><td></td><td  colspan='6' align='center'>").Append(strType + item.StockNum + "明细").Append("</td></tr>");
                    sb.Append("<tr>");
                    NewCell(sb, "align='center'", "", "商品名称", "商品编号", "单位", "数量", "价格", "金额");
                    sb.Append("</tr>");
                }
                foreach (StockItemInfo itemInfo in itemList)
                {
                    sb.Append("<tr>");
                    NewCell(sb, "", "", DataSecurity.HtmlEncode(itemInfo.ProductName), '\u001E' + DataSecurity.HtmlEncode(itemInfo.ProductNum), itemInfo.Unit, itemInfo.Amount.ToString(), itemInfo.Price.ToString("0.00"), (itemInfo.Price * itemInfo.Amount).ToString("0.00"));
                }
                sb.Append("</tr>");
            }

            Response.Write(sb.ToString());
            // Response.End stops the page after the table, so no page markup follows it.
            Response.End();
        }

        /// <summary>
        /// Appends one td per value, each with the same attribute text. Values are written as
        /// given, so callers encode any text that may hold markup.
        /// </summary>
        private void NewCell(StringBuilder sb, string tdStyle, params string[] values)
        {
            foreach (string item in values)
            {
                sb.Append("<td ").Append(tdStyle).Append(">").Append(item).Append("</td>");
            }
        }
    }
}
