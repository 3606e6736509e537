/*
 * Keeps registrations from customers waiting for out-of-stock goods, and whether each has been
 * told by email or SMS. Every method passes its arguments to the data layer unchanged.
 * GetTotalOfOutOfStockLog reports the count behind the preceding GetList, so it is read after that
 * call.
 */
using System;
using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 缺货登记
    /// </summary>
    public sealed class OutOfStockLog
    {
        private OutOfStockLog() { }

        private static readonly IOutOfStockLog dal = DataAccess.CreateOutOfStockLog();

        /// <summary>
        /// 缺货登记列表：type 1 已发邮件的，2 已发短信的，其他为全部
        /// </summary>
        public static IList<OutOfStockLogInfo> GetList(int startRowIndexId, int maxNumberRows, int type)
        {
            // startRowIndexId and maxNumberRows page the result. Type 1 or 2 narrows to notified
            // entries, and any other value, such as 0, lists everything.
            return dal.GetList(startRowIndexId, maxNumberRows, type);
        }

        /// <summary>
        /// 添加缺货登记
        /// </summary>
        public static bool AddOutOfStock(OutOfStockLogInfo outOfStock)
        {
            return dal.AddOutOfStock(outOfStock);
        }

        /// <summary>
        /// 删除缺货登记，ID以逗号分隔
        /// </summary>
        public static bool DeleteOutOfStock(string lstId)
        {
            // lstId is a comma list such as "3,8,15", passed on as given.
            return dal.DeleteOutOfStock(lstId);
        }

        /// <summary>
        /// 修改到货邮件的发送状态
        /// </summary>
        public static bool UpdateOutOfStockEmailStatus(int ID, int EmailStatus)
        {
            // EmailStatus and MobileStatus are stored as given; this layer sets no range for them.
            return dal.UpdateOutOfStockEmailStatus(ID, EmailStatus);
        }

        /// <summary>
        /// 修改到货短信的发送状态
        /// </summary>
        public static bool UpdateOutOfStockMobileStatus(int ID, int MobileStatus)
        {
            return dal.UpdateOutOfStockMobileStatus(ID, MobileStatus);
        }

        /// <summary>
        /// 商品的缺货登记
        /// </summary>
        public static IList<OutOfStockLogInfo> GetOutOfStockLogByProductId(int productId)
        {
            return dal.GetOutOfStockLogByProductId(productId);
        }

        /// <summary>
        /// 此邮件地址是否已登记过此商品
        /// </summary>
        public static bool OutOfStockIsExist(int productId, string email)
        {
            // Checks the product and the email together, so the same address registered for
            // another product does not count.
            return dal.OutOfStockIsExist(productId, email);
        }

        /// <summary>
        /// 上一次 GetList 的记录总数
        /// </summary>
        public static int GetTotalOfOutOfStockLog()
        {
            return dal.GetTotalOfOutOfStockLog();
        }
    }
}
