namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class WorkCategoryUI
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected global::DradeZo.Framework.Controls.AlternateLiteral AltrTitle;

        protected global::System.Web.UI.HtmlControls.HtmlTableRow TrParentPath;

        protected global::System.Web.UI.WebControls.Literal LitParentPath;

        protected global::System.Web.UI.WebControls.TextBox TxtName;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrBankShortName;

        protected global::System.Web.UI.WebControls.TextBox TxtDescription;

        protected global::System.Web.UI.WebControls.PlaceHolder WorkFlowTips;

        protected global::System.Web.UI.WebControls.DropDownList DropWorkFlow;

        protected global::System.Web.UI.WebControls.Repeater RepCustomFormTemplate;

        protected global::DradeZo.Framework.Controls.AlternateButton BtnSubmit;
    }
}
