using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 付款方式（PE_PaymentType）的数据访问
    /// </summary>
    public class PaymentType : IPaymentType
    {
        #region IPaymentType 成员

        /// <summary>
        /// 添加付款方式，ID 取最大ID加一
        /// </summary>
        public bool Add(PaymentTypeInfo paymentTypeInfo)
        {
            paymentTypeInfo.TypeId = DBHelper.GetMaxId("PE_PaymentType", "TypeID") + 1;
            ClearDefault(paymentTypeInfo);
            return DBHelper.ExecuteSql("INSERT INTO PE_PaymentType (TypeID, TypeName, Intro, Discount, OrderID, IsDefault, IsDisabled, Category) "
                + "VALUES (@TypeID, @TypeName, @Intro, @Discount, @OrderID, @IsDefault, @IsDisabled, @Category)", GetParameters(paymentTypeInfo));
        }

        /// <summary>
        /// 修改付款方式
        /// </summary>
        public bool Update(PaymentTypeInfo paymentTypeInfo)
        {
            ClearDefault(paymentTypeInfo);
            return DBHelper.ExecuteSql("UPDATE PE_PaymentType SET TypeName = @TypeName, Intro = @Intro, Discount = @Discount, OrderID = @OrderID, IsDefault = @IsDefault, "
                + "IsDisabled = @IsDisabled, Category = @Category WHERE TypeID = @TypeID", GetParameters(paymentTypeInfo));
        }

        /// <summary>
        /// 删除付款方式
        /// </summary>
        public bool Delete(int typeId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_PaymentType WHERE TypeID = @TypeID", new Parameters("@TypeID", DbType.Int32, typeId));
        }

        /// <summary>
        /// 按ID取得付款方式，没有时 IsNull 为 true
        /// </summary>
        public PaymentTypeInfo GetPaymentTypeById(int typeId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_PaymentType WHERE TypeID = @TypeID", new Parameters("@TypeID", DbType.Int32, typeId)))
            {
                if (rdr.Read())
                {
                    return PaymentTypeFromrdr(rdr);
                }
            }
            return new PaymentTypeInfo(true);
        }

        /// <summary>
        /// 所有付款方式，按排序
        /// </summary>
        public IList<PaymentTypeInfo> GetList()
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_PaymentType ORDER BY OrderID, TypeID", new Parameters(), 0, 0, PaymentTypeFromrdr, out total);
        }

        /// <summary>
        /// 启用的付款方式，按排序
        /// </summary>
        public IList<PaymentTypeInfo> GetPaymentTypeListByEnabled()
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_PaymentType WHERE IsDisabled = 0 ORDER BY OrderID, TypeID", new Parameters(), 0, 0, PaymentTypeFromrdr, out total);
        }

        #endregion

        /// <summary>
        /// 设为默认的付款方式时，取消其他付款方式的默认
        /// </summary>
        private static void ClearDefault(PaymentTypeInfo paymentTypeInfo)
        {
            if (paymentTypeInfo.IsDefault)
            {
                DBHelper.ExecuteSql("UPDATE PE_PaymentType SET IsDefault = 0 WHERE TypeID <> @TypeID", new Parameters("@TypeID", DbType.Int32, paymentTypeInfo.TypeId));
            }
        }

        /// <summary>
        /// 付款方式的各列作为参数
        /// </summary>
        private static Parameters GetParameters(PaymentTypeInfo paymentTypeInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@TypeID", DbType.Int32, paymentTypeInfo.TypeId);
            parameters.AddInParameter("@TypeName", DbType.String, paymentTypeInfo.TypeName);
            parameters.AddInParameter("@Intro", DbType.String, paymentTypeInfo.Intro);
            parameters.AddInParameter("@Discount", DbType.Double, paymentTypeInfo.Discount);
            parameters.AddInParameter("@OrderID", DbType.Int32, paymentTypeInfo.OrderId);
            parameters.AddInParameter("@IsDefault", DbType.Boolean, paymentTypeInfo.IsDefault);
            parameters.AddInParameter("@IsDisabled", DbType.Boolean, paymentTypeInfo.IsDisabled);
            parameters.AddInParameter("@Category", DbType.Int32, paymentTypeInfo.Category);
            return parameters;
        }

        /// <summary>
        /// 由读取器的当前行生成付款方式
        /// </summary>
        private static PaymentTypeInfo PaymentTypeFromrdr(NullableDataReader rdr)
        {
            PaymentTypeInfo paymentTypeInfo = new PaymentTypeInfo();
            paymentTypeInfo.TypeId = rdr.GetInt32("TypeID");
            paymentTypeInfo.TypeName = rdr.GetString("TypeName");
            paymentTypeInfo.Intro = rdr.GetString("Intro");
            paymentTypeInfo.Discount = rdr.GetSingle("Discount");
            paymentTypeInfo.OrderId = rdr.GetInt32("OrderID");
            paymentTypeInfo.IsDefault = rdr.GetBoolean("IsDefault");
            paymentTypeInfo.IsDisabled = rdr.GetBoolean("IsDisabled");
            paymentTypeInfo.Category = rdr.GetInt32("Category");
            return paymentTypeInfo;
        }
    }
}
