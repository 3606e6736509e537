namespace DradeZo.SiteFactory.WebSite.User.Crm
{
    public partial class ReplyQuestion
    {
        protected global::DradeZo.SiteFactory.WebSite.Controls.UserNavigation UserCenterNavigation;
        protected global::DradeZo.Framework.Controls.ExtendedSiteMapPath YourPosition;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::DradeZo.SiteFactory.WebSite.Controls.ServiceCenterInfomation ServiceCenterInfomation1;
        protected global::System.Web.UI.WebControls.Localize Localize1;
        protected global::System.Web.UI.WebControls.Localize Localize2;
        protected global::System.Web.UI.WebControls.HyperLink LnkCreator;
        protected global::System.Web.UI.WebControls.Localize Localize3;
        protected global::System.Web.UI.WebControls.Localize Localize4;
        protected global::System.Web.UI.WebControls.Label LblStatus;
        protected global::System.Web.UI.WebControls.Localize Localize5;
        protected global::System.Web.UI.WebControls.Label LblProductVersion;
        protected global::System.Web.UI.WebControls.Localize Localize6;
        protected global::System.Web.UI.WebControls.Label LblDBType;
        protected global::System.Web.UI.WebControls.Localize Localize7;
        protected global::System.Web.UI.WebControls.Label LblAntiVirus;
        protected global::System.Web.UI.WebControls.Localize Localize8;
        protected global::System.Web.UI.WebControls.Label LblFireWall;
        protected global::System.Web.UI.WebControls.Localize Localize9;
        protected global::System.Web.UI.WebControls.Label LblErrorCode;
        protected global::System.Web.UI.WebControls.Localize Localize10;
        protected global::System.Web.UI.WebControls.Label LblSystemType;
        protected global::System.Web.UI.WebControls.Localize Localize11;
        protected global::System.Web.UI.WebControls.Label LblCreateTime;
        protected global::System.Web.UI.WebControls.Localize Localize12;
        protected global::System.Web.UI.WebControls.Label LblQuestionType;
        protected global::System.Web.UI.WebControls.Localize Localize13;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblUrl;
        protected global::System.Web.UI.WebControls.Localize Localize14;
        protected global::System.Web.UI.WebControls.Label Lbl_IP;
        protected global::System.Web.UI.WebControls.Localize Localize15;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblProblemTips;
        protected global::System.Web.UI.WebControls.Localize Localize16;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblTitle;
        protected global::System.Web.UI.WebControls.Image ImgReply2;
        protected global::System.Web.UI.WebControls.ImageButton IbtnEditUserQuestion;
        protected global::DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblQuestionContent;
        protected global::System.Web.UI.WebControls.Button BtnSolved;
        protected global::System.Web.UI.WebControls.Repeater RptReply;
        protected global::System.Web.UI.WebControls.Panel PnlReplyContent;
        protected global::System.Web.UI.WebControls.Localize Localize18;
        protected global::DradeZo.Framework.Controls.Editor.PEeditor TxtQuestionContent;
        protected global::System.Web.UI.WebControls.Button BtnReply;
        protected global::System.Web.UI.WebControls.Button BtnReturn;
        protected global::DradeZo.Framework.Controls.FckEditorValidator FevReplyContent;
        protected global::System.Web.UI.WebControls.Button BtnCancle2;
        protected global::System.Web.UI.WebControls.XmlDataSource XmlDataSource1;
        protected global::System.Web.UI.WebControls.ObjectDataSource OdsReply;
        protected global::System.Web.UI.WebControls.HiddenField HdnQuestionCreator;
    }
}
