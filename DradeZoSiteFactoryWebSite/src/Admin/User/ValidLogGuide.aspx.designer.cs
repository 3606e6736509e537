namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class ValidLogGuide
    {
        protected global::DradeZo.Framework.Controls.DatePicker Dpk;
        protected global::DradeZo.Framework.Controls.DateValidator Vdate;
    }
}
