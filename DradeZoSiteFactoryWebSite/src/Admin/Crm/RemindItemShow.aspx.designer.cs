namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class RemindItemShow
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label CorrelativeClient;
        protected global::System.Web.UI.WebControls.Label CorrelativeContacter;
        protected global::System.Web.UI.WebControls.Label RemindContent;
        protected global::System.Web.UI.WebControls.Label RelationType;
        protected global::System.Web.UI.WebControls.Label RemindType;
        protected global::System.Web.UI.WebControls.Label RemindTime;
        protected global::System.Web.UI.WebControls.Label Creater;
        protected global::System.Web.UI.WebControls.Label CreateTime;
        protected global::System.Web.UI.WebControls.Label Status;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnReturn;
    }
}
