/*
 * Handles order invoices: adding and reading them, building a prefilled invoice from an order,
 * naming invoice types, and listing them. The admin list pages query the data layer with a tab
 * mapped to an invoice type by ToInvoiceType. The client-page overload loads the whole list for
 * that type, then filters and pages it in memory.
 */
using System;
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单的发票：InvoiceType 0 地税普通发票，1 国税普通发票，2 增值税发票
    /// </summary>
    public sealed class Invoice
    {
        private Invoice() { }

        private static readonly IInvoice dal = DataAccess.CreateInvoice();

        /// <summary>
        /// 开发票：添加发票并把订单设为已开发票
        /// </summary>
        public static bool Add(InvoiceInfo invoiceInfo)
        {
            return dal.Add(invoiceInfo);
        }

        /// <summary>
        /// 按ID取得发票，没有时 IsNull 为 true
        /// </summary>
        public static InvoiceInfo GetInvoiceInfoById(int invoiceId)
        {
            return dal.GetInvoiceInfoById(invoiceId);
        }

        /// <summary>
        /// 要为订单开的发票：订单的客户、金额与发票信息；订单不存在或不需要发票时 IsNull 为 true
        /// </summary>
        public static InvoiceInfo GetInvoiceInfoByOrderId(int orderId)
        {
            OrderInfo orderInfo = Order.GetOrderById(orderId);
            if (orderInfo.IsNull || !orderInfo.NeedInvoice)
            {
                return new InvoiceInfo(true);
            }
            InvoiceInfo invoiceInfo = new InvoiceInfo();
            invoiceInfo.OrderId = orderInfo.OrderId;
            invoiceInfo.OrderNum = orderInfo.OrderNum;
            invoiceInfo.ClientId = orderInfo.ClientId;
            invoiceInfo.ClientName = orderInfo.ClientName;
            invoiceInfo.UserName = orderInfo.UserName;
            invoiceInfo.Email = orderInfo.Email;
            invoiceInfo.MoneyTotal = orderInfo.MoneyTotal;
            invoiceInfo.MoneyReceipt = orderInfo.MoneyReceipt;
            invoiceInfo.InvoiceContent = orderInfo.InvoiceContent ?? string.Empty;
            return invoiceInfo;
        }

        /// <summary>
        /// 发票类型的名称；不认识的类型为空
        /// </summary>
        public static string GetInvoiceType(int invoiceType)
        {
            switch (invoiceType)
            {
                case 0:
                    return "地税普通发票";
                case 1:
                    return "国税普通发票";
                case 2:
                    return "增值税发票";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// 发票列表：type 为列表的书签（3 地税普通发票，4 国税普通发票，5 增值税发票，其余为全部）
        /// </summary>
        public static IList<InvoiceInfo> GetList(int startRowIndexId, int maxNumberRows, int type, string field, string keyword)
        {
            int total;
            return dal.GetList(startRowIndexId, maxNumberRows, ToInvoiceType(type), field, keyword, out total);
        }

        /// <summary>
        /// 符合 GetList 条件的发票数
        /// </summary>
        public static int GetTotalOfInvoice(int type, string field, string keyword)
        {
            int total;
            // One row is requested only to get the total from the out parameter.
            dal.GetList(0, 1, ToInvoiceType(type), field, keyword, out total);
            return total;
        }

        /// <summary>
        /// 发票列表（客户页的调用）：searchType 4 为客户 keyword（客户ID）的发票，其余为全部；type 同 GetList 的书签；quickSearch 不用
        /// </summary>
        public static IList<InvoiceInfo> GetList(int startRowIndexId, int maxNumberRows, int searchType, string keyword, string quickSearch, int type)
        {
            int total;
            // All invoices of the chosen type are loaded with no field or keyword, and filtering
            // and paging happen in memory below.
            List<InvoiceInfo> list = new List<InvoiceInfo>(dal.GetList(0, 0, ToInvoiceType(type), string.Empty, string.Empty, out total));
            if (searchType == 4)
            {
                // The keyword is converted to a number and compared with each invoice's ClientId.
                list = list.FindAll(i => i.ClientId == DataConverter.CLng(keyword));
            }
            int start = Math.Min(startRowIndexId, list.Count);
            // Example: 25 invoices, start 20, 10 rows: the range holds the last 5; a start past
            // the end yields an empty list, and 0 rows returns everything.
            return maxNumberRows > 0 ? list.GetRange(start, Math.Min(maxNumberRows, list.Count - start)) : list;
        }

        /// <summary>
        /// 符合客户页的 GetList 条件的发票数
        /// </summary>
        public static int GetTotalOfInvoiceItem(int searchType, string keyword, string quickSearch, int type)
        {
            // Passing 0 rows makes GetList return the whole filtered list, whose size is the
            // total.
            return GetList(0, 0, searchType, keyword, quickSearch, type).Count;
        }

        private static int ToInvoiceType(int type)
        {
            // Example: tab 3 gives type 0, 4 gives 1, 5 gives 2, and any other tab gives -1 for
            // all types.
            return type >= 3 && type <= 5 ? type - 3 : -1;
        }
    }
}
