/*
 * Declares a dashboard widget whose markup holds an update panel and a calendar; its code behind
 * does nothing on load and only exposes an operation code.
 */
namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class AjaxCalendar_widget : BaseWidget, IWebPartPermissibility
    {
        protected string m_OperateCode;
        protected UpdatePanel UpCalendar;
        protected Calendar CalAjax;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Personalizable with user scope, so each user's value for OperateCode is stored by web
        /// part personalization.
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
