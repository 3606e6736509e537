using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 优惠券规则（PE_Coupon）的数据访问
    /// </summary>
    public class Coupon : ICoupon
    {
        #region ICoupon 成员

        /// <summary>
        /// 添加优惠券规则，读回标识列的新ID
        /// </summary>
        public bool Add(CouponInfo couponInfo)
        {
            const string sql = "INSERT INTO PE_Coupon (CouponName, CouponNumPattern, Money, State, BeginDate, EndDate, UseBeginDate, UseEndDate, LimitNum, UserGroup, "
                + "OrderTotalMoney, CouponCreateType, CouponCreateContent, ProductLimitType, ProductLimitContent, CouponItemNum) "
                + "VALUES (@CouponName, @CouponNumPattern, @Money, @State, @BeginDate, @EndDate, @UseBeginDate, @UseEndDate, @LimitNum, @UserGroup, "
                + "@OrderTotalMoney, @CouponCreateType, @CouponCreateContent, @ProductLimitType, @ProductLimitContent, @CouponItemNum); SELECT @@IDENTITY";
            couponInfo.CouponId = DataConverter.CLng(DBHelper.ExecuteScalarSql(sql, GetParameters(couponInfo)));
            return couponInfo.CouponId > 0;
        }

        /// <summary>
        /// 修改优惠券规则
        /// </summary>
        public bool Update(CouponInfo couponInfo)
        {
            return DBHelper.ExecuteSql("UPDATE PE_Coupon SET CouponName = @CouponName, CouponNumPattern = @CouponNumPattern, Money = @Money, State = @State, "
                + "BeginDate = @BeginDate, EndDate = @EndDate, UseBeginDate = @UseBeginDate, UseEndDate = @UseEndDate, LimitNum = @LimitNum, UserGroup = @UserGroup, "
                + "OrderTotalMoney = @OrderTotalMoney, CouponCreateType = @CouponCreateType, CouponCreateContent = @CouponCreateContent, "
                + "ProductLimitType = @ProductLimitType, ProductLimitContent = @ProductLimitContent, CouponItemNum = @CouponItemNum WHERE CouponID = @CouponID",
                GetParameters(couponInfo));
        }

        /// <summary>
        /// 删除优惠券规则及其优惠券，ID以逗号分隔
        /// </summary>
        public bool Delete(string couponIds)
        {
            string ids = DBHelper.ToValidId(couponIds);
            return DBHelper.ExecuteSql("DELETE FROM PE_CouponItem WHERE CouponID IN (" + ids + "); DELETE FROM PE_Coupon WHERE CouponID IN (" + ids + ")");
        }

        /// <summary>
        /// 设置优惠券规则的状态（1 启用，0 禁用）
        /// </summary>
        public bool SetState(int couponId, int state)
        {
            Parameters parameters = new Parameters("@State", DbType.Int32, state);
            parameters.AddInParameter("@CouponID", DbType.Int32, couponId);
            return DBHelper.ExecuteSql("UPDATE PE_Coupon SET State = @State WHERE CouponID = @CouponID", parameters);
        }

        /// <summary>
        /// 按ID取得优惠券规则，没有时 IsNull 为 true
        /// </summary>
        public CouponInfo GetCouponInfoById(int couponId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Coupon WHERE CouponID = @CouponID", new Parameters("@CouponID", DbType.Int32, couponId)))
            {
                if (rdr.Read())
                {
                    return CouponFromrdr(rdr);
                }
            }
            return new CouponInfo(true);
        }

        /// <summary>
        /// 优惠券规则列表，新的在前
        /// </summary>
        public IList<CouponInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_Coupon ORDER BY CouponID DESC", new Parameters(), startRowIndexId, maxNumberRows, CouponFromrdr, out total);
        }

        /// <summary>
        /// 优惠券规则数
        /// </summary>
        public int GetTotalOfCoupon()
        {
            return DataConverter.CLng(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_Coupon"));
        }

        /// <summary>
        /// 订单中是否有 productIds（以逗号分隔）中的商品（促销商品除外）
        /// </summary>
        public bool OrderHasProduct(int orderId, string productIds)
        {
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_OrderItem WHERE OrderID = @OrderID AND ISNULL(TableName, '') <> '' AND ProductID IN ("
                + DBHelper.ToValidId(productIds) + ")", new Parameters("@OrderID", DbType.Int32, orderId));
        }

        /// <summary>
        /// 订单中是否有 modelIds（以逗号分隔）中的模型的商品
        /// </summary>
        public bool OrderHasModel(int orderId, string modelIds)
        {
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_OrderItem I INNER JOIN PE_CommonModel M ON M.ItemID = I.ProductID AND M.TableName = I.TableName "
                + "WHERE I.OrderID = @OrderID AND M.ModelID IN (" + DBHelper.ToValidId(modelIds) + ")", new Parameters("@OrderID", DbType.Int32, orderId));
        }

        #endregion

        /// <summary>
        /// 优惠券规则的各列作为参数
        /// </summary>
        private static Parameters GetParameters(CouponInfo couponInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@CouponID", DbType.Int32, couponInfo.CouponId);
            parameters.AddInParameter("@CouponName", DbType.String, couponInfo.CouponName);
            parameters.AddInParameter("@CouponNumPattern", DbType.String, couponInfo.CouponNumPattern);
            parameters.AddInParameter("@Money", DbType.Currency, couponInfo.Money);
            parameters.AddInParameter("@State", DbType.Int32, couponInfo.State);
            parameters.AddInParameter("@BeginDate", DbType.DateTime, couponInfo.BeginDate);
            parameters.AddInParameter("@EndDate", DbType.DateTime, couponInfo.EndDate);
            parameters.AddInParameter("@UseBeginDate", DbType.DateTime, couponInfo.UseBeginDate);
            parameters.AddInParameter("@UseEndDate", DbType.DateTime, couponInfo.UseEndDate);
            parameters.AddInParameter("@LimitNum", DbType.Int32, couponInfo.LimitNum);
            parameters.AddInParameter("@UserGroup", DbType.String, couponInfo.UserGroup);
            parameters.AddInParameter("@OrderTotalMoney", DbType.Currency, couponInfo.OrderTotalMoney);
            parameters.AddInParameter("@CouponCreateType", DbType.Int32, (int)couponInfo.CouponCreateType);
            parameters.AddInParameter("@CouponCreateContent", DbType.String, couponInfo.CouponCreateContent);
            parameters.AddInParameter("@ProductLimitType", DbType.Int32, (int)couponInfo.ProductLimitType);
            parameters.AddInParameter("@ProductLimitContent", DbType.String, couponInfo.ProductLimitContent);
            parameters.AddInParameter("@CouponItemNum", DbType.Int32, couponInfo.CouponItemNum);
            return parameters;
        }

        /// <summary>
        /// 由读取器的当前行生成优惠券规则
        /// </summary>
        internal static CouponInfo CouponFromrdr(NullableDataReader rdr)
        {
            CouponInfo couponInfo = new CouponInfo();
            couponInfo.CouponId = rdr.GetInt32("CouponID");
            couponInfo.CouponName = rdr.GetString("CouponName");
            couponInfo.CouponNumPattern = rdr.GetString("CouponNumPattern");
            couponInfo.Money = rdr.GetDecimal("Money");
            couponInfo.State = rdr.GetInt32("State");
            couponInfo.BeginDate = rdr.GetDateTime("BeginDate");
            couponInfo.EndDate = rdr.GetDateTime("EndDate");
            couponInfo.UseBeginDate = rdr.GetDateTime("UseBeginDate");
            couponInfo.UseEndDate = rdr.GetDateTime("UseEndDate");
            couponInfo.LimitNum = rdr.GetInt32("LimitNum");
            couponInfo.UserGroup = rdr.GetString("UserGroup");
            couponInfo.OrderTotalMoney = rdr.GetDecimal("OrderTotalMoney");
            couponInfo.CouponCreateType = (CouponCreateType)rdr.GetInt32("CouponCreateType");
            couponInfo.CouponCreateContent = rdr.GetString("CouponCreateContent");
            couponInfo.ProductLimitType = (ProductLimitType)rdr.GetInt32("ProductLimitType");
            couponInfo.ProductLimitContent = rdr.GetString("ProductLimitContent");
            couponInfo.CouponItemNum = rdr.GetInt32("CouponItemNum");
            return couponInfo;
        }
    }
}
