using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.IDal.Shop
{
    /// <summary>
    /// 订单过户记录（PE_TransferLog）数据访问接口
    /// </summary>
    public interface ITransferLog
    {
        /// <summary>
        /// 添加过户记录
        /// </summary>
        bool Add(TransferLogInfo transferLogInfo);

        /// <summary>
        /// 按ID取得过户记录（带订单编号与订单的会员），没有时 IsNull 为 true
        /// </summary>
        TransferLogInfo GetTransferLogById(int id);

        /// <summary>
        /// 过户记录列表（新的在前）；keyword 不为空时按订单编号、原会员或接收人查找
        /// </summary>
        IList<TransferLogInfo> GetList(int startRowIndexId, int maxNumberRows, string keyword, out int total);

        /// <summary>
        /// 从会员的资金余额中扣除手续费；余额不足时不扣，返回 false
        /// </summary>
        bool MinusBalance(string userName, decimal money);
    }
}
