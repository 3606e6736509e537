/*
 * Records the client's IP address as the field value and shows it in a label unless the field is
 * disabled.
 */
using System;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class IPType : DradeZo.SiteFactory.ModelControls.BaseFieldControl
    {
        protected System.Web.UI.WebControls.Label LabUserIp;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Disabled)
            {
                LabUserIp.Visible = false;
                Description = string.Empty;
            }
            else
            {
                LabUserIp.Text = PEContext.Current.UserHostAddress;
            }
        }

        /// <summary>
        /// Reads come from PEContext.Current.UserHostAddress on each access, and the setter ignores
        /// the assigned value, writing that address to the label instead.
        /// </summary>
        public override string FieldValue
        {
            get
            {
                return PEContext.Current.UserHostAddress;
            }
            set
            {
                LabUserIp.Text = PEContext.Current.UserHostAddress;
            }
        }
    }
}
