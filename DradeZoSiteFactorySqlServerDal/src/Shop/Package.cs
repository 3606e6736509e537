using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 包装（PE_Package）的数据访问
    /// </summary>
    public class Package : IPackage
    {
        #region IPackage 成员

        /// <summary>
        /// 添加包装，ID 取最大ID加一
        /// </summary>
        public bool Add(PackageInfo packageInfo)
        {
            packageInfo.PackageId = DBHelper.GetMaxId("PE_Package", "PackageID") + 1;
            return DBHelper.ExecuteSql("INSERT INTO PE_Package (PackageID, PackageName, PackageWeight, GoodsWeightMin, GoodsWeightMax) "
                + "VALUES (@PackageID, @PackageName, @PackageWeight, @GoodsWeightMin, @GoodsWeightMax)", GetParameters(packageInfo));
        }

        /// <summary>
        /// 修改包装
        /// </summary>
        public bool Update(PackageInfo packageInfo)
        {
            return DBHelper.ExecuteSql("UPDATE PE_Package SET PackageName = @PackageName, PackageWeight = @PackageWeight, GoodsWeightMin = @GoodsWeightMin, GoodsWeightMax = @GoodsWeightMax "
                + "WHERE PackageID = @PackageID", GetParameters(packageInfo));
        }

        /// <summary>
        /// 删除包装
        /// </summary>
        public bool Delete(int packageId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_Package WHERE PackageID = @PackageID", new Parameters("@PackageID", DbType.Int32, packageId));
        }

        /// <summary>
        /// 按ID取得包装，没有时 IsNull 为 true
        /// </summary>
        public PackageInfo GetPackageById(int packageId)
        {
            return GetPackage("SELECT * FROM PE_Package WHERE PackageID = @PackageID", new Parameters("@PackageID", DbType.Int32, packageId));
        }

        /// <summary>
        /// 所有包装，按内含物重量排序
        /// </summary>
        public IList<PackageInfo> GetList()
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_Package ORDER BY GoodsWeightMin, PackageID", new Parameters(), 0, 0, PackageFromrdr, out total);
        }

        /// <summary>
        /// 除 exceptId 外是否已有此名称的包装
        /// </summary>
        public bool ExistsPackage(string packageName, int exceptId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@PackageName", DbType.String, packageName);
            parameters.AddInParameter("@PackageID", DbType.Int32, exceptId);
            return DBHelper.ExistsSql("SELECT PackageID FROM PE_Package WHERE PackageName = @PackageName AND PackageID <> @PackageID", parameters);
        }

        /// <summary>
        /// 除 exceptId 外是否有包装的内含物重量区间与此区间重叠
        /// </summary>
        public bool ExistsPackage(double goodsWeightMin, double goodsWeightMax, int exceptId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@GoodsWeightMin", DbType.Double, goodsWeightMin);
            parameters.AddInParameter("@GoodsWeightMax", DbType.Double, goodsWeightMax);
            parameters.AddInParameter("@PackageID", DbType.Int32, exceptId);
            return DBHelper.ExistsSql("SELECT PackageID FROM PE_Package WHERE GoodsWeightMin <= @GoodsWeightMax AND GoodsWeightMax >= @GoodsWeightMin AND PackageID <> @PackageID", parameters);
        }

        /// <summary>
        /// 内含物重量区间包含此重量的包装，没有时 IsNull 为 true
        /// </summary>
        public PackageInfo GetPackageByGoodsWeight(double goodsWeight)
        {
            return GetPackage("SELECT * FROM PE_Package WHERE GoodsWeightMin <= @GoodsWeight AND GoodsWeightMax >= @GoodsWeight", new Parameters("@GoodsWeight", DbType.Double, goodsWeight));
        }

        #endregion

        /// <summary>
        /// 查询所得的第一个包装，没有时 IsNull 为 true
        /// </summary>
        private static PackageInfo GetPackage(string sql, Parameters parameters)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                if (rdr.Read())
                {
                    return PackageFromrdr(rdr);
                }
            }
            return new PackageInfo(true);
        }

        /// <summary>
        /// 包装的各列作为参数
        /// </summary>
        private static Parameters GetParameters(PackageInfo packageInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@PackageID", DbType.Int32, packageInfo.PackageId);
            parameters.AddInParameter("@PackageName", DbType.String, packageInfo.PackageName);
            parameters.AddInParameter("@PackageWeight", DbType.Double, packageInfo.PackageWeight);
            parameters.AddInParameter("@GoodsWeightMin", DbType.Double, packageInfo.GoodsWeightMin);
            parameters.AddInParameter("@GoodsWeightMax", DbType.Double, packageInfo.GoodsWeightMax);
            return parameters;
        }

        /// <summary>
        /// 由读取器的当前行生成包装
        /// </summary>
        private static PackageInfo PackageFromrdr(NullableDataReader rdr)
        {
            PackageInfo packageInfo = new PackageInfo();
            packageInfo.PackageId = rdr.GetInt32("PackageID");
            packageInfo.PackageName = rdr.GetString("PackageName");
            packageInfo.PackageWeight = (double)rdr.GetDecimal("PackageWeight");
            packageInfo.GoodsWeightMin = (double)rdr.GetDecimal("GoodsWeightMin");
            packageInfo.GoodsWeightMax = (double)rdr.GetDecimal("GoodsWeightMax");
            return packageInfo;
        }
    }
}
