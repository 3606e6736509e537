/*
 * Adds per-page totals to the sales detail grid. RowDataBound adds each data row's SubTotal and
 * PresentExp to two fields on the page instance. DataBound, which fires after all rows are bound,
 * then trims the footer and writes those totals into it. A drop-down moves the grid to the page
 * matching its selected index and rebinds.
 */
using System;
using System.Collections;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 销售明细
    /// </summary>
    public partial class SaleListUI : AdminPage
    {
        /// <summary>
        /// Both totals start at zero on each request, because each request gets a new page object.
        /// They are complete only once every row of the current bind has passed through
        /// RowDataBound.
        /// </summary>
        decimal m_CurrentPageSubTotal = 0;
        int m_CurrentPageExp = 0;

        protected void DropCurrentPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            EgvSaleList.PageIndex = (sender as DropDownList).SelectedIndex;
            EgvSaleList.DataBind();
        }

        /// <summary>
        /// 计算并显示销售额小记及积分小计
        /// </summary>
        protected void EgvSaleList_DataBound(object sender, EventArgs e)
        {
            if (EgvSaleList.Rows.Count > 0)
            {
                GridViewRow footerRow = EgvSaleList.FooterRow;
                footerRow.CssClass = EgvSaleList.RowStyle.CssClass;

                ArrayList arraylist = SaleList.GetSumSubTotalAndExp();
                decimal sumSubTotal = DataConverter.CDecimal(arraylist[0]);
                int sumExp = DataConverter.CLng(arraylist[1]);

                // Removes leading footer cells until three remain. The first then spans 9 columns
                // as the label, leaving one cell for the amount and one for the points. For rows
                // with SubTotal 12.50 and 7.25, the amount cell shows 19.75.
                while (footerRow.Cells.Count != 3)
                {
                    footerRow.Cells.RemoveAt(0);
                }

                footerRow.HorizontalAlign = HorizontalAlign.Right;
                footerRow.Cells[0].ColumnSpan = 9;
                footerRow.Cells[0].Text = "本页合计：";
                footerRow.Cells[1].Text = m_CurrentPageSubTotal.ToString("N2");

                footerRow.Cells[2].HorizontalAlign = HorizontalAlign.Center;
                footerRow.Cells[2].Text = m_CurrentPageExp.ToString();
            }
        }

        protected void EgvSaleList_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                SaleListInfo model = e.Row.DataItem as SaleListInfo;
                m_CurrentPageSubTotal += model.SubTotal;
                m_CurrentPageExp += model.PresentExp;
            }
        }
    }
}
