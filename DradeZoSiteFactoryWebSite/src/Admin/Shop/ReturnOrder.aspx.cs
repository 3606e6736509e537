/*
 * Refunds money on an order to its customer or its agent. On first load BindOrderInf fills the
 * labels from the order named by the OrderID query value, and for agent orders it adds and selects
 * the agent entry. Changing the list swaps LblUserName between the two names. BtnSave_Click then
 * reads that label as the payee and credits either the agent through Agent.ReturnOrder or the
 * customer's balance through UserMoney. On success it may send a text and then writes a history
 * line. The two message overrides pass an empty return address when the page runs in the float
 * dialog, and they may call a parent script named by ReturnJs.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    using DradeZo.Framework.Common;
    using DradeZo.SiteFactory.Bll.Shop;
    using DradeZo.SiteFactory.Bll.UserManage;
    using DradeZo.SiteFactory.Model;
    using DradeZo.SiteFactory.Model.Shop;
    using DradeZo.SiteFactory.Model.UserManage;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Pays money back to the order's customer or agent and logs it in the order history. It can
    /// also text the customer.
    /// </summary>
    public class ReturnOrder : AdminPage
    {
        protected Button BtnSave;
        protected CheckBox ChkIsSendMessage;
        protected Label LblOrderID;
        protected Label LblOrderTotal;
        protected Label LblUserName;
        protected RangeValidator rangMoney;
        protected TextBox TxtMoney;
        protected DropDownList dropReturnObject;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        /// <summary>
        /// Called only from the first, non-postback load, so the agent entry is inserted once per
        /// visit and is not added again on later postbacks.
        /// </summary>
        private void BindOrderInf()
        {
            OrderInfo orderById = DradeZo.SiteFactory.Bll.Shop.Order.GetOrderById(RequestInt32("OrderID"));
            this.LblOrderID.Text = orderById.OrderNum.ToString();
            if (string.IsNullOrEmpty(orderById.AgentName))
            {
                this.LblUserName.Text = orderById.UserName;
            }
            else
            {
                // Orders with an agent get an extra first entry in the list, which is preselected
                // so the agent is the default payee.
                this.dropReturnObject.Items.Insert(0, new ListItem("代理商", "0"));
                this.dropReturnObject.SelectedIndex = 0;
                this.LblUserName.Text = orderById.AgentName;
            }
            // Shows the total with two decimals and group separators, so 1234.5 appears as
            // 1,234.50 under an English culture.
            this.LblOrderTotal.Text = orderById.MoneyTotal.ToString("N2");
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (base.Page.IsValid)
            {
                // The account is looked up by the displayed name, so it follows whichever payee
                // the list last selected.
                UserInfo userInfo = Users.GetUsersByUserName(this.LblUserName.Text);
                OrderInfo orderById = DradeZo.SiteFactory.Bll.Shop.Order.GetOrderById(RequestInt32("OrderID"));
                // This one amount feeds the credit, the text message and the history line. The
                // agent record below parses the same text again.
                decimal money = DataConverter.CDecimal(this.TxtMoney.Text);
                string reason = "订单：" + this.LblOrderID.Text + "，返还金额";
                bool isReturned = false;
                IEncourageStrategy<decimal> strategy = new UserMoney();
                // The agent path counts as done once Agent.ReturnOrder returns. The customer path
                // uses the result of IncreaseForUsers.
                if (this.dropReturnObject.SelectedValue == "0")
                {
                    // The agent record takes the order id from the query string and the client
                    // from the stored order. The payee is the label text, not the order's
                    // AgentName.
                    AgentInfo agentInfo = new AgentInfo {
                        AgentName = this.LblUserName.Text,
                        ClientId = orderById.ClientId,
                        OrderId = RequestInt32("OrderID"),
                        Money = DataConverter.CDecimal(this.TxtMoney.Text)
                    };
                    DradeZo.SiteFactory.Bll.Shop.Agent.ReturnOrder(agentInfo, "Admin", orderById.OrderNum);
                    isReturned = true;
                }
                else
                {
                    isReturned = strategy.IncreaseForUsers(userInfo.UserId.ToString(), money, reason, true, string.Empty);
                }
                if (isReturned)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append("<li>添加返还金额成功！</li>");
                    if (this.ChkIsSendMessage.Checked)
                    {
                        // The template's {$Money} and {$Reason} placeholders are filled in, and
                        // the reason is the same text that IncreaseForUsers receives on the
                        // customer path.
                        string message = DradeZo.Framework.Components.SiteConfig.SmsConfig.IncomeLogMessage;
                        // The text shows the amount without its sign, so -20 appears as 20.
                        message = message.Replace("{$Money}", Math.Abs(money).ToString());
                        message = message.Replace("{$Reason}", reason);
                        // Whatever SendMessageToUser returns is added to the success list shown to
                        // the admin.
                        builder.Append(Users.SendMessageToUser(userInfo, message));
                    }
                    // Example: payee entry 代理商, name abc and amount 20 give 返还金额给代理商abc:  20元.
                    StringBuilder historyBuilder = new StringBuilder("返还金额给");
                    historyBuilder.Append(this.dropReturnObject.SelectedItem.Text).Append(this.LblUserName.Text + ":  ").Append(money.ToString()).Append("元");
                    DradeZo.SiteFactory.Bll.Shop.OrderHistory.AddOrderHistory(orderById.OrderNum, "返还金额", historyBuilder.ToString());
                    this.WriteSuccessMsg(builder.ToString(), "OrderManage.aspx?OrderID=" + RequestInt32("OrderID"));
                }
                else
                {
                    // On failure the admin goes back to this page for the same order.
                    this.WriteErrMsg("<li>添加返还金额失败！</li>", "ReturnOrder.aspx?OrderID=" + RequestInt32("OrderID"));
                }
            }
        }

        /// <summary>
        /// Each change reloads the order instead of reusing the names read on first load.
        /// </summary>
        protected void dropReturnObject_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Value "1" switches the payee to the customer. Any other value shows the agent name.
            if (this.dropReturnObject.SelectedValue == "1")
            {
                OrderInfo orderById = DradeZo.SiteFactory.Bll.Shop.Order.GetOrderById(RequestInt32("OrderID"));
                this.LblUserName.Text = orderById.UserName;
            }
            else
            {
                OrderInfo order = DradeZo.SiteFactory.Bll.Shop.Order.GetOrderById(RequestInt32("OrderID"));
                this.LblUserName.Text = order.AgentName;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                this.BindOrderInf();
                // Only the navigator is hidden here. The same From value also changes the return
                // address used by the message overrides below.
                if (RequestStringToLower("From") == "floatdivdialog")
                {
                    this.SmpNavigator.Visible = false;
                }
            }
        }

        /// <summary>
        /// In the dialog, the return URL given by the caller is replaced by an empty one.
        /// </summary>
        public override void WriteErrMsg(string errorMessage, string returnurl)
        {
            if (RequestStringToLower("From") == "floatdivdialog")
            {
                base.WriteErrMsg(errorMessage, "");
            }
            else
            {
                base.WriteErrMsg(errorMessage, returnurl);
            }
        }

        public override void WriteSuccessMsg(string successMessage, string returnurl)
        {
            string returnJs = RequestString("ReturnJs");
            if (RequestStringToLower("From") == "floatdivdialog")
            {
                // The callback name is put into the script only when it is non-empty and passes
                // IsScriptName.
                if (!string.IsNullOrEmpty(returnJs) && IsScriptName(returnJs))
                {
                    // The list tags are turned into line breaks for the alert. Example:
                    // "<li>a</li><li>b</li>" becomes "a\nb\n".
                    string script = "<script type='text/javascript'> parent." + returnJs + "(); alert('" + HttpUtility.JavaScriptStringEncode(successMessage.Replace("<li>", "").Replace("</li>", "\n")) + "'); </script>";
                    base.Response.Write(script);
                }
                base.WriteSuccessMsg(successMessage, "");
            }
            else
            {
                base.WriteSuccessMsg(successMessage, returnurl);
            }
        }

        /// <summary>
        /// Letters, digits, '_', '$' and '.' pass, so "a.b_c" gives true and "a()" gives false. An
        /// empty string gives true, so the caller tests for empty first.
        /// </summary>
        private static bool IsScriptName(string name)
        {
            foreach (char c in name)
            {
                if (!char.IsLetterOrDigit(c) && c != '_' && c != '$' && c != '.')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
