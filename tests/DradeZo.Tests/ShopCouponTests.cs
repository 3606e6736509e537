/*
 * Exercises the shop coupon rules end to end against the database shared by the test collection.
 * One test checks the codes that CheckUsePurview returns for the use limit, the use days and the
 * order money. Another seeds order rows to check product and model limits. The remaining tests
 * check that issuing codes drops repeats, that Update replaces a rule's codes, and that use
 * counting respects a code's owner and stops at zero. Each test makes its own rows and codes, so
 * tests do not clash over shared data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using Xunit;

namespace DradeZo.Tests
{
    /// <summary>
    /// The coupon rules as the shop's order pages use them: Bll.Shop.Coupon and CouponItem through the DataAccess
    /// factory into the stand-in's database.
    /// </summary>
    [Collection(SqlServerCollection.Name)]
    public class ShopCouponTests
    {
        /// <summary>
        /// Builds a rule whose use window runs from yesterday to today, so it is open today. Only
        /// the use limit and the minimum order money vary between tests.
        /// </summary>
        private static CouponInfo NewRule(int limitNum = 1, decimal orderTotalMoney = 0m)
        {
            return new CouponInfo
            {
                CouponName = "券", CouponNumPattern = "T-####", Money = 10m, State = 1, BeginDate = DateTime.Today, EndDate = DateTime.Today,
                UseBeginDate = DateTime.Today.AddDays(-1), UseEndDate = DateTime.Today, LimitNum = limitNum, UserGroup = "", OrderTotalMoney = orderTotalMoney,
                CouponCreateContent = "", ProductLimitContent = ""
            };
        }

        private static string Num()
        {
            // Returns "N" plus the first ten hex digits of a fresh GUID. This gives each run new
            // coupon codes that do not collide with rows already in the database.
            return "N" + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        [Fact]
        public void UseIsRefusedOverTheLimitOutsideTheUseDaysAndBelowTheOrderMoney()
        {
            CouponInfo rule = NewRule(2, 100m);
            var item = new CouponItemInfo { UseTimes = 1 };
            // With LimitNum 2 and one use so far, an order of exactly 100 against a minimum of 100
            // is accepted with 0. An order of 99.99 is refused with 3.
            Assert.Equal(0, Coupon.CheckUsePurview(rule, item, 100m, 0));
            Assert.Equal(3, Coupon.CheckUsePurview(rule, item, 99.99m, 0));
            // A code that has already been used 2 times against a limit of 2 is refused with 1.
            Assert.Equal(1, Coupon.CheckUsePurview(rule, new CouponItemInfo { UseTimes = 2 }, 100m, 0));

            // Moving the use end to yesterday closes the window, so the expected result is 2.
            rule.UseEndDate = DateTime.Today.AddDays(-1);
            Assert.Equal(2, Coupon.CheckUsePurview(rule, item, 100m, 0));
            // With both use dates set to tomorrow the window has not opened yet, and the expected
            // result becomes 8.
            rule.UseBeginDate = rule.UseEndDate = DateTime.Today.AddDays(1);
            Assert.Equal(8, Coupon.CheckUsePurview(rule, item, 100m, 0));
        }

        [Fact]
        public void AModelOrProductLimitNeedsSuchAProductInTheOrder()
        {
            // Takes the table maxima plus one so that the seeded ids are new.
            int orderId = DBHelper.GetMaxId("PE_OrderItem", "OrderID") + 1;
            int itemId = DBHelper.GetMaxId("PE_OrderItem", "ItemID") + 1;
            int generalId = DBHelper.GetMaxId("PE_CommonModel", "GeneralID") + 1;
            // This common-model row links product 905 to model 2 through its ItemID. The model
            // limit tests below depend on that link.
            DBHelper.ExecuteSql("INSERT INTO PE_CommonModel (GeneralID, NodeID, ModelID, ItemID, TableName, Title) VALUES (" + generalId + ", 2, 2, 905, 'PE_U_Product', N'相机')");
            DBHelper.ExecuteSql("INSERT INTO PE_OrderItem (ItemID, OrderID, ProductID, TableName, ProductName) VALUES (" + itemId + ", " + orderId + ", 905, 'PE_U_Product', N'相机')");
            // The second order line, 906, has an empty TableName. A product limit of "906" is
            // expected to be refused with 5, so this line does not satisfy the limit.
            DBHelper.ExecuteSql("INSERT INTO PE_OrderItem (ItemID, OrderID, ProductID, TableName, ProductName) VALUES (" + (itemId + 1) + ", " + orderId + ", 906, '', N'赠品')");

            CouponInfo rule = NewRule();
            var item = new CouponItemInfo();
            rule.ProductLimitType = ProductLimitType.Product;
            rule.ProductLimitContent = "904,905";
            Assert.Equal(0, Coupon.CheckUsePurview(rule, item, 0m, orderId));
            rule.ProductLimitContent = "906";
            Assert.Equal(5, Coupon.CheckUsePurview(rule, item, 0m, orderId));
            rule.ProductLimitType = ProductLimitType.Model;
            rule.ProductLimitContent = "2";
            Assert.Equal(0, Coupon.CheckUsePurview(rule, item, 0m, orderId));
            rule.ProductLimitContent = "1,3";
            // Neither model 1 nor model 3 matches the camera's model 2, so the expected result is
            // 4.
            Assert.Equal(4, Coupon.CheckUsePurview(rule, item, 0m, orderId));
        }

        [Fact]
        public void CodesIssuedWithARuleAreUniqueAndARepeatIsDropped()
        {
            string taken = Num();
            string fresh = Num();
            CouponInfo first = NewRule();
            Assert.True(Coupon.AddCouponAndItem(first, new List<CouponItemInfo> { new CouponItemInfo { CouponNum = taken } }));
            CouponInfo second = NewRule();
            // The list repeats fresh and reuses taken, which already belongs to the first rule.
            // Only one fresh should be stored under the second rule.
            Assert.True(Coupon.AddCouponAndItem(second, new List<CouponItemInfo>
            {
                new CouponItemInfo { CouponNum = fresh }, new CouponItemInfo { CouponNum = fresh }, new CouponItemInfo { CouponNum = taken }
            }));

            Assert.Equal(new[] { fresh }, Coupon.GetAllDetailList(0, 0, 0, "", 0, second.CouponId).Select(d => d.CouponItemInfo.CouponNum));
            Assert.Equal(first.CouponId, CouponItem.GetCouponItem(taken).CouponId);
            Assert.Equal(1, Coupon.GetTotalOfAllDetail(0, "", 0, second.CouponId));

            // Update swaps the second rule's codes for two new ones. The old fresh code no longer
            // exists afterwards, and the count becomes 2.
            Assert.True(Coupon.Update(second, new List<CouponItemInfo> { new CouponItemInfo { CouponNum = Num() }, new CouponItemInfo { CouponNum = Num() } }));
            Assert.True(CouponItem.GetCouponItem(fresh).IsNull);
            Assert.Equal(2, Coupon.GetTotalOfAllDetail(0, "", 0, second.CouponId));
        }

        [Fact]
        public void AMembersCodeIsUsedOnlyByThemAndAnOpenCodeByAnyone_AndUsesNeverGoBelowNone()
        {
            string open = Num();
            string owned = Num();
            CouponInfo rule = NewRule(5);
            Coupon.AddCouponAndItem(rule, new List<CouponItemInfo> { new CouponItemInfo { CouponNum = open }, new CouponItemInfo { CouponNum = owned, UserId = 7 } });

            // The open code has no owner, so any user id can count a use on it. The owned code,
            // set to user 7, accepts only user 7.
            Assert.True(CouponItem.AddUseTimes(open, 3));
            Assert.False(CouponItem.AddUseTimes(owned, 3));
            Assert.True(CouponItem.AddUseTimes(owned, 7));
            Assert.True(CouponItem.GetCouponItemInfo(owned, 3).IsNull);
            Assert.Equal(1, CouponItem.GetCouponItemInfo(owned, 7).UseTimes);
            Assert.Equal(1, Coupon.GetTotalOfAllDetail(2, "", 7, rule.CouponId));

            // The open code goes from one use to zero. A second decrease is refused and the count
            // stays at 0.
            Assert.True(CouponItem.DecreaseUseTimes(open, 0));
            Assert.False(CouponItem.DecreaseUseTimes(open, 0));
            Assert.Equal(0, CouponItem.GetCouponItem(open).UseTimes);
            Assert.Equal(1, Coupon.GetTotalOfAllDetail(1, "", 0, rule.CouponId));
        }
    }
}
