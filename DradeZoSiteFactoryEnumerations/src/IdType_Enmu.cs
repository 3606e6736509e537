/*
 * Permission target category: Group is 0 and User is 1.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 权限对象的类别
    /// </summary>
    public enum IdType_Enmu
    {
        Group = 0,
        User = 1
    }
}
