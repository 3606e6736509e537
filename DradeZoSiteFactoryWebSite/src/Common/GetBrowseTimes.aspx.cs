/*
 * Updates the browse count for the "id" query value, with 0 as the fallback, and writes the
 * returned count wrapped in a document.write script call.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Templates;

namespace DradeZo.SiteFactory.WebSite.Common
{
    public class GetBrowseTimes : BasePage
    {
        protected HtmlHead Head1;

        /// <summary>
        /// The base Render is not called, so the response carries only this script text and none of
        /// the page markup.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (!Page.IsPostBack)
            {
                int id = RequestInt32("id", 0);
                Response.Write("document.write("+ContentManage.UpdateBrowseTimes(id)+")");
            }
        }
    }
}
