/*
 * Shipment list views 0 to 3, one name per value, no aliases.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 发货单的显示类别
    /// </summary>
    public enum ShowOrderType
    {
        UnSenderOrder = 0,
        UnSignOrder = 1,
        SendOrder = 2,
        SignOrder = 3
    }
}
