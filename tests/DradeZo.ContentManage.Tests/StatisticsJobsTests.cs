using System;
using System.Linq;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.Controllers;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DradeZo.ContentManage.Tests
{
    /// <summary>
    /// The sign-in log, the statistics and the home dashboard behind the licence.
    /// </summary>
    [Collection(nameof(ContentManageHost))]
    public class StatisticsJobsTests
    {
        private readonly ContentManageHost host;

        public StatisticsJobsTests(ContentManageHost host)
        {
            this.host = host;
        }

        private int Member(string name)
        {
            return (int)host.Scalar("INSERT INTO \"PE_Common_User\" (\"UserName\", \"NickName\", \"Status\", \"RegisterTime\") VALUES (@name, @name, 0, now()) RETURNING \"UserId\"", ("name", name));
        }

        [Fact]
        public void SigninLogOfAnUnsavedArticleIsKeptByItsGuidAndClearedAfterADay()
        {
            var first = Member("signer1");
            var second = Member("signer2");
            var guid = Guid.NewGuid().ToString();
            using var request = host.Request();
            var controller = request.Controller<SigninLogController>("AddSigninLog");

            controller.AddSigninLog($"{first},{second},", guid, 0);
            controller.AddSigninLog($"{second}", guid, 0);

            var logs = request.ServiceProvider.GetRequiredService<ContentManageDbContext>().Set<SigninLog>();
            var kept = Assert.Single(logs.Where(l => l.Guid == guid).ToList());
            Assert.Equal(second, kept.UserId);
            Assert.Null(kept.ContentId);

            host.Scalar("UPDATE \"PE_ContentManage_SigninLog\" SET \"CreateTime\" = @time WHERE \"Guid\" = @guid", ("time", DateTime.Now.AddHours(-23)), ("guid", guid));
            Assert.IsType<ViewResult>(request.Controller<SigninLogController>("Manage").Manage());
            Assert.True(logs.Any(l => l.Guid == guid));

            host.Scalar("UPDATE \"PE_ContentManage_SigninLog\" SET \"CreateTime\" = @time WHERE \"Guid\" = @guid", ("time", DateTime.Now.AddHours(-25)), ("guid", guid));
            request.Controller<SigninLogController>("Manage").Manage();
            Assert.False(logs.Any(l => l.Guid == guid));
        }

        [Fact]
        public void MonthlyNodeTrafficHasABarForTheEndDatesMonthWhateverTheDaysOfTheDates()
        {
            using var request = host.Request();
            var traffic = request.ServiceProvider.GetRequiredService<NodeTrafficLogic>();
            traffic.Add(new NodeTraffic { NodeId = 1, RecordDate = new DateTime(2021, 3, 10), PcPvCount = 7 });

            var option = traffic.GetDetailsEchartOption(1, new DateTime(2021, 1, 31), new DateTime(2021, 3, 15), 3);

            Assert.Contains("\"2021-03\"", option);
        }
    }
}
