using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 快递公司（PE_Courier）的数据访问
    /// </summary>
    public class Courier : ICourier
    {
        #region ICourier 成员

        /// <summary>
        /// 添加快递公司（启用，排在最后）
        /// </summary>
        public bool Add(CourierInfo courierInfo)
        {
            courierInfo.Status = 1;
            courierInfo.OrderId = DBHelper.GetMaxId("PE_Courier", "OrderID") + 1;
            const string sql = "INSERT INTO PE_Courier (ShortName, FullName, Address, Telephone, Contacter, SearchUrl, Status, OrderID) "
                + "VALUES (@ShortName, @FullName, @Address, @Telephone, @Contacter, @SearchUrl, @Status, @OrderID); SELECT @@IDENTITY";
            courierInfo.CourierId = DataConverter.CLng(DBHelper.ExecuteScalarSql(sql, GetParameters(courierInfo)));
            return courierInfo.CourierId > 0;
        }

        /// <summary>
        /// 修改快递公司的资料（状态与排序不变）
        /// </summary>
        public bool Update(CourierInfo courierInfo)
        {
            return DBHelper.ExecuteSql("UPDATE PE_Courier SET ShortName = @ShortName, FullName = @FullName, Address = @Address, Telephone = @Telephone, Contacter = @Contacter, "
                + "SearchUrl = @SearchUrl WHERE CourierID = @CourierID", GetParameters(courierInfo));
        }

        /// <summary>
        /// 删除快递公司
        /// </summary>
        public bool Delete(int courierId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_Courier WHERE CourierID = @CourierID", new Parameters("@CourierID", DbType.Int32, courierId));
        }

        /// <summary>
        /// 按ID取得快递公司，没有时 IsNull 为 true
        /// </summary>
        public CourierInfo GetCourier(int courierId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Courier WHERE CourierID = @CourierID", new Parameters("@CourierID", DbType.Int32, courierId)))
            {
                if (rdr.Read())
                {
                    return CourierFromrdr(rdr);
                }
            }
            return new CourierInfo(true);
        }

        /// <summary>
        /// 所有快递公司，按排序
        /// </summary>
        public IList<CourierInfo> GetCourierList()
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_Courier ORDER BY OrderID, CourierID", new Parameters(), 0, 0, CourierFromrdr, out total);
        }

        /// <summary>
        /// 启用的快递公司，按排序
        /// </summary>
        public IList<CourierInfo> GetEnableCourierList()
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_Courier WHERE Status = 1 ORDER BY OrderID, CourierID", new Parameters(), 0, 0, CourierFromrdr, out total);
        }

        /// <summary>
        /// 是否已有发货记录用了此快递公司
        /// </summary>
        public bool CourierIdExists(int courierId)
        {
            return DBHelper.ExistsSql("SELECT DeliverID FROM PE_DeliverItem WHERE CourierID = @CourierID", new Parameters("@CourierID", DbType.Int32, courierId));
        }

        #endregion

        /// <summary>
        /// 快递公司的各列作为参数
        /// </summary>
        private static Parameters GetParameters(CourierInfo courierInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@CourierID", DbType.Int32, courierInfo.CourierId);
            parameters.AddInParameter("@ShortName", DbType.String, courierInfo.ShortName);
            parameters.AddInParameter("@FullName", DbType.String, courierInfo.FullName);
            parameters.AddInParameter("@Address", DbType.String, courierInfo.Address);
            parameters.AddInParameter("@Telephone", DbType.String, courierInfo.Telephone);
            parameters.AddInParameter("@Contacter", DbType.String, courierInfo.Contacter);
            parameters.AddInParameter("@SearchUrl", DbType.String, courierInfo.SearchUrl);
            parameters.AddInParameter("@Status", DbType.Int32, courierInfo.Status);
            parameters.AddInParameter("@OrderID", DbType.Int32, courierInfo.OrderId);
            return parameters;
        }

        /// <summary>
        /// 由读取器的当前行生成快递公司
        /// </summary>
        private static CourierInfo CourierFromrdr(NullableDataReader rdr)
        {
            CourierInfo courierInfo = new CourierInfo();
            courierInfo.CourierId = rdr.GetInt32("CourierID");
            courierInfo.ShortName = rdr.GetString("ShortName");
            courierInfo.FullName = rdr.GetString("FullName");
            courierInfo.Address = rdr.GetString("Address");
            courierInfo.Telephone = rdr.GetString("Telephone");
            courierInfo.Contacter = rdr.GetString("Contacter");
            courierInfo.SearchUrl = rdr.GetString("SearchUrl");
            courierInfo.Status = rdr.GetInt32("Status");
            courierInfo.OrderId = rdr.GetInt32("OrderID");
            return courierInfo;
        }
    }
}
