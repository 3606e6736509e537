namespace DradeZo.SiteFactory.WebSite.User.Crm
{
    public partial class Question
    {
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;

        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::DradeZo.SiteFactory.WebSite.Controls.ServiceCenterInfomation ServiceCenterInfomation1;

        protected global::System.Web.UI.WebControls.Localize Localize1;

        protected global::System.Web.UI.WebControls.Localize Localize2;

        protected global::System.Web.UI.WebControls.DropDownList DropProductVersion;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrProductVersion;

        protected global::System.Web.UI.WebControls.Localize Localize3;

        protected global::System.Web.UI.WebControls.DropDownList DropDBType;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrDb;

        protected global::System.Web.UI.WebControls.Localize Localize4;

        protected global::System.Web.UI.WebControls.DropDownList DropSystemType;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator2;

        protected global::System.Web.UI.WebControls.Localize Localize6;

        protected global::System.Web.UI.WebControls.TextBox TxtAntiVirus;

        protected global::System.Web.UI.WebControls.Localize Localize8;

        protected global::System.Web.UI.WebControls.TextBox TxtFireWall;

        protected global::System.Web.UI.WebControls.Localize Localize9;

        protected global::System.Web.UI.WebControls.TextBox TxtErrorCode;

        protected global::System.Web.UI.WebControls.Localize Localize10;

        protected global::System.Web.UI.WebControls.DropDownList DropQuestionType;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrQuestionType;

        protected global::System.Web.UI.WebControls.Localize Localize11;

        protected global::System.Web.UI.WebControls.TextBox TxtErrorText;

        protected global::System.Web.UI.WebControls.Localize Localize12;

        protected global::System.Web.UI.WebControls.TextBox TxtUrl;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrUrl;

        protected global::System.Web.UI.WebControls.RegularExpressionValidator ValeUrl1;

        protected global::System.Web.UI.WebControls.Localize Localize13;

        protected global::System.Web.UI.WebControls.TextBox TxtQuestionTitle;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.Localize Localize14;

        protected global::System.Web.UI.WebControls.DropDownList DropQuestionDiff;

        protected global::DradeZo.Framework.Controls.RequiredFieldValidator ValrQuestionDiff;

        protected global::System.Web.UI.WebControls.Localize Localize15;

        protected global::System.Web.UI.WebControls.Localize Localize16;

        protected global::DradeZo.Framework.Controls.Editor.PEeditor TxtQuestionContent;

        protected global::DradeZo.Framework.Controls.FckEditorValidator FckEditorValidator1;

        protected global::System.Web.UI.WebControls.CheckBox ChkIsPublic;

        protected global::System.Web.UI.WebControls.Button ButSubmit;

        protected global::System.Web.UI.WebControls.Button BtnCancel;
    }
}
