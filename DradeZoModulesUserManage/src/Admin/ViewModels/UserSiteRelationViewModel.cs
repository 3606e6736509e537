/*
 * Holds lists of user ids and site ids for relating members to sites, and shows the related sites
 * as a grid column built from SiteId and SiteName.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Annotations;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.UserManage.Admin.ViewModels
{
    public class UserSiteRelationViewModel
    {
        public int Id { get; set; }

        public List<int> UserIds { get; set; }

        public List<int> SiteIds { get; set; }

        [GridColumn("站点", ComplexModelInclude = "SiteId,SiteName", Sortable = false)]
        [IgnoreValidation]
        [IntegerMultipleSelect("站点", ShowForEdit = false)]
        public List<Site> Sites { get; set; }
    }
}
