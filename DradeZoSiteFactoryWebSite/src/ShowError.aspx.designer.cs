namespace DradeZo.SiteFactory.WebSite
{
    public partial class ShowError
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Image ImgWrong;

        protected global::System.Web.UI.WebControls.Localize llError;

        protected global::System.Web.UI.WebControls.Localize llErrorReason;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LtrErrorMessage;

        protected global::System.Web.UI.WebControls.HyperLink LnkReturnUrl;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral MessageTipsLiteral;
    }
}
