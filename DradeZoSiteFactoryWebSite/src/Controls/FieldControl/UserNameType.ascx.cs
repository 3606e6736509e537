/*
 * Field control whose value is always the signed-in user's name. Assigning FieldValue ignores the
 * given value and only refreshes the label. When Disabled is set, the label is hidden and the
 * description is cleared.
 */
using System;
using DradeZo.Framework.Components;
namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class UserNameType : DradeZo.SiteFactory.ExtendedControls.BaseFieldControl
    {
        protected System.Web.UI.WebControls.Label LabUserName;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (Disabled)
            {
                LabUserName.Visible = false;
                Description = string.Empty;
            }
            else
                LabUserName.Text = PEContext.Current.User.UserName;
        }

        public override string FieldValue
        {
            get
            {
                return PEContext.Current.User.UserName;
            }
            set
            {
                LabUserName.Text = PEContext.Current.User.UserName;
            }
        }
    }
}
