namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientAnnal
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::DradeZo.Framework.Controls.AlternateLiteral LblTitle;
        protected global::DradeZo.SiteFactory.ExtendedControls.CrmSelectControl SelectClient;
        protected global::System.Web.UI.WebControls.Label LabClientID;
        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrClientName;
        protected global::System.Web.UI.WebControls.DropDownList DropRelationType;
        protected global::System.Web.UI.WebControls.CustomValidator ValxRelationType;
        protected global::System.Web.UI.WebControls.DropDownList DropContacterID;
        protected global::DradeZo.Framework.Controls.DatePicker DpkRelationTime;
        protected global::DradeZo.Framework.Controls.RegexValidator Vdate;
        protected global::System.Web.UI.WebControls.Label LblRelationTime;
        protected global::System.Web.UI.WebControls.TextBox TxtAnnalContent;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow ddd;
        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox havaNext;
        protected global::System.Web.UI.WebControls.DropDownList DropBookingType;
        protected global::System.Web.UI.WebControls.CheckBox RemindByEmail;
        protected global::System.Web.UI.WebControls.CheckBox RemindBySms;
        protected global::System.Web.UI.WebControls.CheckBox RemindByTips;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.TextBox TxtServiceTime;
        protected global::System.Web.UI.WebControls.DropDownList DropNextTime;
        protected global::DradeZo.Framework.Controls.RegexValidator DateValidator2;
        protected global::System.Web.UI.WebControls.TextBox TxtRemindContent;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton EBtnSubmit;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton EBtnCancel;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedButton EBtnClientAnnalManange;
    }
}
