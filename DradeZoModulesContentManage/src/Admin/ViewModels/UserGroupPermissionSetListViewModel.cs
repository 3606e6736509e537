/*
 * Holds the node purview settings for a single user group.
 */
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    public class UserGroupPermissionSetListViewModel
    {
        /// <summary>
        /// The node purviews that belong to UserGroupId.
        /// </summary>
        public List<NodeUserGroupPurviewViewModel> UserGroupPurviews { get; set; }

        public int UserGroupId { get; set; }
    }
}
