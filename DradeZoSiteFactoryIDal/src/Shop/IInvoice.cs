using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 发票（PE_InvoiceItem）数据访问接口
    /// </summary>
    public interface IInvoice
    {
        /// <summary>
        /// 添加发票，并把订单设为已开发票
        /// </summary>
        bool Add(InvoiceInfo invoiceInfo);

        /// <summary>
        /// 按ID取得发票（带订单的编号、客户与金额），没有时 IsNull 为 true
        /// </summary>
        InvoiceInfo GetInvoiceInfoById(int invoiceId);

        /// <summary>
        /// 发票列表（新的在前）：invoiceType 小于 0 时为全部；field 与 keyword 为按字段查找
        /// </summary>
        IList<InvoiceInfo> GetList(int startRowIndexId, int maxNumberRows, int invoiceType, string field, string keyword, out int total);
    }
}
