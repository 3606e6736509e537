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
    /// 厂商（PE_Producer）的数据访问
    /// </summary>
    public class Producer : IProducer
    {
        #region IProducer 成员

        /// <summary>
        /// 添加厂商，ID 取最大ID加一
        /// </summary>
        public bool Add(ProducerInfo producerInfo)
        {
            producerInfo.ProducerId = DBHelper.GetMaxId("PE_Producer", "ProducerID") + 1;
            const string sql = "INSERT INTO PE_Producer (ProducerID, ProducerType, ProducerName, ProducerShortName, ProducerPhoto, BirthDay, Address, Postcode, Phone, Fax, Email, Homepage, ProducerIntro, LastUseTime, Passed, OnTop, IsElite, Hits) "
                + "VALUES (@ProducerID, @ProducerType, @ProducerName, @ProducerShortName, @ProducerPhoto, @BirthDay, @Address, @Postcode, @Phone, @Fax, @Email, @Homepage, @ProducerIntro, @LastUseTime, @Passed, @OnTop, @IsElite, @Hits)";
            return DBHelper.ExecuteSql(sql, GetParameters(producerInfo));
        }

        /// <summary>
        /// 修改厂商的资料（审核、固顶、推荐与点击数不变）
        /// </summary>
        public bool Update(ProducerInfo producerInfo)
        {
            const string sql = "UPDATE PE_Producer SET ProducerType = @ProducerType, ProducerName = @ProducerName, ProducerShortName = @ProducerShortName, ProducerPhoto = @ProducerPhoto, "
                + "BirthDay = @BirthDay, Address = @Address, Postcode = @Postcode, Phone = @Phone, Fax = @Fax, Email = @Email, Homepage = @Homepage, ProducerIntro = @ProducerIntro WHERE ProducerID = @ProducerID";
            return DBHelper.ExecuteSql(sql, GetParameters(producerInfo));
        }

        /// <summary>
        /// 删除厂商，ID以逗号分隔
        /// </summary>
        public bool Delete(string producerIds)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_Producer WHERE ProducerID IN (" + DBHelper.ToValidId(producerIds) + ")");
        }

        /// <summary>
        /// 设置或取消审核
        /// </summary>
        public bool SetPassed(int producerId, bool passed)
        {
            return SetFlag("Passed", producerId, passed);
        }

        /// <summary>
        /// 设置或取消固顶
        /// </summary>
        public bool SetOnTop(int producerId, bool onTop)
        {
            return SetFlag("OnTop", producerId, onTop);
        }

        /// <summary>
        /// 设置或取消推荐
        /// </summary>
        public bool SetElite(int producerId, bool elite)
        {
            return SetFlag("IsElite", producerId, elite);
        }

        /// <summary>
        /// 是否已有此名称的厂商
        /// </summary>
        public bool ProducerNameExists(string producerName)
        {
            return DBHelper.ExistsSql("SELECT ProducerID FROM PE_Producer WHERE ProducerName = @ProducerName", new Parameters("@ProducerName", DbType.String, producerName));
        }

        /// <summary>
        /// 按ID取得厂商，没有时 IsNull 为 true
        /// </summary>
        public ProducerInfo GetProducerById(int producerId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Producer WHERE ProducerID = @ProducerID", new Parameters("@ProducerID", DbType.Int32, producerId)))
            {
                if (rdr.Read())
                {
                    return ProducerFromrdr(rdr);
                }
            }
            return new ProducerInfo(true);
        }

        /// <summary>
        /// 所有厂商，按名称排序
        /// </summary>
        public IList<ProducerInfo> GetList()
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_Producer ORDER BY ProducerName", new Parameters(), 0, 0, ProducerFromrdr, out total);
        }

        /// <summary>
        /// 厂商列表（固顶的在前，新的在前）
        /// </summary>
        public IList<ProducerInfo> GetList(int startRowIndexId, int maxNumberRows, string field, string keyword, string producerType, bool onlyPassed)
        {
            Parameters parameters = new Parameters();
            string sql = "SELECT * FROM PE_Producer WHERE " + GetFilter(parameters, field, keyword, producerType, onlyPassed) + " ORDER BY OnTop DESC, ProducerID DESC";
            int total;
            return PagedQuery.GetList(sql, parameters, startRowIndexId, maxNumberRows, ProducerFromrdr, out total);
        }

        /// <summary>
        /// 符合 GetList 条件的厂商数
        /// </summary>
        public int GetTotalOfProducer(string field, string keyword, string producerType, bool onlyPassed)
        {
            Parameters parameters = new Parameters();
            return DataConverter.CLng(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_Producer WHERE " + GetFilter(parameters, field, keyword, producerType, onlyPassed), parameters));
        }

        /// <summary>
        /// 最近使用的 num 个已审核厂商（ID 与名称）
        /// </summary>
        public IDictionary<int, string> GetStrArrayProducer(int num)
        {
            IDictionary<int, string> producers = new Dictionary<int, string>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP " + num + " ProducerID, ProducerName FROM PE_Producer WHERE Passed = 1 ORDER BY LastUseTime DESC, ProducerID DESC"))
            {
                while (rdr.Read())
                {
                    producers.Add(rdr.GetInt32("ProducerID"), rdr.GetString("ProducerName"));
                }
            }
            return producers;
        }

        #endregion

        /// <summary>
        /// 列表的查询条件，值作为参数
        /// </summary>
        private static string GetFilter(Parameters parameters, string field, string keyword, string producerType, bool onlyPassed)
        {
            StringBuilder filter = new StringBuilder("1 = 1");
            if (field == "ProducerName" && !string.IsNullOrEmpty(keyword))
            {
                filter.Append(" AND ProducerName LIKE @Keyword");
                parameters.AddInParameter("@Keyword", DbType.String, "%" + keyword + "%");
            }
            if (!string.IsNullOrEmpty(producerType))
            {
                filter.Append(" AND ProducerType = @ProducerType");
                parameters.AddInParameter("@ProducerType", DbType.Int32, DataConverter.CLng(producerType));
            }
            if (onlyPassed)
            {
                filter.Append(" AND Passed = 1");
            }
            return filter.ToString();
        }

        /// <summary>
        /// 设置厂商的一个标志列
        /// </summary>
        private static bool SetFlag(string column, int producerId, bool value)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Value", DbType.Boolean, value);
            parameters.AddInParameter("@ProducerID", DbType.Int32, producerId);
            return DBHelper.ExecuteSql("UPDATE PE_Producer SET " + column + " = @Value WHERE ProducerID = @ProducerID", parameters);
        }

        /// <summary>
        /// 厂商的各列作为参数
        /// </summary>
        private static Parameters GetParameters(ProducerInfo producerInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ProducerID", DbType.Int32, producerInfo.ProducerId);
            parameters.AddInParameter("@ProducerType", DbType.Int32, producerInfo.ProducerType);
            parameters.AddInParameter("@ProducerName", DbType.String, producerInfo.ProducerName);
            parameters.AddInParameter("@ProducerShortName", DbType.String, producerInfo.ProducerShortName);
            parameters.AddInParameter("@ProducerPhoto", DbType.String, producerInfo.ProducerPhoto);
            parameters.AddInParameter("@BirthDay", DbType.DateTime, producerInfo.BirthDay);
            parameters.AddInParameter("@Address", DbType.String, producerInfo.Address);
            parameters.AddInParameter("@Postcode", DbType.String, producerInfo.Postcode);
            parameters.AddInParameter("@Phone", DbType.String, producerInfo.Phone);
            parameters.AddInParameter("@Fax", DbType.String, producerInfo.Fax);
            parameters.AddInParameter("@Email", DbType.String, producerInfo.Email);
            parameters.AddInParameter("@Homepage", DbType.String, producerInfo.Homepage);
            parameters.AddInParameter("@ProducerIntro", DbType.String, producerInfo.ProducerIntro);
            parameters.AddInParameter("@LastUseTime", DbType.DateTime, producerInfo.LastUseTime);
            parameters.AddInParameter("@Passed", DbType.Boolean, producerInfo.Passed);
            parameters.AddInParameter("@OnTop", DbType.Boolean, producerInfo.OnTop);
            parameters.AddInParameter("@IsElite", DbType.Boolean, producerInfo.IsElite);
            parameters.AddInParameter("@Hits", DbType.Int32, producerInfo.Hits);
            return parameters;
        }

        /// <summary>
        /// 由读取器的当前行生成厂商
        /// </summary>
        private static ProducerInfo ProducerFromrdr(NullableDataReader rdr)
        {
            ProducerInfo producerInfo = new ProducerInfo();
            producerInfo.ProducerId = rdr.GetInt32("ProducerID");
            producerInfo.ProducerType = rdr.GetInt32("ProducerType");
            producerInfo.ProducerName = rdr.GetString("ProducerName");
            producerInfo.ProducerShortName = rdr.GetString("ProducerShortName");
            producerInfo.ProducerPhoto = rdr.GetString("ProducerPhoto");
            producerInfo.BirthDay = rdr.GetNullableDateTime("BirthDay");
            producerInfo.Address = rdr.GetString("Address");
            producerInfo.Postcode = rdr.GetString("Postcode");
            producerInfo.Phone = rdr.GetString("Phone");
            producerInfo.Fax = rdr.GetString("Fax");
            producerInfo.Email = rdr.GetString("Email");
            producerInfo.Homepage = rdr.GetString("Homepage");
            producerInfo.ProducerIntro = rdr.GetString("ProducerIntro");
            producerInfo.LastUseTime = rdr.GetNullableDateTime("LastUseTime");
            producerInfo.Passed = rdr.GetBoolean("Passed");
            producerInfo.OnTop = rdr.GetBoolean("OnTop");
            producerInfo.IsElite = rdr.GetBoolean("IsElite");
            producerInfo.Hits = rdr.GetInt32("Hits");
            return producerInfo;
        }
    }
}
