namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ReplyQuestion
    {
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected global::System.Web.UI.WebControls.HyperLink LnkCreator;
        protected global::System.Web.UI.WebControls.HyperLink LnkUserQuestion;
        protected global::System.Web.UI.WebControls.Label LblStatus;
        protected global::System.Web.UI.WebControls.Label LblProductVersion;
        protected global::System.Web.UI.WebControls.Label LblDBType;
        protected global::System.Web.UI.WebControls.Label LblAntiVirus;
        protected global::System.Web.UI.WebControls.Label LblFireWall;
        protected global::System.Web.UI.WebControls.Label LblErrorCode;
        protected global::System.Web.UI.WebControls.Label LblSystemType;
        protected global::System.Web.UI.WebControls.Label LblCreateTime;
        protected global::System.Web.UI.WebControls.Label LblQuestionType;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblUrl;
        protected global::System.Web.UI.WebControls.Label Lbl_IP;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblProblemTips;
        protected global::System.Web.UI.WebControls.Label LblTitle;
        protected global::System.Web.UI.WebControls.Image ImgReply2;
        protected global::System.Web.UI.WebControls.ImageButton IbtnEditUserQuestion;
        protected global::System.Web.UI.WebControls.ImageButton btnDel;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblQuestionContent;
        protected global::System.Web.UI.WebControls.CheckBox ChkIsSolved2;
        protected global::System.Web.UI.WebControls.CheckBox ChkIsPublic2;
        protected global::System.Web.UI.WebControls.DropDownList DropQuestionType;
        protected global::System.Web.UI.WebControls.DropDownList DropScore;
        protected global::System.Web.UI.WebControls.Button BtnSaveSetting;
        protected global::System.Web.UI.WebControls.LinkButton LbtnAddFavorite;
        protected global::System.Web.UI.WebControls.Repeater RptReply;
        protected global::System.Web.UI.WebControls.Panel PnlReplyContent;
        protected global::DradeZo.Framework.Controls.Editor.PEeditor TxtQuestionContent;
        protected global::System.Web.UI.WebControls.CheckBox ChkIsSolved;
        protected global::System.Web.UI.WebControls.CheckBox ChkIsPublic;
        protected global::System.Web.UI.WebControls.CheckBox ChkNoScore;
        protected global::System.Web.UI.WebControls.DropDownList DropQueryReplyText;
        protected global::System.Web.UI.WebControls.Button BtnReply;
        protected global::System.Web.UI.WebControls.Button BtnReturn;
        protected global::DradeZo.Framework.Controls.FckEditorValidator FevReplyContent;
        protected global::System.Web.UI.WebControls.Button BtnCancle2;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsReply;
        protected global::System.Web.UI.WebControls.HiddenField HdnQuestionCreator;
        protected global::System.Web.UI.WebControls.HiddenField HdnOldSolved;
    }
}
