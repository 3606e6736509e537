/*
 * Order states with aliases: 0 through 3 each carry several names, 4 has three, and 5 upward have
 * one each; no member has the value 9, 10 or 15.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 订单状态；UnSure 到 StopOrder 是推广订单列表的筛选项
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum OrderStatus
    {
        等待买家付款 = 0,
        Nothing = 0,
        UnShipped = 0,
        Init = 0,
        Accept = 0,
        未确认 = 0,
        WaitForConfirm = 0,
        买家已付款 = 1,
        OnShipping = 1,
        Payment = 1,
        已确认 = 1,
        Confirm = 1,
        Confirmed = 1,
        Shipped = 2,
        CloseUp = 2,
        Complete = 2,
        成功 = 2,
        End = 2,
        Trash = 3,
        Invalid = 3,
        Cancel = 3,
        作废 = 3,
        Rubbish = 3,
        /// <summary>
        /// Because aliases share a value, ToString on 4 may give any of UnSure, Pause or 暂停, so
        /// store the number, not the name.
        /// </summary>
        UnSure = 4,
        Pause = 4,
        暂停 = 4,
        UnPayOrder = 5,
        UnPayFinish = 6,
        UnSend = 7,
        UnSign = 8,
        UnFinish = 11,
        Finish = 12,
        Send = 13,
        Sign = 14,
        InvalidOrder = 16,
        StopOrder = 17,
        Edit = 18,
        ModifyOrder = 19
    }
}
