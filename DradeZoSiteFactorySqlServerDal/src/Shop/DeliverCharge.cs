using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 送货方式的地区运费（PE_DeliverCharge）的数据访问
    /// </summary>
    public class DeliverCharge : IDeliverCharge
    {
        #region IDeliverCharge 成员

        /// <summary>
        /// 添加一项运费设置
        /// </summary>
        public bool Add(DeliverChargeInfo deliverChargeInfo)
        {
            return DBHelper.ExecuteSql("INSERT INTO PE_DeliverCharge (DeliverTypeID, AreaType, arrArea, Charge_Min, Weight_Min, ChargePerUnit, WeightPerUnit, Charge_Max) "
                + "VALUES (@DeliverTypeID, @AreaType, @arrArea, @Charge_Min, @Weight_Min, @ChargePerUnit, @WeightPerUnit, @Charge_Max)", GetParameters(deliverChargeInfo));
        }

        /// <summary>
        /// 修改一项运费设置
        /// </summary>
        public bool Update(DeliverChargeInfo deliverChargeInfo)
        {
            return DBHelper.ExecuteSql("UPDATE PE_DeliverCharge SET DeliverTypeID = @DeliverTypeID, AreaType = @AreaType, arrArea = @arrArea, Charge_Min = @Charge_Min, Weight_Min = @Weight_Min, "
                + "ChargePerUnit = @ChargePerUnit, WeightPerUnit = @WeightPerUnit, Charge_Max = @Charge_Max WHERE ID = @ID", GetParameters(deliverChargeInfo));
        }

        /// <summary>
        /// 删除一项运费设置
        /// </summary>
        public bool DeleteById(int id)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_DeliverCharge WHERE ID = @ID", new Parameters("@ID", DbType.Int32, id));
        }

        /// <summary>
        /// 按ID取得运费设置，没有时 IsNull 为 true
        /// </summary>
        public DeliverChargeInfo GetDeliverChargeById(int id)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_DeliverCharge WHERE ID = @ID", new Parameters("@ID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    return DeliverChargeFromrdr(rdr);
                }
            }
            return new DeliverChargeInfo(true);
        }

        /// <summary>
        /// 送货方式的全部运费设置
        /// </summary>
        public IList<DeliverChargeInfo> GetDeliverChargeListByTypeId(int deliverTypeId)
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_DeliverCharge WHERE DeliverTypeID = @DeliverTypeID ORDER BY AreaType, ID",
                new Parameters("@DeliverTypeID", DbType.Int32, deliverTypeId), 0, 0, DeliverChargeFromrdr, out total);
        }

        /// <summary>
        /// 送货方式某一地区类型的运费设置
        /// </summary>
        public IList<DeliverChargeInfo> GetDeliverChargeListByAreaType(int deliverTypeId, int areaType)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@DeliverTypeID", DbType.Int32, deliverTypeId);
            parameters.AddInParameter("@AreaType", DbType.Int32, areaType);
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_DeliverCharge WHERE DeliverTypeID = @DeliverTypeID AND AreaType = @AreaType ORDER BY ID", parameters, 0, 0, DeliverChargeFromrdr, out total);
        }

        #endregion

        /// <summary>
        /// 运费设置的各列作为参数
        /// </summary>
        private static Parameters GetParameters(DeliverChargeInfo deliverChargeInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ID", DbType.Int32, deliverChargeInfo.Id);
            parameters.AddInParameter("@DeliverTypeID", DbType.Int32, deliverChargeInfo.DeliverTypeId);
            parameters.AddInParameter("@AreaType", DbType.Int32, deliverChargeInfo.AreaType);
            parameters.AddInParameter("@arrArea", DbType.String, deliverChargeInfo.ArrArea);
            parameters.AddInParameter("@Charge_Min", DbType.Currency, deliverChargeInfo.ChargeMin);
            parameters.AddInParameter("@Weight_Min", DbType.Double, deliverChargeInfo.WeightMin);
            parameters.AddInParameter("@ChargePerUnit", DbType.Currency, deliverChargeInfo.ChargePerUnit);
            parameters.AddInParameter("@WeightPerUnit", DbType.Double, deliverChargeInfo.WeightPerUnit);
            parameters.AddInParameter("@Charge_Max", DbType.Currency, deliverChargeInfo.ChargeMax);
            return parameters;
        }

        /// <summary>
        /// 由读取器的当前行生成运费设置
        /// </summary>
        private static DeliverChargeInfo DeliverChargeFromrdr(NullableDataReader rdr)
        {
            DeliverChargeInfo deliverChargeInfo = new DeliverChargeInfo();
            deliverChargeInfo.Id = rdr.GetInt32("ID");
            deliverChargeInfo.DeliverTypeId = rdr.GetInt32("DeliverTypeID");
            deliverChargeInfo.AreaType = rdr.GetInt32("AreaType");
            deliverChargeInfo.ArrArea = rdr.GetString("arrArea");
            deliverChargeInfo.ChargeMin = rdr.GetDecimal("Charge_Min");
            deliverChargeInfo.WeightMin = (double)rdr.GetDecimal("Weight_Min");
            deliverChargeInfo.ChargePerUnit = rdr.GetDecimal("ChargePerUnit");
            deliverChargeInfo.WeightPerUnit = (double)rdr.GetDecimal("WeightPerUnit");
            deliverChargeInfo.ChargeMax = rdr.GetDecimal("Charge_Max");
            return deliverChargeInfo;
        }
    }
}
