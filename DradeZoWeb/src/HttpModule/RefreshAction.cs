/*
 * Detects repeated form posts caused by refreshing a page or going back to it. Each rendered page
 * gets an increasing ticket in a hidden field, and the posted ticket is compared with the highest
 * ticket recorded for the session, or for the client address when there is no session. IsRefresh
 * works out the verdict once per request and keeps it in HttpContext.Items. RegisterRefreshTicket
 * calls IsRefresh and then writes the next ticket into the page. All requests share one static
 * table, and every access to it is guarded by the table's SyncRoot lock.
 */
using System;
using System.Collections;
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
        /// Maps a session or address key to the highest ticket accepted for it.
        /// </summary>
        private static System.Collections.Hashtable requestHistory;
        // Private constructor to prevent instantiation
        private RefreshAction() { }

        static RefreshAction()
        {
            DradeZoSecurity.Startup();
            requestHistory = new Hashtable();
        }

        /// <summary>
        /// 本次回发是否为刷新：表单中的票号（CurrentRefreshTicketEntry）不大于同一会话（无会话时同一
        /// 地址）上次接受的票号时为刷新。结果保存在 Items[PageRefreshEntry]，下一页的票号在
        /// Items[NextPageTicketEntry]。
        /// </summary>
        public static bool IsRefresh(HttpContext context)
        {
            // The verdict is cached for the request, so repeated calls return the same answer and
            // update the history only once.
            object checkedResult = context.Items[PageRefreshEntry];
            if (checkedResult != null)
            {
                return (bool)checkedResult;
            }
            string key = LastRefreshTicketEntry + (context.Session != null ? context.Session.SessionID : context.Request.UserHostAddress);
            int ticket;
            // A missing or non-numeric field leaves ticket at 0, which is never treated as a
            // refresh.
            int.TryParse(context.Request.Form[CurrentRefreshTicketEntry], out ticket);
            bool isRefresh;
            lock (requestHistory.SyncRoot)
            {
                int lastTicket = requestHistory.ContainsKey(key) ? (int)requestHistory[key] : 0;
                // Example: if the last accepted ticket is 5, posting 5 or 3 is a refresh, while
                // posting 6 is not and records 6.
                isRefresh = ticket > 0 && ticket <= lastTicket;
                if (ticket > lastTicket)
                {
                    requestHistory[key] = ticket;
                    lastTicket = ticket;
                }
                // The next ticket is one above the highest accepted, for example 7 after 6 is
                // accepted.
                context.Items[NextPageTicketEntry] = lastTicket + 1;
            }
            context.Items[PageRefreshEntry] = isRefresh;
            return isRefresh;
        }

        /// <summary>
        /// 在页面中放入下一次提交的票号
        /// </summary>
        public static void RegisterRefreshTicket(Page page)
        {
            HttpContext context = HttpContext.Current;
            // Makes sure Items[NextPageTicketEntry] is set before it is read below.
            IsRefresh(context);
            page.ClientScript.RegisterHiddenField(CurrentRefreshTicketEntry, context.Items[NextPageTicketEntry].ToString());
        }
    }
}
