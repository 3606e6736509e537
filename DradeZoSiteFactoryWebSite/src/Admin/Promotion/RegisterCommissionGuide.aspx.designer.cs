namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class RegisterCommissionGuide
    {
        protected global::DradeZo.Framework.Controls.DatePicker Dpk;
        protected global::DradeZo.Framework.Controls.RegexValidator Vdate;
    }
}
