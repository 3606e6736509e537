namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public partial class PublishPermissions
    {
        protected DradeZo.Framework.Controls.ExtendedGridView EgvNodes;
        protected System.Web.UI.WebControls.ObjectDataSource OdsEgvNodes;
        protected System.Web.UI.WebControls.Literal LtrShoweShopExplain;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvSpecial;
        protected System.Web.UI.WebControls.ObjectDataSource OdsSpecial;
        protected System.Web.UI.HtmlControls.HtmlTableRow PnlPublicInfo;
        protected System.Web.UI.WebControls.CheckBox ChkSetEditor;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblSetEditor;
        protected System.Web.UI.WebControls.Label LblMaxPublicInfoOneDay;
        protected System.Web.UI.WebControls.TextBox TxtMaxPublicInfoOneDay;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblMaxPublicInfoOneDay2;
        protected System.Web.UI.WebControls.RangeValidator VallgMaxPublicInfoOneDay;
        protected System.Web.UI.WebControls.Label LblGetExp;
        protected System.Web.UI.WebControls.TextBox TxtGetExp;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblGetExp2;
        protected System.Web.UI.WebControls.RangeValidator ValgGetExp;
        protected System.Web.UI.WebControls.Label LblGetPoint;
        protected System.Web.UI.WebControls.TextBox TxtGetPoint;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblGetPoint2;
        protected System.Web.UI.WebControls.RangeValidator ValgGetPoint;
        protected System.Web.UI.WebControls.CheckBox ChkIsXssFilter;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblIsXssFilter;
        protected System.Web.UI.WebControls.Button BtnSubmit;
    }
}
