namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public partial class ColorType
    {
        protected global::DradeZo.Framework.Controls.ColorPicker PickColor;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqPickColor;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
    }
}
