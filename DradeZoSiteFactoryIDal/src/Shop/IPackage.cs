using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 包装数据访问接口
    /// </summary>
    public interface IPackage
    {
        /// <summary>
        /// 添加包装
        /// </summary>
        bool Add(PackageInfo packageInfo);

        /// <summary>
        /// 修改包装
        /// </summary>
        bool Update(PackageInfo packageInfo);

        /// <summary>
        /// 删除包装
        /// </summary>
        bool Delete(int packageId);

        /// <summary>
        /// 按ID取得包装，没有时 IsNull 为 true
        /// </summary>
        PackageInfo GetPackageById(int packageId);

        /// <summary>
        /// 所有包装，按内含物重量排序
        /// </summary>
        IList<PackageInfo> GetList();

        /// <summary>
        /// 除 exceptId 外是否已有此名称的包装
        /// </summary>
        bool ExistsPackage(string packageName, int exceptId);

        /// <summary>
        /// 除 exceptId 外是否有包装的内含物重量区间与此区间重叠
        /// </summary>
        bool ExistsPackage(double goodsWeightMin, double goodsWeightMax, int exceptId);

        /// <summary>
        /// 内含物重量区间包含此重量的包装，没有时 IsNull 为 true
        /// </summary>
        PackageInfo GetPackageByGoodsWeight(double goodsWeight);
    }
}
