/*
 * Derives from the ASP.NET FileUpload control without adding or overriding members.
 */
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.User.Accessories
{
    public class FloatingFileUpload : FileUpload
    {
    }
}
