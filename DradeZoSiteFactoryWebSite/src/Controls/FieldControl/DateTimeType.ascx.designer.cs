namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public partial class DateTimeType
    {
        protected global::System.Web.UI.WebControls.RadioButton Rad1;

        protected global::System.Web.UI.WebControls.RadioButton Rad2;

        protected global::DradeZo.Framework.Controls.DatePicker PickDate;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqPickDate;

        protected global::System.Web.UI.WebControls.HiddenField HdnUpdateTime;
    }
}
