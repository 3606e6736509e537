/*
 * Product traits as bit flags that a product can combine; each value from 1 to 128 is a single
 * bit, and 1, 4 and 8 carry aliases.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 商品性质，可以组合
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    [System.Flags]
    public enum ProductCharacter
    {
        Practicality = 1,
        Real = 1,
        Material = 1,
        Matter = 1,
        RealObj = 1,
        Show = 1,
        Entity = 1,
        Service = 2,
        /// <summary>
        /// For example, Real | Download is 1 | 4 = 5; test a trait with HasFlag or a bitwise AND,
        /// not with equality.
        /// </summary>
        Soft = 4,
        Software = 4,
        Download = 4,
        Downland = 4,
        Down = 4,
        EnableDownload = 4,
        下载 = 4,
        Special = 8,
        Cards = 8,
        Card = 8,
        DianKa = 8,
        SendCard = 8,
        充值卡 = 8,
        Virtual = 16,
        DownloadCard = 32,
        Content = 64,
        Allowrenew = 128
    }
}
