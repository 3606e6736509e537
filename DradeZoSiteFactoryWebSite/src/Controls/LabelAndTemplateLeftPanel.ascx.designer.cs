namespace DradeZo.SiteFactory.WebSite.Controls
{
    public partial class LabelAndTemplateLeftPanel
    {
        protected global::AjaxControlToolkit.TabContainer TabContainer;
        protected global::AjaxControlToolkit.TabPanel Standard;
        protected global::AjaxControlToolkit.TabPanel Base;
        protected global::AjaxControlToolkit.TabPanel Extended;
        protected global::AjaxControlToolkit.TabPanel Attribute;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel attlist;
        protected global::AjaxControlToolkit.TabPanel SpreadFunction;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DynamicControls;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl DataSourceField;
        protected global::AjaxControlToolkit.TabPanel ContentLabel;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.DropDownList ContentLabelDropDownList;
        protected global::System.Web.UI.WebControls.TextBox LabelSearch;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblLabelList;
        protected global::AjaxControlToolkit.TabPanel PagerLabel;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.DropDownList PagerLabelDropDownList;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblPageList;
        protected global::AjaxControlToolkit.TabPanel QuickPositioning;
    }
}
