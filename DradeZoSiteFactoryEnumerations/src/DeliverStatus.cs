/*
 * Order logistics status from -1 to 13, where several values carry many alias names.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 订单物流状态
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum DeliverStatus
    {
        /// <summary>
        /// NoNeedSend sits below zero, so default(DeliverStatus) is 0, which is NoDeliver and its
        /// aliases.
        /// </summary>
        NoNeedSend = -1,
        NoDeliver = 0,
        Exist = 0,
        Default = 0,
        UnShipped = 0,
        UnDeliver = 0,
        未发货 = 0,
        SendInform = 1,
        Delivering = 2,
        Sending = 2,
        Preparative = 2,
        HasBeenShipped = 3,
        Ship = 3,
        已发货 = 3,
        Shipmentted = 3,
        Consignment = 3,
        NoPrepared = 4,
        Arrival = 5,
        Delivered = 5,
        Received = 5,
        已签收 = 5,
        ConfirmReceipt = 5,
        SignIn = 5,
        OrderDealing = 6,
        /// <summary>
        /// No member holds 8; a stored 8 still casts, but Enum.IsDefined returns false and ToString
        /// yields "8".
        /// </summary>
        Returned = 7,
        Return = 9,
        Change = 10,
        PartiallyDelivered = 11,
        Complete = 12,
        UnReceived = 13
    }
}
