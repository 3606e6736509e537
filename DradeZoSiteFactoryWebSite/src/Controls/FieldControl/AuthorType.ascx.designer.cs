namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    public partial class AuthorType
    {
        protected global::System.Web.UI.WebControls.TextBox TxtAuthor;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral ELtrAuthor;

        protected global::DradeZo.SiteFactory.ModelControls.FloatDivDialog FloatingDialog;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ReqAuthor;
    }
}
