using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 数字字段：整数，由 CompareValidator 检查格式
    /// </summary>
    public class NumberType : BaseFieldControl
    {
        protected TextBox TxtNumber;
        protected RequiredFieldValidator ReqTxtNumber;

        protected void Page_Load(object sender, EventArgs e)
        {
            ReqTxtNumber.Visible = EnableNull;
        }

        public override string FieldValue
        {
            get { return TxtNumber.Text; }
            set { TxtNumber.Text = value; }
        }
    }
}
