namespace DradeZo.SiteFactory.WebSite.Admin.Profile
{
    public partial class ChangeManage
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::System.Web.UI.ScriptManager SmgeRegion;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral ExtendedLiteral1;

        protected global::System.Web.UI.WebControls.DropDownList DropDownList1;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral ELtr;

        protected global::System.Web.UI.WebControls.TextBox TxTPassWord;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.Button Button2;
    }
}
