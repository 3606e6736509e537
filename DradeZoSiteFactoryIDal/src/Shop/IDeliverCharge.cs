using System;
using System.Collections.Generic;
using System.Collections;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 送货方式的地区运费数据访问接口
    /// </summary>
    public interface IDeliverCharge
    {
        /// <summary>
        /// 添加一项运费设置
        /// </summary>
        bool Add(DeliverChargeInfo deliverChargeInfo);

        /// <summary>
        /// 修改一项运费设置
        /// </summary>
        bool Update(DeliverChargeInfo deliverChargeInfo);

        /// <summary>
        /// 删除一项运费设置
        /// </summary>
        bool DeleteById(int id);

        /// <summary>
        /// 按ID取得运费设置，没有时 IsNull 为 true
        /// </summary>
        DeliverChargeInfo GetDeliverChargeById(int id);

        /// <summary>
        /// 送货方式的全部运费设置
        /// </summary>
        IList<DeliverChargeInfo> GetDeliverChargeListByTypeId(int deliverTypeId);

        /// <summary>
        /// 送货方式某一地区类型的运费设置
        /// </summary>
        IList<DeliverChargeInfo> GetDeliverChargeListByAreaType(int deliverTypeId, int areaType);
    }
}
