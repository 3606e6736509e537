namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class PackageUI
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.WebControls.Label LblTitle;
        protected System.Web.UI.WebControls.TextBox TxtPackageName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrName;
        protected System.Web.UI.WebControls.TextBox TxtPackageWeight;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrPackageWeight;
        protected System.Web.UI.WebControls.CompareValidator ValcWeight;
        protected System.Web.UI.WebControls.TextBox TxtGoodsWeightMin;
        protected System.Web.UI.WebControls.TextBox TxtGoodsWeightMax;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMax;
        protected System.Web.UI.WebControls.CompareValidator ValcGoodsWeight;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrMin;
        protected System.Web.UI.WebControls.CompareValidator ValcMin;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSave;
        protected System.Web.UI.WebControls.HiddenField HdnPackageId;
        protected System.Web.UI.WebControls.HiddenField HdnAction;
    }
}
