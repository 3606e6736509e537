/*
 * Widget with a Calendar inside an UpdatePanel and no load logic of its own; its only state is an
 * operate code string.
 */
namespace DradeZo.SiteFactory.WebSite.Controls.Widgets
{
    using DradeZo.SiteFactory.ModelControls;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class AjaxCalendar_widget : BaseWidget, IWebPartPermissibility
    {
        protected string m_OperateCode;
        protected Calendar CalAjax;
        protected UpdatePanel UpCalendar;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// User-scoped personalization lets the web part framework store a separate value for each
        /// user.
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
