using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 送货方式数据访问接口
    /// </summary>
    public interface IDeliverType
    {
        /// <summary>
        /// 添加送货方式（ID 由调用者给出）；设为默认时取消其他送货方式的默认
        /// </summary>
        bool Add(DeliverTypeInfo deliverTypeInfo);

        /// <summary>
        /// 修改送货方式；设为默认时取消其他送货方式的默认
        /// </summary>
        bool Update(DeliverTypeInfo deliverTypeInfo);

        /// <summary>
        /// 删除送货方式及其运费设置
        /// </summary>
        bool Delete(int typeId);

        /// <summary>
        /// 按ID取得送货方式，没有时 IsNull 为 true
        /// </summary>
        DeliverTypeInfo GetDeliverTypeById(int typeId);

        /// <summary>
        /// 最大的送货方式ID
        /// </summary>
        int GetMaxTypeId();

        /// <summary>
        /// 所有送货方式，按排序
        /// </summary>
        IList<DeliverTypeInfo> GetList();

        /// <summary>
        /// 启用的送货方式，按排序
        /// </summary>
        IList<DeliverTypeInfo> GetEnableDeliverTypeList();
    }
}
