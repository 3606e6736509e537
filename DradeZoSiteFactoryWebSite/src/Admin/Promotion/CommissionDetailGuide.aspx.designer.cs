namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    public partial class CommissionDetailGuide
    {
        protected DradeZo.Framework.Controls.DatePicker Dpk;
        protected DradeZo.Framework.Controls.RegexValidator Vdate;
    }
}
