using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Accessories;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The accessories as the pages and the other parts call them: Bll.Accessories through the DataAccess factory
    /// and SqlServerDal.Accessories into the stand-in's database made from SQLServer2005.sql.
    /// </summary>
    [Collection(SqlServerCollection.Name)]
    public class AccessoriesTests
    {
        private static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private static int SubscriptionItemId(string name)
        {
            return MailSubscriptionItem.GetSubscriptionItems().Single(i => i.Name == name).Id;
        }

        [Fact]
        public void SubscriberReplacesItsItemsIsListedByItemAndUnsubscribes()
        {
            string news = Unique("新闻"), offers = Unique("促销");
            Assert.True(MailSubscriptionItem.AddMailSubscriptionItem(news));
            Assert.True(MailSubscriptionItem.AddMailSubscriptionItem(offers));
            int newsId = SubscriptionItemId(news), offersId = SubscriptionItemId(offers);
            string email = Unique("m") + "@example.com";

            Assert.True(MailSubscribe.AddMailSubscribes(new MailSubscribeInfo { MailList = email }, newsId + "," + offersId));
            Assert.Contains(email, MailSubscriptionItem.GetMailList(offersId.ToString(), 1, 10).Select(m => m.MailList));
            Assert.True(MailSubscribe.AddMailSubscribes(new MailSubscribeInfo { MailList = email }, newsId.ToString()));
            Assert.DoesNotContain(email, MailSubscriptionItem.GetMailList(offersId.ToString(), 1, 10).Select(m => m.MailList));
            Assert.Equal(1, MailSubscriptionItem.GetMailList(newsId.ToString(), 1, 10).Count(m => m.MailList == email));
            Assert.Equal(1, MailSubscriptionItem.GetTotalOfMailList());
            Assert.Contains(email, MailSubscribe.GetListMailSubscribe(0, 100).Select(m => m.MailList));

            Assert.True(MailSubscriptionItem.UpdateMailSubscriptionItem(newsId, news + "改"));
            Assert.True(MailSubscriptionItem.DeleteMailSubscriptionItem(offersId.ToString()));
            Assert.DoesNotContain(MailSubscriptionItem.GetSubscriptionItems(), i => i.Id == offersId);
            Assert.True(MailSubscribe.UnSubscribeAllByEmail(email));
            Assert.Empty(MailSubscriptionItem.GetMailList(newsId.ToString(), 1, 10));
            Assert.False(MailSubscribe.AddMailSubscribes(new MailSubscribeInfo { MailList = email }, " "));
        }

        [Fact]
        public void ChoicesetGivesEnabledValuesByPositionSelectsTheDefaultAndNamesAValue()
        {
            DBHelper.ExecuteSql("INSERT INTO PE_Dictionary (Title, TableName, FieldName, FieldValue) VALUES ('测试', 'PE_Test', 'Level', '高|1|0$中|0|0$低|1|1$')");
            var enabled = Choiceset.GetDictionaryFieldValueByName("PE_Test", "Level");
            Assert.Equal(new[] { "高", "低" }, enabled.Select(v => v.DataTextField));
            Assert.Equal(new[] { 0, 2 }, enabled.Select(v => v.DataValueField));
            Assert.Equal(3, Choiceset.GetDictionaryFieldValueByName("PE_Test", "Level", false).Count);
            Assert.Equal("中", Choiceset.GetDataText("PE_Test", "Level", 1));
            Assert.Equal("", Choiceset.GetDataText("PE_Test", "Level", 7));
            Assert.Empty(Choiceset.GetDictionaryFieldValueByName("PE_Test", "Nothing"));

            var drop = new DropDownList();
            Choiceset.DropDownListDataBind("PE_Test", "Level", drop);
            Assert.Equal("2", drop.SelectedValue);
            Choiceset.DropDownListDataBind("PE_Test", "Level", drop, 0);
            Assert.Equal("高", drop.SelectedItem.Text);
            Assert.Contains(Choiceset.GetChoicesetList(), c => c.TableName == "PE_Contacter" && c.FieldName == "Income");
        }

        [Fact]
        public void RegionsAreListedLevelByLevel()
        {
            Assert.Contains("中华人民共和国", Region.GetCountryList());
            Assert.Contains("广东省", Region.GetProvinceListByCountry("中华人民共和国"));
            Assert.Equal(new[] { "广州市", "深圳市" }, Region.GetCityListByProvince("广东省").OrderBy(c => c));
            Assert.Equal(new[] { "南山区" }, Region.GetAreaListByCity("深圳市"));
            Assert.Empty(Region.GetAreaListByCity("无此市"));
        }

        [Fact]
        public void KeywordsOfAContentAreCountedRelatedSearchedAndSuggested()
        {
            string tag = Unique("");
            string often = "常用" + tag, once = "一次" + tag;
            var fields = new DataTable();
            fields.Columns.Add("FieldName");
            fields.Columns.Add("FieldValue");
            fields.Rows.Add("GeneralID", "42");
            Keywords.AddKeywordsToTable(fields, often + "|" + once + "|");
            Keywords.AddKeywordsToTable(fields, often);

            KeywordInfo info = Keywords.GetKeywordByKeywordName(often);
            Assert.Equal(2, info.QuoteTimes);
            Assert.Equal(1, info.KeywordType);
            Assert.True(Keywords.GetKeywordByKeywordName(Unique("无")).IsNull);
            Assert.Equal(2, DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_KeywordRelationShip r JOIN PE_Keywords k ON k.KeywordID = r.KeywordID WHERE r.GeneralID = 42 AND (k.KeywordText = '" + often + "' OR k.KeywordText = '" + once + "')")));

            Assert.Equal(new[] { once, often }, Keywords.GetList(0, 40, 2, tag, 0).Select(k => k.KeywordText));
            Assert.Equal(new[] { often, once }, Keywords.GetList(0, 40, 2, tag, 2).Select(k => k.KeywordText));
            Assert.Equal(2, Keywords.GetTotalOfKeyword(2, tag, 2));
            Assert.Equal(new[] { once }, Keywords.GetList(0, 40, 2, once, 2).Select(k => k.KeywordText));
            Assert.Equal(often, Keywords.GetStrArrayKeywords(100).Split('|').First(k => k == often || k == once));
        }

        [Fact]
        public void UploadedFilesAreListedPerMemberAndRelatedToTheirInformation()
        {
            string member = Unique("u");
            Assert.True(Files.Add(new AttachFileInfo { Name = "a.jpg", Path = "2024/05/a.jpg", Size = 12, UserName = member, FileType = "jpg文件" }));
            Assert.True(Files.Add(new AttachFileInfo { Name = "b.rar", Path = "2024/05/b.rar", Size = 34, UserName = member, FileType = "rar文件" }));
            Assert.Equal(new[] { "b.rar", "a.jpg" }, Files.GetUserFiles(0, 10, member).Select(f => f.Name));
            Assert.Equal(2, Files.GetCountNumber());
            Assert.Equal(new[] { "a.jpg" }, Files.GetUserFiles(0, 10, member, "jpg文件", "").Select(f => f.Name));
            Assert.Equal(34, Files.GetUserFiles(0, 1, member).Single().Size);

            var fields = new DataTable();
            fields.Columns.Add("FieldName");
            fields.Columns.Add("FieldValue");
            fields.Columns.Add("FieldType");
            fields.Rows.Add("Photo", "2024/05/p.gif", FieldType.Picture);
            fields.Rows.Add("Attach", "甲|2024/05/f1.doc$$$乙|2024/05/f2.doc", FieldType.File);
            fields.Rows.Add("Title", "x.jpg", FieldType.SingleLine);
            Files.AddAddRelationFiles(7, InfoFileRelation.Work, fields, "add");
            Assert.Equal("2024/05/f1.doc|2024/05/f2.doc|2024/05/p.gif", Files.GetInfoFilesRelationlist(7, InfoFileRelation.Work));

            Files.AddInfoFilesRelation(7, InfoFileRelation.Work, "2024/06/new.gif", "modify");
            Assert.Equal("2024/06/new.gif", Files.GetInfoFilesRelationlist(7, InfoFileRelation.Work));
            Assert.Equal("", Files.GetInfoFilesRelationlist(7, InfoFileRelation.Product));
        }

        [Fact]
        public void PayPlatformMessagesSourcesAndAuthorsAreReadAsThePagesUseThem()
        {
            Assert.Equal("支付宝", PayPlatform.GetPayPlatformById(8).PayPlatformName);
            Assert.True(PayPlatform.GetPayPlatformById(4).IsNull);

            string member = Unique("u");
            Assert.True(Message.Add(new MessageInfo { Title = "到货", Incept = member, Sender = "admin", Content = "c", IsSend = 1 }));
            Assert.True(Message.Add(new MessageInfo { Title = "草稿", Incept = member, Sender = "admin", Content = "c", IsSend = 0 }));
            Assert.Equal(1, Message.UnreadMessageCount(member));

            DBHelper.ExecuteSql("INSERT INTO PE_Source (Name, Passed, OnTop, Hits) VALUES ('新华社', 1, 0, 5)");
            DBHelper.ExecuteSql("INSERT INTO PE_Source (Name, Passed, OnTop, Hits) VALUES ('本站原创', 1, 1, 0)");
            DBHelper.ExecuteSql("INSERT INTO PE_Source (Name, Passed, OnTop, Hits) VALUES ('未审', 0, 1, 9)");
            Assert.Equal("本站原创|新华社", Source.GetStrArraySource(2));
            Assert.True(Source.ExistsPassedSource("新华社"));
            Assert.False(Source.ExistsPassedSource("未审"));
            DBHelper.ExecuteSql("INSERT INTO PE_Author (Name, Passed, OnTop, Hits) VALUES ('佚名', 1, 0, 1)");
            Assert.Equal("佚名", Author.GetStrArrayAuthor(3));
        }

        [Fact]
        public void BankrollItemsOfAClientAreListedAndSummed_ARemittanceAwaitsConfirmation()
        {
            int client = new Random().Next(100000, 900000);
            Assert.True(BankrollItem.Add(new BankrollItemInfo { ClientId = client, UserName = "u", Money = 150, MoneyType = 2, CurrencyType = 1, Status = BankrollItemStatus.Passed }));
            Assert.True(BankrollItem.Add(new BankrollItemInfo { ClientId = client, UserName = "u", Money = -40, MoneyType = 4, OrderId = client, Status = BankrollItemStatus.Confirmed }));
            var remittance = new BankrollItemInfo { ClientId = client, Money = 999, MoneyType = 2, OrderId = client, Status = BankrollItemStatus.Paid };
            Assert.True(BankrollItem.Add(remittance));

            Assert.Equal(3, BankrollItem.GetList(0, 10, "10", 4, client.ToString(), 0).Count);
            Assert.Equal(new decimal[] { 150, 999 }, BankrollItem.GetList(0, 10, "10", 4, client.ToString(), 2).Select(b => b.Money).OrderBy(m => m));
            ArrayList total = BankrollItem.GetTotalInComeAndPayOutAll(client);
            Assert.Equal(150m, Convert.ToDecimal(total[0]));
            Assert.Equal(-40m, Convert.ToDecimal(total[1]));
            Assert.Equal(2, BankrollItem.GetBrankrollItemListByOrderID(client).Count);

            Assert.True(BankrollItem.ExistsConfirmRemittance(client));
            remittance.Status = BankrollItemStatus.Confirmed;
            Assert.True(BankrollItem.Update(remittance));
            Assert.False(BankrollItem.ExistsConfirmRemittance(client));
            Assert.Equal(1149m, Convert.ToDecimal(BankrollItem.GetTotalInComeAndPayOutAll(client)[0]));
            Assert.Equal("银行汇款", BankrollItem.GetMoneyType(2));
        }

        [Fact]
        public void CardsAreSoldOnlyWhenUnsold_FavoritesAreCounted_AndAlipayIsTheLastPaymentsPlatform()
        {
            string product = Unique("P");
            for (int i = 0; i < 3; i++)
            {
                DBHelper.ExecuteSql("INSERT INTO PE_Card (CardType, ProductID, TableName, CardNum, Password, Money, ValidNum, ValidUnit, EndDate, OrderItemID) VALUES (0, 1, @Value, '" + product + i + "', 'cHc=', 10, 5, 0, '2099-01-01', 0)",
                    new Parameters("@Value", DbType.String, product));
            }
            Assert.True(Cards.GetCardByOrderItemId(1, product, 77).IsNull);
            foreach (CardInfo card in Cards.GetUnsoldCard(product, 1, 2))
            {
                card.OrderItemId = 77;
                Assert.True(Cards.Update(card));
            }
            Assert.Equal(1, Cards.GetUnsoldCard(product, 1, 5).Count);
            Assert.Equal(product + "0", Cards.GetCardByOrderItemId(1, product, 77).CardNum);
            CardInfo sold = Cards.GetCardByNumAndPassword(product + "1", "cHc=");
            Assert.Equal(77, sold.OrderItemId);
            Assert.True(Cards.GetCardByNumAndPassword(product + "1", "x").IsNull);
            Assert.Equal("本站充值卡", Cards.GetCardType(sold.CardType));

            int user = new Random().Next(100000, 900000);
            Assert.True(Favorite.Add(new FavoriteInfo { UserId = user, InfoId = 5 }));
            Assert.True(Favorite.Add(new FavoriteInfo { UserId = user, InfoId = 6 }));
            Assert.Equal(2, Favorite.GetUserFavoiteCount(user));
            Assert.True(Favorite.Delete(user, "5,6"));
            Assert.Equal(0, Favorite.GetUserFavoiteCount(user));

            DBHelper.ExecuteSql("INSERT INTO PE_PaymentLog (PaymentID, OrderID, PlatformID, PlatformInfo, PayTime) VALUES (" + user + ", " + user + ", 1, 'T1', GETDATE())");
            Assert.False(PaymentLog.IsAlipay(user));
            DBHelper.ExecuteSql("INSERT INTO PE_PaymentLog (PaymentID, OrderID, PlatformID, PlatformInfo, PayTime) VALUES (" + (user + 1) + ", " + user + ", 16, 'T2', GETDATE())");
            Assert.True(PaymentLog.IsAlipay(user));
            Assert.Equal("T2", PaymentLog.GetTradeNumByOrderId(user));
            Assert.Equal("", PaymentLog.GetTradeNumByOrderId(-1));
        }
    }
}
