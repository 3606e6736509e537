/*
 * Exposes the edition as one public static read-only string fixed at "Standard"; the class has no
 * other state or behavior.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace DradeZo.SiteFactory.WebSite.Admin
{
    public class AdminGlobal
    {
        /// <summary>
        /// 版本变量
        /// </summary>
        public static readonly string Edition = "Standard";
    }
}
