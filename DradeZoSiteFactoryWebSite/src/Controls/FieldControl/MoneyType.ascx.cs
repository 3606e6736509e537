using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 货币字段：金额，由 CompareValidator 检查格式
    /// </summary>
    public class MoneyType : BaseFieldControl
    {
        protected TextBox TxtMoney;
        protected RequiredFieldValidator ReqTxtMoney;

        protected void Page_Load(object sender, EventArgs e)
        {
            ReqTxtMoney.Visible = EnableNull;
        }

        public override string FieldValue
        {
            get { return TxtMoney.Text; }
            set { TxtMoney.Text = value; }
        }
    }
}
