using System.Collections;
using DradeZo.Common;
using System.Web;
using System.Web.Security;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace DradeZo.Web.HttpModule
{
    /// <summary>
    /// 检查重复页面请求。用于防止页面刷新或回退后重复提交
    /// </summary>
    public sealed class RefreshAction
    {
        /// <summary>
        /// Ticket name for the request before the current one; together with the current and next
        /// ticket names it gives the three steps a repeated request is checked against.
        /// </summary>
        private const string LastRefreshTicketEntry = "__LASTREFRESHTICKET";
        /// <summary>
        /// Second step, current refresh key
        /// </summary>
        public const string CurrentRefreshTicketEntry = "__CURRENTREFRESHTICKET";

        /// <summary>
        /// Third step, next page cookie key
        /// </summary>
        public const string NextPageTicketEntry = "__NEXTPAGETICKET";

        /// <summary>
        /// Check current page is refresh
        /// </summary>
        public const string PageRefreshEntry = "IsPageRefresh";
        /// <summary>
        /// Shared by all requests, so concurrent writes need locking.
        /// </summary>
        private static System.Collections.Hashtable requestHistory;
        // Private constructor to prevent instantiation
        private RefreshAction() { }

        /// <summary>
        /// Runs once before first use of the class, so security startup happens ahead of any other
        /// static member access.
        /// </summary>
        static RefreshAction()
        {
            DradeZoSecurity.Startup();
        }
    }
}
