/*
 * Collects sales search criteria and either opens the sales list with them or exports the matching
 * sales as a spreadsheet. Both buttons call GetKeywords, which packs the eight filter inputs into
 * one pipe-separated string. BtnSearch_Click puts that string in the SaleList.aspx query string.
 * BtnExportExcel_Click passes it straight to SaleList.GetSaleList and writes the rows as an HTML
 * table served as an .xls download.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class SaleListSearch : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // Search redirects only when the page validators pass, while the export button does
            // not check Page.IsValid.
            if (Page.IsValid)
            {
                ResponseRedirect("SaleList.aspx?SearchType=11&KeyWord=" + GetKeywords());
            }
        }

        /// <summary>
        /// 按当前筛选条件导出Excel表格
        /// </summary>
        protected void BtnExportExcel_Click(object sender, EventArgs e)
        {
            // Passing 0 and int.MaxValue as the paging arguments fetches every match at once
            // instead of a single page.
            IList<SaleListInfo> SaleListList = SaleList.GetSaleList(0, int.MaxValue, (int)SearchType.SaleSearch, (int)SaleStatus.All, GetKeywords());
            StringBuilder str = new StringBuilder();

            // Clearing the response first drops any page output buffered so far, so the download
            // holds only the table.
            Response.Clear();
            Response.AppendHeader("content-disposition", "attachment;filename=SaleList.xls");
            // The body is encoded as GB2312, so the program that opens it must read that encoding
            // for the Chinese headers and names to show.
            Response.ContentEncoding = Encoding.GetEncoding("GB2312");
            Response.ContentType = "application/vnd.xls";
            str.Append("<table border='0' cellspacing='1' style='border-collapse: collapse;table-layout:fixed' " +
            "id='AutoNumber1' height='32'><tr>");
            str.Append("<td align='center'><b>下单时间</b></td>");
            str.Append("<td align='center'><b>订单编号</b></td>");
            str.Append("<td align='center'><b>客户名称</b></td>");
            str.Append("<td align='center'><b>用户名</b></td>");
            str.Append("<td align='center'><b>商品名称</b></td>");
            str.Append("<td align='center'><b>单位</b></td>");
            str.Append("<td align='center'><b>数量</b></td>");
            str.Append("<td align='center'><b>实价</b></td>");
            str.Append("<td align='center'><b>指定价</b></td>");
            str.Append("<td align='center'><b>金额</b></td>");
            str.Append("<td align='center'><b>积分</b></td></tr>");
            // Each row writes its 11 cells in the same order as the header row above.
            foreach (SaleListInfo model in SaleListList)
            {
                str.Append("<tr>");
                str.Append("<td align='center'>" + model.InputTime.ToString() + "</td>");
                str.Append("<td align='center'>" + DataSecurity.HtmlEncode(model.OrderNum) + "</td>");
                str.Append("<td align='center'>" + DataSecurity.HtmlEncode(model.ClientName) + "</td>");
                str.Append("<td align='center'>" + DataSecurity.HtmlEncode(model.UserName) + "</td>");
                str.Append("<td align='center'>" + DataSecurity.HtmlEncode(model.ProductName) + "</td>");
                str.Append("<td align='center'>" + model.Unit + "</td>");
                str.Append("<td align='center'>" + model.Amount.ToString() + "</td>");
                str.Append("<td align='center'>" + model.Price.ToString("N2") + "</td>");
                str.Append("<td align='center'>" + model.TruePrice.ToString("N2") + "</td>");
                str.Append("<td align='center'>" + model.SubTotal.ToString("N2") + "</td>");
                str.Append("<td align='center'>" + model.PresentExp.ToString() + "</td>");
                str.Append("</tr>");
            }
            Response.Write(str.ToString());
            // Response.End stops the request here, so the page's normal HTML is never rendered
            // after the table.
            Response.End();
        }

        /// <summary>
        /// 获取当前查询条件
        /// </summary>
        private string GetKeywords()
        {
            #region "处理并获取查询条件，格式为：开始ID|结束ID|下单时间开始|下单时间结束|订单编号|客户名称|用户名|商品名称"
            // Pipes are stripped from each text input, so a typed | cannot add a field and shift
            // the rest of the eight-part string.
            string tempTxtBeginId = TxtBeginId.Text.Trim().Replace("|", "");
            string tempTxtEndId = TxtEndId.Text.Trim().Replace("|", "");

            string tempDpkBegin = DpkBegin.Text;
            string tempDpkEnd = DpkEnd.Text;

            string tempTxtOrderNum = DataSecurity.FilterBadChar(TxtOrderNum.Text.Trim().Replace("|", ""));
            string tempTxtClientName = DataSecurity.FilterBadChar(TxtClientName.Text.Trim().Replace("|", ""));
            string tempTxtUserName = DataSecurity.FilterBadChar(TxtUserName.Text.Trim().Replace("|", ""));
            string tempTxtProductName = DataSecurity.FilterBadChar(TxtProductName.Text.Trim().Replace("|", ""));
            // With ids 10 and 20, empty dates, order number A|B and the other boxes empty, the
            // result is 10|20|||AB|||.
            return string.Format("{0}|{1}|{2}|{3}|{4}|{5}|{6}|{7}", tempTxtBeginId, tempTxtEndId, tempDpkBegin, tempDpkEnd, tempTxtOrderNum, tempTxtClientName, tempTxtUserName, tempTxtProductName);
            #endregion
        }
    }
}
