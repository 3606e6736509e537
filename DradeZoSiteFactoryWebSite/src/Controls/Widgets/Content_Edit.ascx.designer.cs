namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    public partial class Content_Edit
    {
        protected global::System.Web.UI.WebControls.TextBox TXTTitle;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.RadioButtonList RadioButtonList1;

        protected global::System.Web.UI.WebControls.DropDownList m_DrpNodeId;

        protected global::System.Web.UI.WebControls.DropDownList m_DrpListType;

        protected global::System.Web.UI.WebControls.DropDownList m_DrpStatus;

        protected global::System.Web.UI.WebControls.TextBox TxTPageSize;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.Button Button2;
    }
}
