using System.ComponentModel.DataAnnotations.Schema;
using DradeZo.Foundation.Principal;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 会员与站点的关系：会员在站点中是否锁定、属于该站点的几个会员组
    /// </summary>
    [Table("PE_Common_UserSiteRelation")]
    public class UserSiteRelation : IUserSiteRelation
    {
        /// <summary>
        /// 关系Id
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 会员Id
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        /// 会员
        /// </summary>
        public virtual User User { get; set; }

        /// <summary>
        /// 站点Id
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// 会员在本站点是否被锁定
        /// </summary>
        public bool Locked { get; set; }

        /// <summary>
        /// 会员在本站点所属会员组的数量
        /// </summary>
        public int UserGroupCount { get; set; }
    }
}
