namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductModel
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::DradeZo.Framework.Controls.AlternateLiteral AltrTitle;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trModelTemmpalteId;
        protected global::System.Web.UI.WebControls.DropDownList DropModelTemplate;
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
        protected global::DradeZo.SiteFactory.ExtendedControls.TemplateSelectControl FileCTemplate;
        protected global::DradeZo.SiteFactory.ExtendedControls.TemplateSelectControl TscPrintTemplate;
        protected global::DradeZo.SiteFactory.ExtendedControls.TemplateSelectControl TscSearchTemplate;
        protected global::DradeZo.SiteFactory.ExtendedControls.TemplateSelectControl TscAdvanceSearchFormTemplate;
        protected global::DradeZo.SiteFactory.ExtendedControls.TemplateSelectControl TscAdvanceSearchTemplate;
        protected global::DradeZo.SiteFactory.ExtendedControls.TemplateSelectControl TscCommentManageTemplate;
        protected global::System.Web.UI.WebControls.CheckBoxList ChklCharacter;
        protected global::System.Web.UI.WebControls.TextBox TxtAddInfoFilePath;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrAddInfoFilePath;
        protected global::System.Web.UI.WebControls.TextBox TxtManageInfoFilePath;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrManageInfoFilePath;
        protected global::System.Web.UI.WebControls.TextBox TxtPreviewInfoFilePath;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrPreviewInfoFilePath;
        protected global::System.Web.UI.WebControls.TextBox TxtBatchInfoFilePath;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrBatchInfoFilePath;
        protected global::System.Web.UI.WebControls.RadioButtonList RadioIsCountHits;
        protected global::System.Web.UI.WebControls.RadioButtonList RadioDisabled;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton EBtnSubmit;
        protected global::System.Web.UI.WebControls.HiddenField HdnModelId;
        protected global::System.Web.UI.WebControls.HiddenField HdnModelName;
        protected global::System.Web.UI.WebControls.HiddenField HdnTableName;
    }
}
