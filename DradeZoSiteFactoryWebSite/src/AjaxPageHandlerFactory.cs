/*
 * Sends requests for the site's Ajax.aspx to a new Ajax handler and passes every other page to the
 * standard ASP.NET page handler factory.
 */
using System.Web;
using System.Web.UI;

namespace DradeZo.SiteFactory.WebSite
{
    public class AjaxPageHandlerFactory : PageHandlerFactory
    {
        public override IHttpHandler GetHandler(HttpContext context, string requestType, string virtualPath, string path)
        {
            // Compares physical paths and ignores case, so differently cased URLs still match.
            if (path.Equals(context.Server.MapPath("~/Ajax.aspx"), System.StringComparison.OrdinalIgnoreCase))
            {
                return new Ajax();
            }
            return base.GetHandler(context, requestType, virtualPath, path);
        }
    }
}
