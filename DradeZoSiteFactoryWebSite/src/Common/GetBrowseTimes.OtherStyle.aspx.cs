/*
 * Returns a JavaScript document.write statement holding the result of
 * ContentManage.UpdateBrowseTimes for the id query value.
 */
using System.Web;
using System.Web.UI.HtmlControls;

using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Common
{
    public class GetBrowseTimes : BasePage
    {
        protected HtmlHead Head1;

        /// <summary>
        /// Because base.Render is never called, the page's own markup is not sent and the response
        /// carries only the script text.
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (Page.IsPostBack == false)
            {
                int id = RequestInt32("id", 0);
                Response.Write("document.write(" + ContentManage.UpdateBrowseTimes(id) + ")");
            }
        }
    }
}
