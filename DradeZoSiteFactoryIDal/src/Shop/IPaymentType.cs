using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 付款方式数据访问接口
    /// </summary>
    public interface IPaymentType
    {
        /// <summary>
        /// 添加付款方式；设为默认时取消其他付款方式的默认
        /// </summary>
        bool Add(PaymentTypeInfo paymentTypeInfo);

        /// <summary>
        /// 修改付款方式；设为默认时取消其他付款方式的默认
        /// </summary>
        bool Update(PaymentTypeInfo paymentTypeInfo);

        /// <summary>
        /// 删除付款方式
        /// </summary>
        bool Delete(int typeId);

        /// <summary>
        /// 按ID取得付款方式，没有时 IsNull 为 true
        /// </summary>
        PaymentTypeInfo GetPaymentTypeById(int typeId);

        /// <summary>
        /// 所有付款方式，按排序
        /// </summary>
        IList<PaymentTypeInfo> GetList();

        /// <summary>
        /// 启用的付款方式，按排序
        /// </summary>
        IList<PaymentTypeInfo> GetPaymentTypeListByEnabled();
    }
}
