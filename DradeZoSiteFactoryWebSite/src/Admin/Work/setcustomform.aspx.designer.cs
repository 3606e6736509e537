namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class CustomForm
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.AlternateLiteral AltrTitle;
        protected global::System.Web.UI.WebControls.TextBox TxtModelName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrModelName;
        protected global::DradeZo.Framework.Controls.AlternateLiteral TableNameText;
        protected global::System.Web.UI.WebControls.Label LblTablePrefix;
        protected global::System.Web.UI.WebControls.TextBox TxtTableName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrTableName;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator ValeTableName;
        protected global::System.Web.UI.WebControls.TextBox TxtItemName;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrItemName;
        protected global::System.Web.UI.WebControls.TextBox TxtItemUnit;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrItemUnit;
        protected global::System.Web.UI.WebControls.TextBox TxtItemIcon;
        protected global::System.Web.UI.WebControls.Image ImgItemIcon;
        protected global::System.Web.UI.WebControls.DropDownList DrpItemIcon;
        protected global::System.Web.UI.WebControls.TextBox TxtDescription;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegTxtDescription;
        protected global::DradeZo.SiteFactory.ExtendedControls.TemplateSelectControl FileCTemplate;
        protected global::System.Web.UI.WebControls.Button EBtnSubmit;
        protected global::System.Web.UI.WebControls.HiddenField HdnModelId;
        protected global::System.Web.UI.WebControls.HiddenField HdnModelName;
        protected global::System.Web.UI.WebControls.HiddenField HdnTableName;
    }
}
