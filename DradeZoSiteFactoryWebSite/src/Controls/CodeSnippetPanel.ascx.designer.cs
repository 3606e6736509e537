namespace DradeZo.SiteFactory.WebSite.Controls
{
    public partial class CodeSnippetPanel
    {
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl CodeSnippetPanelDiv;

        protected global::System.Web.UI.WebControls.PlaceHolder DivAttribute;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel attlist;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral SysCodeSnippetList;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.DropDownList CodeSnippetDropDownList;

        protected global::System.Web.UI.WebControls.TextBox CodeSnippetSearch;

        protected global::System.Web.UI.WebControls.Button BtnCodeSnippetSearch;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblCodeSnippetList;

        protected global::System.Web.UI.WebControls.PlaceHolder DivContentLabel;

        protected global::System.Web.UI.UpdatePanel UpdatePanel2;

        protected global::System.Web.UI.WebControls.DropDownList ContentLabelDropDownList;

        protected global::System.Web.UI.WebControls.TextBox LabelSearch;

        protected global::System.Web.UI.WebControls.Button BtnLabelSearch;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblLabelList;

        protected global::System.Web.UI.WebControls.PlaceHolder DivPagerLabel;

        protected global::System.Web.UI.UpdatePanel UpdatePanel3;

        protected global::System.Web.UI.WebControls.DropDownList PagerLabelDropDownList;

        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblPageList;

        protected global::System.Web.UI.WebControls.PlaceHolder DivQuickPositioning;
    }
}
