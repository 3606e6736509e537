namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class Present
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected System.Web.UI.WebControls.TextBox TxtProductName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrUnit;
        protected System.Web.UI.WebControls.CheckBoxList ChklCharacter;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.ProductNumBuilder ProductNumPick;
        protected System.Web.UI.WebControls.TextBox TxtPrice_Market;
        protected DradeZo.Framework.Controls.PositiveNumValidator VpnumPrice_Market;
        protected System.Web.UI.WebControls.TextBox TxtPrice;
        protected DradeZo.Framework.Controls.PositiveNumValidator VpnumPrice;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.ProductUnitPicker ProductUnit1;
        protected System.Web.UI.WebControls.TextBox TxtStocks;
        protected System.Web.UI.WebControls.CompareValidator ValcStocks;
        protected System.Web.UI.WebControls.RadioButtonList RadlStocksProject;
        protected System.Web.UI.WebControls.TextBox TxtAlarmNum;
        protected System.Web.UI.WebControls.CompareValidator ValcAlarmNum;
        protected System.Web.UI.WebControls.TextBox TxtWeight;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected System.Web.UI.WebControls.TextBox TxtServiceTerm;
        protected System.Web.UI.WebControls.DropDownList DropServiceTermUnit;
        protected System.Web.UI.WebControls.CompareValidator ValcServiceTerm;
        protected System.Web.UI.HtmlControls.HtmlGenericControl tbDownload;
        protected System.Web.UI.WebControls.TextBox TxtDownloadUrl;
        protected System.Web.UI.WebControls.TextBox TxtRemark;
        protected System.Web.UI.WebControls.TextBox TxtPresentIntro;
        protected System.Web.UI.WebControls.CustomValidator ValxPresenttIntro;
        protected DradeZo.Framework.Controls.Editor.PEeditor PresentExplain;
        protected DradeZo.SiteFactory.WebSite.Controls.Shop.PresentPic PresentPic1;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSave;
        protected System.Web.UI.WebControls.HiddenField HdnAction;
    }
}
