/*
 * Shows the stored details of one invoice chosen by the InvoiceID query value, formatting money
 * with two decimals. The date uses the short date pattern, and the numeric invoice type is turned
 * into its name by a local switch.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class InvoiceItemDetail : AdminPage
    {
        /// <summary>
        /// Filled only on first load; an unknown id gives an error message instead of the detail
        /// labels.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                var invoiceId = RequestInt32("InvoiceID");
                var invoice = Invoice.GetInvoiceInfoById(invoiceId);
                if (!invoice.IsNull)
                {
                    LblClientName.Text = invoice.ClientName;
                    LblOrderNum.Text = invoice.OrderNum;
                    LblMoneyTotal.Text = invoice.MoneyTotal.ToString("0.00");
                    LblMoneyReceipt.Text = invoice.MoneyReceipt.ToString("0.00");
                    // The "d" format prints the date without time, in the short pattern of the
                    // current culture.
                    LblInvoiceDate.Text = invoice.InvoiceDate.ToString("d");
                    LblInvoiceType.Text = GetInvoiceType(invoice.InvoiceType);
                    LblInvoiceNum.Text = invoice.InvoiceNum;
                    LblInvoiceTitle.Text = invoice.InvoiceTitle;
                    LblInvoiceContent.Text = invoice.InvoiceContent;
                    LblTotalMoney.Text = invoice.TotalMoney.ToString("0.00");
                    LblDrawer.Text = invoice.Drawer;
                    LblInputer.Text = invoice.Inputer;
                    LblInputTime.Text = invoice.InputTime.ToString();
                    LbeMemo.Text = invoice.Memo;
                }
                else
                {
                    WriteErrMsg("<li>找不到对应的发票信息！");
                }
            }
        }

        /// <summary>
        /// Maps the type codes 0, 1 and 2 to names; any other code falls through the switch and
        /// yields an empty string.
        /// </summary>
        protected string GetInvoiceType(int invoiceType)
        {
            string invoiceTypeName = "";
            switch (invoiceType)
            {
                case 0:
                    invoiceTypeName = "地税普通发票";
                    break;
                case 1:
                    invoiceTypeName = "国税普通发票";
                    break;
                case 2:
                    invoiceTypeName = "增值税发票";
                    break;
            }
            return invoiceTypeName;
        }
    }
}
