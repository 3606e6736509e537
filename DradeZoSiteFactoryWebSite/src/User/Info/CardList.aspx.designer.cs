namespace DradeZo.SiteFactory.WebSite.User.Info
{
    public partial class CardList
    {
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;

        protected global::DradeZo.SiteFactory.WebSite.Controls.UserAccordionNavigation UserAccordionNavigation;

        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Localize Localize1;

        protected global::System.Web.UI.WebControls.Table TbCardList;

        protected global::DradeZo.Framework.Controls.ExtendedGridView EgvCardList;

        protected global::System.Web.UI.WebControls.Localize Localize2;

        protected global::System.Web.UI.WebControls.Localize Localize3;

        protected global::System.Web.UI.WebControls.Localize Localize4;

        protected global::System.Web.UI.WebControls.Localize Localize5;
    }
}
