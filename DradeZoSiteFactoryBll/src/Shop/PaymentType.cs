/*
 * Passes payment-method management to the data layer: adding, updating, deleting, lookup by id,
 * and the full or enabled-only lists. No method here touches the default flag itself, so clearing
 * the other defaults when one method is made default is left to the data layer.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 付款方式
    /// </summary>
    public sealed class PaymentType
    {
        private PaymentType() { }

        private static readonly IPaymentType dal = DataAccess.CreatePaymentType();

        /// <summary>
        /// 添加付款方式；设为默认时取消其他付款方式的默认
        /// </summary>
        public static bool Add(PaymentTypeInfo paymentTypeInfo)
        {
            return dal.Add(paymentTypeInfo);
        }

        /// <summary>
        /// 修改付款方式；设为默认时取消其他付款方式的默认
        /// </summary>
        public static bool Update(PaymentTypeInfo paymentTypeInfo)
        {
            return dal.Update(paymentTypeInfo);
        }

        /// <summary>
        /// 删除付款方式
        /// </summary>
        public static bool Delete(int typeId)
        {
            return dal.Delete(typeId);
        }

        /// <summary>
        /// 按ID取得付款方式，没有时 IsNull 为 true
        /// </summary>
        public static PaymentTypeInfo GetPaymentTypeById(int typeId)
        {
            return dal.GetPaymentTypeById(typeId);
        }

        /// <summary>
        /// 所有付款方式，按排序
        /// </summary>
        public static IList<PaymentTypeInfo> GetList()
        {
            // Includes disabled methods. Use GetPaymentTypeListByEnabled where only enabled ones
            // may be offered.
            return dal.GetList();
        }

        /// <summary>
        /// 启用的付款方式，按排序
        /// </summary>
        public static IList<PaymentTypeInfo> GetPaymentTypeListByEnabled()
        {
            return dal.GetPaymentTypeListByEnabled();
        }
    }
}
