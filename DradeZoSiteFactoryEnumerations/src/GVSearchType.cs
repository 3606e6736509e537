/*
 * Field used to search government information, as six distinct values 0 through 5.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 政务信息的查询字段
    /// </summary>
    public enum GVSearchType
    {
        Name = 0,
        IdentityNumber = 1,
        Title = 2,
        Content = 3,
        Number = 4,
        InputTime = 5
    }
}
