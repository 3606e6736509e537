using DradeZo.Framework.Components.Enumerations;
using DradeZo.SiteFactory.Enumerations;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>Enum values that the database, the upgrade tool and the data-access SQL depend on.</summary>
    public class EnumerationsTests
    {
        [Fact]
        public void StatusFlagsMatchTheNumbersTheUpgradeWrites()
        {
            // The upgrade writes None 0, Locked 1, WaitValidateByEmail 2 and WaitValidateByAdmin 4, or-ed together.
            Assert.Equal(new[] { 0, 1, 2, 4, 6 }, new[] { (int)UserStatus.Normal, (int)UserStatus.Locked, (int)UserStatus.EmailCheckWait, (int)UserStatus.AdminCheckWait, (int)UserStatus.EmailAdminCheckWait });
            Assert.Equal(UserStatus.WaitValidateByEmail | UserStatus.WaitValidateByAdmin, UserStatus.UnAudited);
            // Upgraded products carry 1, 5 or 9: physical, physical and download, physical and card.
            Assert.True(((ProductCharacter)5).HasFlag(ProductCharacter.RealObj) && ((ProductCharacter)5).HasFlag(ProductCharacter.Download));
            Assert.True(((ProductCharacter)9).HasFlag(ProductCharacter.DianKa) && !((ProductCharacter)9).HasFlag(ProductCharacter.Service));
            Assert.Equal(0, (int)OrderKind.Normal);
        }

        [Fact]
        public void OrderValuesMatchTheDataAccessSql()
        {
            // O.Status: 0 unconfirmed, 1 confirmed, 2 finished, 3 invalid, 4 paused.
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, new[] { (int)OrderStatus.WaitForConfirm, (int)OrderStatus.Confirmed, (int)OrderStatus.End, (int)OrderStatus.Invalid, (int)OrderStatus.Pause });
            // The promotion order tabs are the order types of PromotionOrder.GetOrderTypeSql.
            Assert.Equal(new[] { 4, 7, 12, 16, 17 }, new[] { (int)OrderStatus.UnSure, (int)OrderStatus.UnSend, (int)OrderStatus.Finish, (int)OrderStatus.InvalidOrder, (int)OrderStatus.StopOrder });
            // DeliverStatus < 3 and <> -1 waits for delivery, 3 and 4 are under way, 5 is signed for.
            Assert.Equal(new[] { -1, 0, 2, 3, 5 }, new[] { (int)DeliverStatus.NoNeedSend, (int)DeliverStatus.Default, (int)DeliverStatus.Sending, (int)DeliverStatus.HasBeenShipped, (int)DeliverStatus.Delivered });
            Assert.Equal(new[] { 0, 1 }, new[] { (int)ClientType.Enterprise, (int)ClientType.Personal });
        }

        [Fact]
        public void NamesOfOneStateFromSeveralVersionsAreEqual()
        {
            Assert.Equal(PayStatus.Paid, PayStatus.AlreadPay);
            Assert.Equal(PayStatus.Unpaid, PayStatus.NotPay);
            Assert.NotEqual(PayStatus.Partial, PayStatus.Paid);
            Assert.Equal(OrderStatus.作废, OrderStatus.Invalid);
            Assert.Equal(ContacterType.主联系人, ContacterType.MasterContacter);
            Assert.Equal(GroupType.Agents, GroupType.AgentGroup);
            Assert.NotEqual(0, (int)ServiceFinish.UnFinish);
        }
    }
}
