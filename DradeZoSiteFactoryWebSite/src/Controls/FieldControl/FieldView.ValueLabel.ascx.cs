/*
 * Shows a field value read-only: FieldValue is redirected to the label, so setting it displays the
 * text and reading it returns whatever the label holds.
 */
using System;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class FieldView : DradeZo.SiteFactory.ModelControls.BaseFieldControl
    {
        protected System.Web.UI.WebControls.Label LblFieldValue;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        public override string FieldValue
        {
            get
            {
                return LblFieldValue.Text;
            }
            set
            {
                LblFieldValue.Text = value;
            }
        }
    }
}
