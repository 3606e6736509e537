using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 优惠券（PE_CouponItem）的数据访问
    /// </summary>
    public class CouponItem : ICouponItem
    {
        #region ICouponItem 成员

        /// <summary>
        /// 添加优惠券；号码已存在时不添加并返回 false
        /// </summary>
        public bool Add(CouponItemInfo couponItemInfo)
        {
            Parameters parameters = new Parameters("@CouponID", DbType.Int32, couponItemInfo.CouponId);
            parameters.AddInParameter("@CouponNum", DbType.String, couponItemInfo.CouponNum);
            parameters.AddInParameter("@UserID", DbType.Int32, couponItemInfo.UserId);
            parameters.AddInParameter("@OrderID", DbType.Int32, couponItemInfo.OrderId);
            parameters.AddInParameter("@UseTimes", DbType.Int32, couponItemInfo.UseTimes);
            parameters.AddInParameter("@CreateTime", DbType.DateTime, DateTime.Now);
            if (DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_CouponItem WHERE CouponNum = @CouponNum", parameters))
            {
                return false;
            }
            return DBHelper.ExecuteSql("INSERT INTO PE_CouponItem (CouponID, CouponNum, UserID, OrderID, UseTimes, CreateTime) "
                + "VALUES (@CouponID, @CouponNum, @UserID, @OrderID, @UseTimes, @CreateTime)", parameters);
        }

        /// <summary>
        /// 删除优惠券规则的全部优惠券
        /// </summary>
        public bool DeleteByCouponId(int couponId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_CouponItem WHERE CouponID = @CouponID", new Parameters("@CouponID", DbType.Int32, couponId));
        }

        /// <summary>
        /// 按号码取得优惠券，没有时 IsNull 为 true
        /// </summary>
        public CouponItemInfo GetCouponItem(string couponNum)
        {
            return GetCouponItem("SELECT * FROM PE_CouponItem WHERE CouponNum = @CouponNum", new Parameters("@CouponNum", DbType.String, couponNum));
        }

        /// <summary>
        /// 按号码取得指定会员的优惠券，没有时 IsNull 为 true
        /// </summary>
        public CouponItemInfo GetCouponItemInfo(string couponNum, int userId)
        {
            Parameters parameters = new Parameters("@CouponNum", DbType.String, couponNum);
            parameters.AddInParameter("@UserID", DbType.Int32, userId);
            return GetCouponItem("SELECT * FROM PE_CouponItem WHERE CouponNum = @CouponNum AND UserID = @UserID", parameters);
        }

        /// <summary>
        /// 会员 userId 的（或未指定会员的）优惠券的使用次数加 num（可为负，不低于 0）
        /// </summary>
        public bool AddUseTimes(string couponNum, int userId, int num)
        {
            Parameters parameters = new Parameters("@CouponNum", DbType.String, couponNum);
            parameters.AddInParameter("@UserID", DbType.Int32, userId);
            parameters.AddInParameter("@Num", DbType.Int32, num);
            return DBHelper.ExecuteSql("UPDATE PE_CouponItem SET UseTimes = UseTimes + @Num WHERE CouponNum = @CouponNum AND (UserID = @UserID OR UserID = 0) "
                + "AND UseTimes + @Num >= 0", parameters);
        }

        /// <summary>
        /// 优惠券列表（含所属规则与持有的会员）：searchType 0 全部，1 未使用，2 已使用；keyword 为号码中的文字；
        /// userId、couponId 为 0 时不限；新的在前
        /// </summary>
        public IList<CouponDetailInfo> GetAllDetailList(int startRowIndexId, int maxNumberRows, int searchType, string keyword, int userId, int couponId)
        {
            Parameters parameters = new Parameters();
            string sql = "SELECT C.*, I.ItemID, I.CouponNum, I.UserID, I.OrderID, I.UseTimes, I.CreateTime, U.UserName FROM PE_CouponItem I "
                + "INNER JOIN PE_Coupon C ON C.CouponID = I.CouponID LEFT JOIN PE_Users U ON U.UserID = I.UserID"
                + GetFilter(parameters, searchType, keyword, userId, couponId) + " ORDER BY I.ItemID DESC";
            int total;
            return PagedQuery.GetList(sql, parameters, startRowIndexId, maxNumberRows, CouponDetailFromrdr, out total);
        }

        /// <summary>
        /// GetAllDetailList 同样条件下的优惠券数
        /// </summary>
        public int GetTotalOfAllDetail(int searchType, string keyword, int userId, int couponId)
        {
            Parameters parameters = new Parameters();
            return DataConverter.CLng(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_CouponItem I" + GetFilter(parameters, searchType, keyword, userId, couponId), parameters));
        }

        #endregion

        /// <summary>
        /// 优惠券列表的条件，值作为参数
        /// </summary>
        private static string GetFilter(Parameters parameters, int searchType, string keyword, int userId, int couponId)
        {
            StringBuilder sb = new StringBuilder(" WHERE 1 = 1");
            if (searchType == 1)
            {
                sb.Append(" AND I.UseTimes = 0");
            }
            else if (searchType == 2)
            {
                sb.Append(" AND I.UseTimes > 0");
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                sb.Append(" AND I.CouponNum LIKE @Keyword");
                parameters.AddInParameter("@Keyword", DbType.String, "%" + keyword + "%");
            }
            if (userId > 0)
            {
                sb.Append(" AND I.UserID = @UserID");
                parameters.AddInParameter("@UserID", DbType.Int32, userId);
            }
            if (couponId > 0)
            {
                sb.Append(" AND I.CouponID = @CouponID");
                parameters.AddInParameter("@CouponID", DbType.Int32, couponId);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 查询所得的第一张优惠券，没有时 IsNull 为 true
        /// </summary>
        private static CouponItemInfo GetCouponItem(string sql, Parameters parameters)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                if (rdr.Read())
                {
                    return CouponItemFromrdr(rdr);
                }
            }
            return new CouponItemInfo(true);
        }

        /// <summary>
        /// 由读取器的当前行生成优惠券
        /// </summary>
        private static CouponItemInfo CouponItemFromrdr(NullableDataReader rdr)
        {
            CouponItemInfo couponItemInfo = new CouponItemInfo();
            couponItemInfo.ItemId = rdr.GetInt32("ItemID");
            couponItemInfo.CouponId = rdr.GetInt32("CouponID");
            couponItemInfo.CouponNum = rdr.GetString("CouponNum");
            couponItemInfo.UserId = rdr.GetInt32("UserID");
            couponItemInfo.OrderId = rdr.GetInt32("OrderID");
            couponItemInfo.UseTimes = rdr.GetInt32("UseTimes");
            couponItemInfo.CreateTime = rdr.GetDateTime("CreateTime");
            return couponItemInfo;
        }

        /// <summary>
        /// 由读取器的当前行生成优惠券的明细（规则、券与会员名）
        /// </summary>
        private static CouponDetailInfo CouponDetailFromrdr(NullableDataReader rdr)
        {
            CouponDetailInfo couponDetailInfo = new CouponDetailInfo();
            couponDetailInfo.CouponInfo = Coupon.CouponFromrdr(rdr);
            couponDetailInfo.CouponItemInfo = CouponItemFromrdr(rdr);
            couponDetailInfo.UserName = rdr.GetString("UserName");
            return couponDetailInfo;
        }
    }
}
