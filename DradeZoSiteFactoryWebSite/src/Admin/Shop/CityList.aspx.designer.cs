namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class CityList
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.WebControls.DropDownList DropProvince;
        protected System.Web.UI.UpdatePanel UpnlProvince;
        protected System.Web.UI.WebControls.DataList DlstCity;
    }
}
