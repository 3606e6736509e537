/*
 * Shipping direction: 退货 stores 0 and 发货 stores 1.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 发退货方向
    /// </summary>
    public enum DeliverDirectionEnum
    {
        退货 = 0,
        发货 = 1
    }
}
