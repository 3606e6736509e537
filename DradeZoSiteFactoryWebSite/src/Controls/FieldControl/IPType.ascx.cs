/*
 * IP field control whose value is always the requesting client's address from PEContext. Assigning
 * FieldValue ignores the given value and only refreshes the label. When disabled, the label is
 * hidden and the description is cleared.
 */
using System;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.ExtendedControls;
namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public partial class IPType : BaseFieldControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.Disabled)
            {
                LabUserIp.Visible = false;
                base.Description = string.Empty;
            }
            else
            {
                this.LabUserIp.Text = PEContext.Current.UserHostAddress;
            }
        }

        public override string FieldValue
        {
            get
            {
                return PEContext.Current.UserHostAddress;
            }
            set
            {
                this.LabUserIp.Text = PEContext.Current.UserHostAddress;
            }
        }
    }
}
