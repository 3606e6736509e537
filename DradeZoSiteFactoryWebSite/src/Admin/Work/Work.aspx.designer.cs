namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class Work
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblNodeName;
        protected global::System.Web.UI.ScriptManager SmContent;
        protected global::DradeZo.Framework.Controls.AlternateLiteral LblTitle;
        protected global::System.Web.UI.WebControls.TextBox TxtWorkName;
        protected global::DradeZo.SiteFactory.WebSite.Controls.FieldControl.WorkStatus WorkStatus;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedRepeater RepModel;
        protected global::DradeZo.Framework.Controls.AlternateButton BtnSubmit;
    }
}
