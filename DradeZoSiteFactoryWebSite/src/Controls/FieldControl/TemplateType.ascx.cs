/*
 * Field control for choosing a template. FieldValue reads and writes the text of the template
 * select control, and page load shows the required-field validator when EnableNull is true.
 */
using System;
using DradeZo.Framework.Common;using DradeZo.SiteFactory.Bll.Templates;using DradeZo.SiteFactory.Model.Templates;
namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public class TemplateType : DradeZo.SiteFactory.ExtendedControls.BaseFieldControl
    {
        protected DradeZo.SiteFactory.ExtendedControls.TemplateSelectControl FscTemplate;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ReqFscTemplate;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (EnableNull)
            {
                ReqFscTemplate.Visible = true;
            }
        }



        public override string FieldValue
        {
            get
            {
                return FscTemplate.Text;
            }
            set
            {
                // A null or empty value is ignored, so the selector keeps whatever text it already
                // holds.
                if (!string.IsNullOrEmpty(value))
                    FscTemplate.Text = value;
            }
        }
    }
}
