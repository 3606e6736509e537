namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CityList
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.DropDownList DropProvince;
        protected global::System.Web.UI.UpdatePanel UpnlProvince;
        protected global::System.Web.UI.WebControls.DataList DlstCity;
    }
}
