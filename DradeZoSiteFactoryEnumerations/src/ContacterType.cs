/*
 * Contact type stored as 0, 1 or 2, with several alias names for each value.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 联系人类型
    /// </summary>
    /// <remarks>
    /// 代码里并存几个版本的名称，同一状态的各个名称取同一个值。
    /// </remarks>
    public enum ContacterType
    {
        /// <summary>
        /// The five names for 0 are one value, so Enum.ToString may return any of them; compare
        /// values, not names.
        /// </summary>
        FirstContacter = 0,
        Master = 0,
        主联系人 = 0,
        MasterContacter = 0,
        EnterpriceMainContacter = 0,
        PersonalUser = 1,
        Client = 1,
        Contacter = 1,
        Personal = 1,
        Persional = 1,
        CommonUser = 2,
        一般联系人 = 2,
        SecondContater = 2,
        EnterpriceSecondContacter = 2
    }
}
