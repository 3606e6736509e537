using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 送货方式（PE_DeliverType）的数据访问
    /// </summary>
    public class DeliverType : IDeliverType
    {
        #region IDeliverType 成员

        /// <summary>
        /// 添加送货方式（ID 由调用者给出）
        /// </summary>
        public bool Add(DeliverTypeInfo deliverTypeInfo)
        {
            ClearDefault(deliverTypeInfo);
            return DBHelper.ExecuteSql("INSERT INTO PE_DeliverType (TypeID, TypeName, Intro, ChargeType, IsDefault, IsDisabled, OrderID, ReleaseType, MinMoney1, ReleaseCharge, MinMoney2, MaxCharge, "
                + "MinMoney3, Charge_Min, Charge_Max, Charge_Percent, IncludeTax, TaxRate) VALUES (@TypeID, @TypeName, @Intro, @ChargeType, @IsDefault, @IsDisabled, @OrderID, @ReleaseType, "
                + "@MinMoney1, @ReleaseCharge, @MinMoney2, @MaxCharge, @MinMoney3, @Charge_Min, @Charge_Max, @Charge_Percent, @IncludeTax, @TaxRate)", GetParameters(deliverTypeInfo));
        }

        /// <summary>
        /// 修改送货方式
        /// </summary>
        public bool Update(DeliverTypeInfo deliverTypeInfo)
        {
            ClearDefault(deliverTypeInfo);
            return DBHelper.ExecuteSql("UPDATE PE_DeliverType SET TypeName = @TypeName, Intro = @Intro, ChargeType = @ChargeType, IsDefault = @IsDefault, IsDisabled = @IsDisabled, OrderID = @OrderID, "
                + "ReleaseType = @ReleaseType, MinMoney1 = @MinMoney1, ReleaseCharge = @ReleaseCharge, MinMoney2 = @MinMoney2, MaxCharge = @MaxCharge, MinMoney3 = @MinMoney3, "
                + "Charge_Min = @Charge_Min, Charge_Max = @Charge_Max, Charge_Percent = @Charge_Percent, IncludeTax = @IncludeTax, TaxRate = @TaxRate WHERE TypeID = @TypeID", GetParameters(deliverTypeInfo));
        }

        /// <summary>
        /// 删除送货方式及其运费设置
        /// </summary>
        public bool Delete(int typeId)
        {
            Parameters parameters = new Parameters("@TypeID", DbType.Int32, typeId);
            DBHelper.ExecuteSql("DELETE FROM PE_DeliverCharge WHERE DeliverTypeID = @TypeID", parameters);
            return DBHelper.ExecuteSql("DELETE FROM PE_DeliverType WHERE TypeID = @TypeID", parameters);
        }

        /// <summary>
        /// 按ID取得送货方式，没有时 IsNull 为 true
        /// </summary>
        public DeliverTypeInfo GetDeliverTypeById(int typeId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_DeliverType WHERE TypeID = @TypeID", new Parameters("@TypeID", DbType.Int32, typeId)))
            {
                if (rdr.Read())
                {
                    return DeliverTypeFromrdr(rdr);
                }
            }
            return new DeliverTypeInfo(true);
        }

        /// <summary>
        /// 最大的送货方式ID
        /// </summary>
        public int GetMaxTypeId()
        {
            return DBHelper.GetMaxId("PE_DeliverType", "TypeID");
        }

        /// <summary>
        /// 所有送货方式，按排序
        /// </summary>
        public IList<DeliverTypeInfo> GetList()
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_DeliverType ORDER BY OrderID, TypeID", new Parameters(), 0, 0, DeliverTypeFromrdr, out total);
        }

        /// <summary>
        /// 启用的送货方式，按排序
        /// </summary>
        public IList<DeliverTypeInfo> GetEnableDeliverTypeList()
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_DeliverType WHERE IsDisabled = 0 ORDER BY OrderID, TypeID", new Parameters(), 0, 0, DeliverTypeFromrdr, out total);
        }

        #endregion

        /// <summary>
        /// 设为默认的送货方式时，取消其他送货方式的默认
        /// </summary>
        private static void ClearDefault(DeliverTypeInfo deliverTypeInfo)
        {
            if (deliverTypeInfo.IsDefault)
            {
                DBHelper.ExecuteSql("UPDATE PE_DeliverType SET IsDefault = 0 WHERE TypeID <> @TypeID", new Parameters("@TypeID", DbType.Int32, deliverTypeInfo.TypeId));
            }
        }

        /// <summary>
        /// 送货方式的各列作为参数
        /// </summary>
        private static Parameters GetParameters(DeliverTypeInfo deliverTypeInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@TypeID", DbType.Int32, deliverTypeInfo.TypeId);
            parameters.AddInParameter("@TypeName", DbType.String, deliverTypeInfo.TypeName);
            parameters.AddInParameter("@Intro", DbType.String, deliverTypeInfo.Intro);
            parameters.AddInParameter("@ChargeType", DbType.Int32, deliverTypeInfo.ChargeType);
            parameters.AddInParameter("@IsDefault", DbType.Boolean, deliverTypeInfo.IsDefault);
            parameters.AddInParameter("@IsDisabled", DbType.Boolean, deliverTypeInfo.IsDisabled);
            parameters.AddInParameter("@OrderID", DbType.Int32, deliverTypeInfo.OrderId);
            parameters.AddInParameter("@ReleaseType", DbType.Int32, deliverTypeInfo.ReleaseType);
            parameters.AddInParameter("@MinMoney1", DbType.Currency, deliverTypeInfo.MinMoney1);
            parameters.AddInParameter("@ReleaseCharge", DbType.Currency, deliverTypeInfo.ReleaseCharge);
            parameters.AddInParameter("@MinMoney2", DbType.Currency, deliverTypeInfo.MinMoney2);
            parameters.AddInParameter("@MaxCharge", DbType.Currency, deliverTypeInfo.MaxCharge);
            parameters.AddInParameter("@MinMoney3", DbType.Currency, deliverTypeInfo.MinMoney3);
            parameters.AddInParameter("@Charge_Min", DbType.Currency, deliverTypeInfo.ChargeMin);
            parameters.AddInParameter("@Charge_Max", DbType.Currency, deliverTypeInfo.ChargeMax);
            parameters.AddInParameter("@Charge_Percent", DbType.Int32, deliverTypeInfo.ChargePercent);
            parameters.AddInParameter("@IncludeTax", DbType.Int32, (int)deliverTypeInfo.IncludeTax);
            parameters.AddInParameter("@TaxRate", DbType.Double, deliverTypeInfo.TaxRate);
            return parameters;
        }

        /// <summary>
        /// 由读取器的当前行生成送货方式
        /// </summary>
        private static DeliverTypeInfo DeliverTypeFromrdr(NullableDataReader rdr)
        {
            DeliverTypeInfo deliverTypeInfo = new DeliverTypeInfo();
            deliverTypeInfo.TypeId = rdr.GetInt32("TypeID");
            deliverTypeInfo.TypeName = rdr.GetString("TypeName");
            deliverTypeInfo.Intro = rdr.GetString("Intro");
            deliverTypeInfo.ChargeType = rdr.GetInt32("ChargeType");
            deliverTypeInfo.IsDefault = rdr.GetBoolean("IsDefault");
            deliverTypeInfo.IsDisabled = rdr.GetBoolean("IsDisabled");
            deliverTypeInfo.OrderId = rdr.GetInt32("OrderID");
            deliverTypeInfo.ReleaseType = rdr.GetInt32("ReleaseType");
            deliverTypeInfo.MinMoney1 = rdr.GetDecimal("MinMoney1");
            deliverTypeInfo.ReleaseCharge = rdr.GetDecimal("ReleaseCharge");
            deliverTypeInfo.MinMoney2 = rdr.GetDecimal("MinMoney2");
            deliverTypeInfo.MaxCharge = rdr.GetDecimal("MaxCharge");
            deliverTypeInfo.MinMoney3 = rdr.GetDecimal("MinMoney3");
            deliverTypeInfo.ChargeMin = rdr.GetDecimal("Charge_Min");
            deliverTypeInfo.ChargeMax = rdr.GetDecimal("Charge_Max");
            deliverTypeInfo.ChargePercent = rdr.GetInt32("Charge_Percent");
            deliverTypeInfo.IncludeTax = (TaxRateType)rdr.GetInt32("IncludeTax");
            deliverTypeInfo.TaxRate = (double)rdr.GetDecimal("TaxRate");
            return deliverTypeInfo;
        }
    }
}
