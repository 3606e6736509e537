/*
 * Direction for delivery items; Deliver, value 0, is the only member.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 发退货方向
    /// </summary>
    public enum DeliverItemDirection
    {
        Deliver = 0
    }
}
