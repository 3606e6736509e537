using System;
using System.Data;
using System.Linq;
using System.Threading;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Crm;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The customer-relations jobs as the Admin/Crm and User/Crm pages run them: through Bll.Crm, the DataAccess factory
    /// and SqlServerDal.Crm into the stand-in's database.
    /// </summary>
    [Collection(SqlServerCollection.Name)]
    public class CrmTests
    {
        private static ClientInfo NewClient(int groupId = 0)
        {
            var client = new ClientInfo { ClientId = Client.GetMaxId() + 1, ClientName = "客户" + Guid.NewGuid().ToString("N").Substring(0, 8), ShortedForm = "简称", GroupId = groupId, Owner = "admin" };
            Assert.True(Client.Add(client));
            return client;
        }

        private static ContacterInfo NewContacter(int clientId, ContacterType type)
        {
            var contacter = new ContacterInfo { ClientId = clientId, TrueName = "张三", UserType = type, Mobile = "139" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            Assert.True(Contacter.Add(contacter));
            return contacter;
        }

        private static int Count(string sql)
        {
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql(sql));
        }

        [Fact]
        public void RemitIncomeAndPaymentMoveTheBalanceAndEachWritesABankRecord()
        {
            ClientInfo client = NewClient();
            Assert.True(Client.Remit(client.ClientId, 1000m, new DateTime(2024, 5, 1), "工商银行", "预付款", "admin", ""));
            Assert.True(Client.Income(client.ClientId, 200m, "退款", "admin", ""));
            Assert.True(Client.Payment(client.ClientId, 300m, "服务费", "admin", ""));

            Assert.Equal(900m, Client.GetClientById(client.ClientId).Balance);
            DataTable items = DBHelper.ExecuteDataSetSql("SELECT Money, MoneyType, Bank, DateAndTime FROM PE_BankrollItem WHERE ClientID = " + client.ClientId + " ORDER BY ItemID").Tables[0];
            Assert.Equal(new[] { 1000m, 200m, -300m }, items.Rows.Cast<DataRow>().Select(row => Convert.ToDecimal(row["Money"])));
            Assert.Equal(new[] { 2, 1, 4 }, items.Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row["MoneyType"])));
            Assert.Equal("工商银行", items.Rows[0]["Bank"]);
            Assert.Equal(new DateTime(2024, 5, 1), Convert.ToDateTime(items.Rows[0]["DateAndTime"]));
        }

        [Fact]
        public void MergeHandsTheSubordinatesContactersRecordsAndBalanceToThePrincipal_AndRefusesOneClientWithItself()
        {
            ClientInfo principal = NewClient();
            ClientInfo subordinate = NewClient();
            NewContacter(subordinate.ClientId, ContacterType.主联系人);
            Assert.True(Client.Remit(subordinate.ClientId, 50m, DateTime.Today, "", "", "admin", ""));
            var complain = new ComplainItemInfo { ClientId = subordinate.ClientId, DateAndTime = DateTime.Now, Title = "投诉", ConfirmScore = -1 };
            Assert.True(Complain.Add(complain));

            Assert.True(Client.MergeClient(principal.ClientId, subordinate.ClientId, "重复", "admin"));

            Assert.True(Client.GetClientById(subordinate.ClientId).IsNull);
            Assert.Equal(50m, Client.GetClientById(principal.ClientId).Balance);
            Assert.Single(Contacter.GetContacterListByClientId(principal.ClientId));
            Assert.Equal(principal.ClientId, Complain.GetComplainById(complain.ItemId).ClientId);
            Assert.Equal(1, Count("SELECT COUNT(*) FROM PE_ClientHistory WHERE ClientID = " + principal.ClientId + " AND ActionName = '合并客户'"));

            Assert.False(Client.MergeClient(principal.ClientId, principal.ClientId, "", "admin"));
            Assert.Equal("主客户和被合并的客户不能是同一个客户！", Client.geterrMsg);
        }

        [Fact]
        public void RemindItemsAddedAtTheSameMomentAreEachKeptUnderTheirOwnId()
        {
            ClientInfo client = NewClient();
            var added = new bool[8];
            var start = new ManualResetEvent(false);
            var threads = Enumerable.Range(0, added.Length).Select(i => new Thread(() =>
            {
                var item = new RemindItemInfo { Creater = "admin", CreateTime = DateTime.Now, RemindTime = DateTime.Now, RemindContent = "提醒" + i, CorrelativeClient = client.ClientId, RelationType = "0" };
                start.WaitOne();
                try
                {
                    added[i] = RemindItem.Add(item);
                }
                catch (Exception)
                {
                }
            })).ToList();
            threads.ForEach(thread => thread.Start());
            start.Set();
            threads.ForEach(thread => thread.Join());

            Assert.All(added, Assert.True);
            Assert.Equal(added.Length, Count("SELECT COUNT(*) FROM PE_RemindItem WHERE CorrelativeClient = " + client.ClientId));
        }

        [Fact]
        public void DeletingAGroupLeavesOutTheExcludedClientsAndTakesOnlyTheChosenRecords()
        {
            ClientInfo plain = NewClient(7);
            ClientInfo withBalance = NewClient(7);
            Assert.True(Client.Remit(withBalance.ClientId, 5m, DateTime.Today, "", "", "admin", ""));
            NewContacter(plain.ClientId, ContacterType.主联系人);
            var service = new ServiceInfo { ClientId = plain.ClientId, ServiceTime = DateTime.Now, ServiceType = "0", ServiceMode = "0", ConfirmScore = -1 };
            Assert.True(Service.Add(service));

            var delete = new ClientDelete { CheckClientType = CheckClientType.Group, GroupIdList = "7", DeleteInfo = "Contacter", Exclusion = "Balance" };
            delete.Delete();

            Assert.Equal(1, delete.Count);
            Assert.True(Client.GetClientById(plain.ClientId).IsNull);
            Assert.False(Client.GetClientById(withBalance.ClientId).IsNull);
            Assert.Empty(Contacter.GetContacterListByClientId(plain.ClientId));
            Assert.False(Service.GetServiceById(service.ItemId).IsNull);
        }

        [Fact]
        public void ComplaintListsFollowTheStatusTabAndTheAdvancedSearch()
        {
            ClientInfo client = NewClient();
            var open = new ComplainItemInfo { ClientId = client.ClientId, DateAndTime = DateTime.Now, Title = "发货太慢", ComplainType = 2, ConfirmScore = -1, Status = 0 };
            var done = new ComplainItemInfo { ClientId = client.ClientId, DateAndTime = DateTime.Now, Title = "态度不好", ComplainType = 1, ConfirmScore = -1, Status = 2 };
            Assert.True(Complain.Add(open));
            Assert.True(Complain.Add(done));
            string byClient = client.ClientId.ToString();

            Assert.Equal(new[] { open.ItemId }, Complain.GetList(0, 0, 0, 0, byClient, 4).Select(item => item.ItemId));
            Assert.Equal(new[] { done.ItemId }, Complain.GetList(0, 0, 0, 0, byClient, 6).Select(item => item.ItemId));

            // as ComplainSearch hands them over: 所有状态 is -1, the first item of a choice-set list (所有…) is 0
            var criteria = new ComplainItemInfo { Title = "发货", Status = -1, ComplainType = 2, ComplainMode = 0, MagnitudeOfExigence = 0, ConfirmScore = 0, Remark = "|||||" };
            string keyword = new Serialize<ComplainItemInfo>().SerializeField(criteria);
            Assert.Contains(open.ItemId, Complain.GetList(0, 0, 0, 99, keyword, 0).Select(item => item.ItemId));
            Assert.DoesNotContain(done.ItemId, Complain.GetList(0, 0, 0, 99, keyword, 0).Select(item => item.ItemId));
            Assert.Equal("已处理", Complain.GetStatus(done.Status));
        }

        [Fact]
        public void AMembersUnsolvedQuestionsHoldTheirPoints_AndRepliesTellTheMemberFromOthers()
        {
            string member = "m" + Guid.NewGuid().ToString("N").Substring(0, 8);
            DBHelper.ExecuteSql("INSERT INTO PE_Users (UserID, GroupID, UserName, UserPoint) VALUES (" + (Count("SELECT MAX(UserID) FROM PE_Users") + 1) + ", 1, '" + member + "', 100)");
            QuestionInfo unsolved = NewQuestion(member, 10, false);
            NewQuestion(member, 20, true);
            Assert.Equal(90, Question.GetUserPointByUserName(member));

            NewReply(unsolved.Id, member, DateTime.Now.AddMinutes(-3));
            Assert.False(Reply.HasOtherReplyer(unsolved.Id));
            ReplyInfo answer = NewReply(unsolved.Id, "admin", DateTime.Now.AddMinutes(-1));
            Assert.True(Reply.HasOtherReplyer(unsolved.Id));
            Assert.Equal(answer.Id, Reply.GetLastReplyById(unsolved.Id).Id);
            DataRow admin = Reply.GetReplyStatistic().Rows.Cast<DataRow>().Single(row => row["ReplyCreator"].ToString() == "admin");
            Assert.True(Convert.ToInt32(admin["ReplyCount"]) >= 1);
            Assert.DoesNotContain(Reply.GetReplyStatistic().Rows.Cast<DataRow>(), row => row["ReplyCreator"].ToString() == member);
        }

        [Fact]
        public void AnAnswerComingLaterThanTheLimitAfterTheMembersMessageCountsAsOvertime()
        {
            string member = "o" + Guid.NewGuid().ToString("N").Substring(0, 8);
            QuestionInfo question = NewQuestion(member, 0, false);
            DateTime asked = question.QuestionCreateTime;
            NewReply(question.Id, "admin", asked.AddMinutes(90));
            NewReply(question.Id, member, asked.AddMinutes(100));
            NewReply(question.Id, "admin", asked.AddMinutes(110));

            DataRow row = Question.GetOverTimeReplyStatistic(60).Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["QuestionID"]) == question.Id);
            Assert.Equal(1, row["OvertimeCount"]);
            Assert.DoesNotContain(Question.GetOverTimeReplyStatistic(120).Rows.Cast<DataRow>(), r => Convert.ToInt32(r["QuestionID"]) == question.Id);
        }

        private static QuestionInfo NewQuestion(string creator, int score, bool solved)
        {
            var question = new QuestionInfo { Id = Question.GetMaxId() + 1, QuestionTitle = "问题", QuestionCreator = creator, QuestionCreateTime = DateTime.Now.AddHours(-3), Score = score, IsSolved = solved, LastUpdateTime = DateTime.Now };
            Assert.True(Question.Add(question));
            return question;
        }

        private static ReplyInfo NewReply(int questionId, string creator, DateTime time)
        {
            var reply = new ReplyInfo { Id = Reply.GetMaxId() + 1, QuestionId = questionId, ReplyCreator = creator, ReplyTime = time, ReplyContent = "回复" };
            Assert.True(Reply.Add(reply));
            return reply;
        }
    }
}
