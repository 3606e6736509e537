/*
 * A web part that declares an update panel and a calendar control, does nothing when the page
 * loads, and keeps one operate-code string.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls.WebPart
{
    public class AjaxCalendar : BaseWebPart,IWebPartPermissibility
    {
        protected string m_OperateCode;
        protected UpdatePanel UpCalendar;
        protected Calendar CalAjax;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The Web Parts framework saves this value separately for each user.
        /// </summary>
        [Personalizable(PersonalizationScope.User)]
        public string OperateCode
        {
            get { return m_OperateCode; }
            set { m_OperateCode = value; }
        }
    }
}
