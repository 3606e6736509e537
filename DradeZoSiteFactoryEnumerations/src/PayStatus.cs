/*
 * Payment states: 0 unpaid, 1 partly paid, 2 fully paid and 3 overpaid, as their Chinese names
 * say, each have many aliases, while 4 through 14 have one name each.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 订单付款状态
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum PayStatus
    {
        NoPay = 0,
        Unpaid = 0,
        None = 0,
        NotPay = 0,
        UnPayment = 0,
        UnPaid = 0,
        Unpay = 0,
        未支付 = 0,
        WaitForPay = 0,
        PayOne = 1,
        PartPayed = 1,
        NotArrival = 1,
        Part = 1,
        PartPay = 1,
        PartPayment = 1,
        Partial = 1,
        已支付部分款项 = 1,
        HalfPaid = 1,
        ReceivedEarnest = 1,
        PayAll = 2,
        Payed = 2,
        Paid = 2,
        Full = 2,
        AlreadPay = 2,
        PayComplete = 2,
        HadPay = 2,
        AllPayment = 2,
        全额付款 = 2,
        已支付全部款项 = 2,
        Payoff = 2,
        Over = 3,
        Exceeded = 3,
        Overpaid = 3,
        已超额支付款项 = 3,
        IAlreadyPay = 4,
        Fail = 5,
        CancelMoney = 6,
        Prepare = 7,
        UnSet = 8,
        Pay = 9,
        UnConfirm = 10,
        /// <summary>
        /// Confirmed here is 11, while OrderStatus.Confirmed is 1, so casting between the two enums
        /// changes the meaning.
        /// </summary>
        Confirmed = 11,
        Returned = 12,
        Refund = 13,
        Unknown = 14
    }
}
