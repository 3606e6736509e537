/*
 * Fills a welcome panel with the admin's name and four counts: content with status 0, the admin's
 * sign-in items, comments with status 2 and the admin's unread messages. Each value is read fresh
 * on every load, postbacks included.
 */
namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    using DradeZo.Framework.Components;
    using DradeZo.SiteFactory.Bll.Accessories;
    using DradeZo.SiteFactory.Bll.Contents;
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Welcome_widget : BaseWidget, IWebPartPermissibility
    {
        protected string m_OperateCode;
        protected Literal LitAdminName;
        protected Literal LitContent;
        protected Literal LitSignin;
        protected Literal LitComment;
        protected Literal LitMessage;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Uses the resource title only when no title was set for this widget.
            if (string.IsNullOrEmpty(base.Title))
            {
                base.Title = Resources.DynamicPageResources.Controls_WebPart_Welcome_Title;
            }
            this.LitAdminName.Text = PEContext.Current.Admin.AdminName;
            this.LitContent.Text = ContentManage.GetCountByStatus(0).ToString();
            // The false argument is passed to ContentManage.GetCountBySignIn with the admin's user
            // name.
            this.LitSignin.Text = ContentManage.GetCountBySignIn(PEContext.Current.Admin.UserName, false).ToString();
            this.LitComment.Text = DradeZo.SiteFactory.Bll.Contents.Comment.GetCountByStatus(2).ToString();
            this.LitMessage.Text = DradeZo.SiteFactory.Bll.Accessories.Message.UnreadMessageCount(PEContext.Current.Admin.UserName).ToString();
        }

        /// <summary>
        /// Personalizable with user scope, so each user's OperateCode is kept by web part
        /// personalization.
        /// </summary>
        [Personalizable(PersonalizationScope.User)]
        public string OperateCode
        {
            get
            {
                return this.m_OperateCode;
            }
            set
            {
                this.m_OperateCode = value;
            }
        }
    }
}
