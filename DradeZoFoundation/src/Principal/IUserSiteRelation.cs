/*
 * Links a member id to a site id.
 */
namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 会员与站点的关系
    /// </summary>
    public interface IUserSiteRelation
    {
        int UserId { get; }

        int SiteId { get; }
    }
}
