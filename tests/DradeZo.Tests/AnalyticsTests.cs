/*
 * Checks the online-visitor counter in two ways. One test sends HTTP requests to the counting page
 * and reads the listing page afterwards. The others call Counter directly and use SQL to age rows
 * in PE_StatOnline and PE_StatInfoList. All classes in SqlServerCollection share one database, so
 * the later tests read a count first and then compare against it.
 */
using System;
using System.Linq;
using System.Net;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Bll.Analytics;
using DradeZo.SiteFactory.Model.Analytics;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The online statistics: Bll.Analytics.Counter through the DataAccess factory into the stand-in's database, and the
    /// counting page AnalyticsUI/StatOnline.aspx with the list Analytics/ShowOnline.aspx on the site.
    /// </summary>
    [Collection(SqlServerCollection.Name)]
    public class AnalyticsTests : IClassFixture<SiteFixture>
    {
        readonly SiteFixture m_Site;

        public AnalyticsTests(SiteFixture site)
        {
            m_Site = site;
        }

        /// <summary>
        /// Builds a visit with a fixed user agent, records it through Counter.StatOnlineAdd without
        /// going through HTTP, and returns the same record.
        /// </summary>
        private static StatOnlineInfo Visit(string ip, string page)
        {
            var info = new StatOnlineInfo { UserIP = ip, UserAgent = "agent", UserPage = page };
            Counter.StatOnlineAdd(info);
            return info;
        }

        [Fact]
        public void EachRequestOfTheCountingPageIsCountedAndItsVisitorShownOnline()
        {
            foreach (string page in new[] { "/Default.aspx", "/Shop/Index.aspx" })
            {
                // Both requests go to the same counting URL, and only the Referer differs. The
                // listing later shows the second referer as the visitor's page, so the visited
                // page is taken from the Referer and not from the request URL.
                var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + m_Site.Port + "/AnalyticsUI/StatOnline.aspx");
                request.Referer = "http://www.example.com" + page;
                request.UserAgent = "TestBrowser";
                // Only the side effect of the request matters, so the response is disposed unread.
                using (request.GetResponse())
                {
                }
            }
            string list = m_Site.Send("/Analytics/ShowOnline.aspx", new CookieContainer()).Body;
            // Two requests from one address count as one online visitor but as two views, both for
            // today and in total.
            Assert.Contains("当前在线人数：1", list);
            Assert.Contains("今日访问量：2", list);
            Assert.Contains("总访问量：2", list);
            Assert.Contains("<td>1</td><td>127.0.0.1</td>", list);
            Assert.Contains(">http://www.example.com/Shop/Index.aspx</a>", list);
        }

        [Fact]
        public void AVisitorWhoseLastVisitIsOlderThanTheOnlineTimeLeavesTheListAndTheCount()
        {
            Visit("10.0.0.1", "/a.aspx");
            Visit("10.0.0.2", "/b.aspx");
            // Sets the first address's last visit to one minute past the online window. For
            // example, with OnlineMinutes 20 the row is dated 21 minutes ago.
            DBHelper.ExecuteSql("UPDATE PE_StatOnline SET LastTime = DATEADD(mi, -" + (Counter.OnlineMinutes + 1) + ", GETDATE()) WHERE UserIP = '10.0.0.1'");

            // The aged row is already missing from the list before any later visit removes it.
            Assert.DoesNotContain(Counter.GetOnlineList(0, 100), o => o.UserIP == "10.0.0.1");
            // The online total is read after the aging, so the next visit can be shown to leave it
            // unchanged.
            int online = Counter.GetTotalOfOnline();
            // A visit from the address that is still online deletes the aged row. It also updates
            // that address's existing row instead of adding a second one, which Single and the new
            // page confirm.
            Visit("10.0.0.2", "/c.aspx");
            Assert.Equal(0, DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_StatOnline WHERE UserIP = '10.0.0.1'")));
            Assert.Equal(online, Counter.GetTotalOfOnline());
            StatOnlineInfo again = Counter.GetOnlineList(0, 100).Single(o => o.UserIP == "10.0.0.2");
            Assert.Equal("/c.aspx", again.UserPage);
        }

        [Fact]
        public void TheFirstVisitOfADayStartsTheDaysCountAgainWhileTheTotalGoesOn()
        {
            Visit("10.0.1.1", "/a.aspx");
            int total = Counter.GetTotalView();
            // Moves every stats row back one day and leaves a nonzero DayNum, so a stale day count
            // is present.
            DBHelper.ExecuteSql("UPDATE PE_StatInfoList SET DayNum = 50, LastTime = DATEADD(dd, -1, GETDATE())");
            // When the stored day is not today, today's view reads 0 even though DayNum still
            // holds 50.
            Assert.Equal(0, Counter.GetTodayView());

            // The first visit on the new day restarts the day count at 1 and adds 1 to the running
            // total.
            Visit("10.0.1.1", "/b.aspx");
            Assert.Equal(1, Counter.GetTodayView());
            Assert.Equal(total + 1, Counter.GetTotalView());
        }
    }
}
