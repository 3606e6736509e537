/*
 * Groups one mold id with lists of field permissions and per-user field permissions; both lists
 * stay null until assigned.
 */
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    public class MoldFieldPermissionsViewModel
    {
        public int MoldId { get; set; }

        public List<FieldPermission> FieldPermissions { get; set; }

        public List<FieldUserPermission> FieldUserPermissions { get; set; }
    }
}
