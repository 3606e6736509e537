/*
 * Checks both experience-point log pages against the rows the Site fixture inserts before the
 * tests run. The member test signs in alice and the admin test signs in admin, each with its own
 * cookies.
 */
using System.Net;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The experience-points log: a member's own at User/Info/UserExpLog.aspx, everyone's at Admin/User/UserExpLog.aspx.
    /// alice has +10, +5 and -3 of 12 points; bob has +50.
    /// </summary>
    public class UserExpLogTests : IClassFixture<UserExpLogTests.Site>
    {
        readonly Site m_Site;

        public UserExpLogTests(Site site)
        {
            m_Site = site;
        }

        [Fact]
        public void ASignedInMemberSeesOnlyTheirOwnLog_WithThePagesAndTheOverallSums()
        {
            var cookies = new CookieContainer();
            m_Site.SignInMember(cookies, "alice", "secret");
            SiteFixture.Reply page = m_Site.Send("/User/Info/UserExpLog.aspx", cookies);
            Assert.Equal(HttpStatusCode.OK, page.Status);
            // Income is shown in blue with a plus sign and payout in red with a minus sign. bob's
            // +50 does not show on alice's page.
            Assert.Contains("<span style='color:blue'> +10</span>", page.Body);
            Assert.Contains("<span style='color:red'> -3</span>", page.Body);
            Assert.DoesNotContain("<span style='color:blue'> +50</span>", page.Body);
            // Income 15 = 10 + 5 and payout 3, shown twice: once for the page and once for all of
            // alice's rows.
            Assert.Contains("收入：15 支出：3<br />收入：15 支出：3", page.Body);
            // The remaining points come from UserExp, 12, not from summing the log.
            Assert.Contains("剩余积分：12", page.Body);
            Assert.Contains("积分明细</a>", page.Body);
        }

        [Fact]
        public void TheAdministratorSeesEveryMembersLog_WithTheSumsOfAll()
        {
            var cookies = new CookieContainer();
            m_Site.SignIn(cookies, "admin", "secret", "/");
            SiteFixture.Reply page = m_Site.Send("/Admin/User/UserExpLog.aspx?UserName=bob", cookies);
            Assert.Contains("会员“bob”的积分记录", page.Body);
            Assert.DoesNotContain("alice", page.Body);
            // Income for bob's rows, 50, over the income of all rows, 65 = 10 + 5 + 50.
            Assert.Contains("50<br />65", page.Body);
            // Payout: 0 for bob, 3 over all rows.
            Assert.Contains("0<br />3", page.Body);
        }

        /// <summary>
        /// The site with the members' rows; alice's password is "secret".
        /// </summary>
        public class Site : SiteFixture
        {
            public Site()
            {
                // Only alice gets a PE_Users row; bob appears only in the log.
                Execute("INSERT INTO PE_Users (UserID, UserName, UserPassword, LastPassword, UserExp) VALUES (1, 'alice', '5ebe2294ecd0e0f08eab7690d2a6ee69', 'pw', 12)");
                // IncomePayout 1 marks income and 2 marks payout, as the red -3 for log 3 shows.
                Execute("INSERT INTO PE_UserExpLog (LogID, UserName, ExpNum, IncomePayout, LogTime, Remark) VALUES (1, 'alice', 10, 1, GETDATE(), 'gift')");
                Execute("INSERT INTO PE_UserExpLog (LogID, UserName, ExpNum, IncomePayout, LogTime, Remark) VALUES (2, 'alice', 5, 1, GETDATE(), 'visit')");
                Execute("INSERT INTO PE_UserExpLog (LogID, UserName, ExpNum, IncomePayout, LogTime, Remark) VALUES (3, 'alice', 3, 2, GETDATE(), 'spent')");
                Execute("INSERT INTO PE_UserExpLog (LogID, UserName, ExpNum, IncomePayout, LogTime, Remark) VALUES (4, 'bob', 50, 1, GETDATE(), 'bonus')");
            }
        }
    }
}
