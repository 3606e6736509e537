/*
 * Manages shipping packages, each covering a range of goods weight, by passing calls to the data
 * layer. The name and range checks take an exceptId so that, while a package is being edited, its
 * own stored name and range are left out of the comparison. The overloads without exceptId pass 0
 * for packages not yet saved. GetPackageByGoodsWeight returns the package whose range holds a
 * given weight.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 包装
    /// </summary>
    public sealed class Package
    {
        private Package() { }

        private static readonly IPackage dal = DataAccess.CreatePackage();

        /// <summary>
        /// 添加包装
        /// </summary>
        public static bool Add(PackageInfo packageInfo)
        {
            return dal.Add(packageInfo);
        }

        /// <summary>
        /// 修改包装
        /// </summary>
        public static bool Update(PackageInfo packageInfo)
        {
            return dal.Update(packageInfo);
        }

        /// <summary>
        /// 删除包装
        /// </summary>
        public static bool Delete(int packageId)
        {
            return dal.Delete(packageId);
        }

        /// <summary>
        /// 按ID取得包装，没有时 IsNull 为 true
        /// </summary>
        public static PackageInfo GetPackageById(int packageId)
        {
            return dal.GetPackageById(packageId);
        }

        /// <summary>
        /// 所有包装，按内含物重量排序
        /// </summary>
        public static IList<PackageInfo> GetList()
        {
            return dal.GetList();
        }

        /// <summary>
        /// 除 exceptId 外是否已有此名称的包装
        /// </summary>
        public static bool ExistsPackage(string packageName, int exceptId)
        {
            // Pass the edited package's id as exceptId so that its unchanged name is not reported
            // as a clash.
            return dal.ExistsPackage(packageName, exceptId);
        }

        /// <summary>
        /// 除 exceptId 外是否有包装的内含物重量区间与此区间重叠
        /// </summary>
        public static bool ExistsPackage(double goodsWeightMin, double goodsWeightMax, int exceptId)
        {
            // A range from 3 to 8 overlaps a stored range from 0 to 5, so this reports true unless
            // that stored package is the one given as exceptId.
            return dal.ExistsPackage(goodsWeightMin, goodsWeightMax, exceptId);
        }

        /// <summary>
        /// 内含物重量区间包含此重量的包装，没有时 IsNull 为 true
        /// </summary>
        public static PackageInfo GetPackageByGoodsWeight(double goodsWeight)
        {
            return dal.GetPackageByGoodsWeight(goodsWeight);
        }
    
        /// <summary>
        /// 是否已有此名称的包装
        /// </summary>
        public static bool ExistsPackage(string packageName)
        {
            // exceptId 0 is used for a new package, which has no id of its own to leave out.
            return dal.ExistsPackage(packageName, 0);
        }

        /// <summary>
        /// 是否有包装的内含物重量区间与此区间重叠
        /// </summary>
        public static bool ExistsPackage(double goodsWeightMin, double goodsWeightMax)
        {
            // Same as the three-argument check with exceptId 0, for a package not yet saved.
            return dal.ExistsPackage(goodsWeightMin, goodsWeightMax, 0);
        }
}
}
