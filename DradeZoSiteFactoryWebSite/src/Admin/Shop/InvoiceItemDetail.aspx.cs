/*
 * Read-only admin page that shows one invoice found by the InvoiceID query value. First load fills
 * labels from the invoice record, with money to two decimals and the date in short form.
 * GetInvoiceType turns the numeric type into a label. If no invoice is found, an error message is
 * shown instead.
 */
using System;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Enumerations.Shop;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// 发票详细信息
    /// </summary>
    public partial class InvoiceItemDetail : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.WebControls.Label LblClientName;
        protected System.Web.UI.WebControls.Label LblOrderNum;
        protected System.Web.UI.WebControls.Label LblMoneyTotal;
        protected System.Web.UI.WebControls.Label LblMoneyReceipt;
        protected System.Web.UI.WebControls.Label LblInvoiceDate;
        protected System.Web.UI.WebControls.Label LblInvoiceType;
        protected System.Web.UI.WebControls.Label LblInvoiceNum;
        protected System.Web.UI.WebControls.Label LblInvoiceTitle;
        protected System.Web.UI.WebControls.Label LblInvoiceContent;
        protected System.Web.UI.WebControls.Label LblTotalMoney;
        protected System.Web.UI.WebControls.Label LblDrawer;
        protected System.Web.UI.WebControls.Label LblInputer;
        protected System.Web.UI.WebControls.Label LblInputTime;
        protected System.Web.UI.WebControls.Label LbeMemo;

        /// <summary>
        /// 页面加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                int invoiceID = RequestInt32("InvoiceID");
                InvoiceInfo ii = Invoice.GetInvoiceInfoById(invoiceID);
                // IsNull marks a lookup that found no invoice.
                if (!ii.IsNull)
                {

                    LblClientName.Text = ii.ClientName;
                    LblOrderNum.Text = ii.OrderNum;
                    LblMoneyTotal.Text = ii.MoneyTotal.ToString("0.00");
                    LblMoneyReceipt.Text = ii.MoneyReceipt.ToString("0.00");
                    // Uses the current culture's short date pattern; the input time keeps the
                    // default full DateTime format.
                    LblInvoiceDate.Text = ii.InvoiceDate.ToString("d");
                    LblInvoiceType.Text = GetInvoiceType(ii.InvoiceType);
                    LblInvoiceNum.Text = ii.InvoiceNum;
                    LblInvoiceTitle.Text = ii.InvoiceTitle;
                    LblInvoiceContent.Text = ii.InvoiceContent;
                    LblTotalMoney.Text = ii.TotalMoney.ToString("0.00");
                    LblDrawer.Text = ii.Drawer;
                    LblInputer.Text = ii.Inputer;
                    LblInputTime.Text = ii.InputTime.ToString();
                    LbeMemo.Text = ii.Memo;

                }
                else
                {
                    WriteErrMsg("<li>找不到对应的发票信息！"); 
                }
               
            }
        }

        /// <summary>
        /// 获取发票类型
        /// </summary>
        /// <param name="invoiceType">发票类型</param>
        /// <returns>发票类型</returns>
        protected string GetInvoiceType(int invoiceType)
        {
            // Maps the stored type code: 0, 1 and 2 each have a label, and any other code yields
            // an empty string, so the label shows nothing.
            string strType="";
            switch (invoiceType)
            {
                case 0:
                    strType = "地税普通发票";
                    break;
                case 1:
                    strType = "国税普通发票";
                    break;
                case 2:
                    strType = "增值税发票";
                    break;
               
            }
            return strType;
        }
    }
}
