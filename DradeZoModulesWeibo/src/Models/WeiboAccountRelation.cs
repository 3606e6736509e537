using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Weibo.Models
{
    /// <summary>
    /// 管理员可使用的微博账号
    /// </summary>
    public class WeiboAccountRelation
    {
        /// <summary>
        /// Id
        /// </summary>
        [Key]
        public int WeiboAccountRelationId { get; set; }

        /// <summary>
        /// 管理员Id
        /// </summary>
        public int AdministratorId { get; set; }

        /// <summary>
        /// 微博账号Id
        /// </summary>
        public int WeiboAccountId { get; set; }
    }
}
