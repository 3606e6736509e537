/*
 * Chooses who receives an order notice. Every alias of one recipient shares a value, so comparing
 * with SendType.User matches every name equal to 0.
 */
namespace DradeZo.SiteFactory.Bll.Shop
{
    /// <summary>
    /// 订单通知发给谁：订单的会员，或订单的收货人（联系人）。代码里并存几个版本的名称，同一对象的各个名称取同一个值。
    /// </summary>
    public enum SendType
    {
        User = 0,
        ByUser = 0,
        SendToUser = 0,
        ToUser = 0,
        Pointed = 0,
        Me = 0,
        发送给会员 = 0,
        Contacter = 1,
        ByContacter = 1,
        SendToContacter = 1,
        ToContacter = 1,
        Contact = 1,
        ToContact = 1,
        Receiver = 1,
        Finance = 1,
        发送给收货人 = 1
    }
}
