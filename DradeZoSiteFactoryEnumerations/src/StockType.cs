/*
 * Stock movement kinds 0 to 3; 0 and 2 each have aliases, while 1 and 3 have one name.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 出入库类别
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum StockType
    {
        InStock = 0,
        In = 0,
        ReturnProduct = 1,
        Shipment = 2,
        Out = 2,
        Output = 2,
        DirectStock = 3
    }
}
