using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 链接字段：链接地址
    /// </summary>
    public class LinkType : BaseFieldControl
    {
        protected TextBox TxtLinkUrl;
        protected RequiredFieldValidator ReqTxtLinkUrl;

        protected void Page_Load(object sender, EventArgs e)
        {
            ReqTxtLinkUrl.Visible = EnableNull;
        }

        public override string FieldValue
        {
            get { return TxtLinkUrl.Text; }
            set { TxtLinkUrl.Text = value; }
        }
    }
}
