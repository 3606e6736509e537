/*
 * Join row linking one administrator to one site it may manage; Id is a surrogate key.
 */
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.Common.Models
{
    /// <summary>
    /// 管理员可管理的站点
    /// </summary>
    public class AdministratorSiteRelation
    {
        [Key]
        public int Id { get; set; }

        public int AdministratorId { get; set; }

        public int SiteId { get; set; }
    }
}
