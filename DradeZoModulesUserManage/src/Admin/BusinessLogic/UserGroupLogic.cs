/*
 * Business logic for user groups on the generic repository. It adds a select-list builder and
 * replaces add, modify and delete so the group's Users collection and related records are handled.
 */
using System.Collections.Generic; using DradeZo.Foundation.Web; using DradeZo.Modules.Common.Models; using System.Linq; using System.Web.Mvc; using DradeZo.Foundation.Mvc; using DradeZo.Foundation.Data; using DradeZo.Modules.Common.Data;
#nullable enable
namespace DradeZo.Modules.UserManage.Admin.BusinessLogic
{
    public class UserGroupLogic : BaseLogic<UserGroup, GenericRepository<UserGroup, CommonDbContext>>
    {
        public IEnumerable<SelectListItem> GetSelectListItemsByIds(ICollection<int> ids)
        {
            // Lists every group with its name as text and its id as value, and marks as selected
            // those whose id is in ids.
            return GetAll().BuildList(u => u.UserGroupName, v => v.UserGroupId, m => ids.Contains(m.UserGroupId));
        }

        public override void Modify(UserGroup entity)
        {
            // Loads the stored group, copies the incoming scalar values onto it, then syncs its
            // Users keyed by Id before saving.
            var old = Repository.Get(entity.UserGroupId);
            Repository.ApplyCurrentValues(old, entity);
            Repository.ApplyComplexValues(old.Users, entity.Users, a => a.Id);
            Repository.Modify(old);
            Save();
        }

        public override void Add(UserGroup entity)
        {
            if (entity.Users != null)
                foreach (var user in entity.Users)
                {
                    // Each attached user is marked unchanged before the group is added. A null
                    // Users collection skips this step.
                    Repository.SetUnchanged(user);
                }
            base.Add(entity);
        }


        public override void Delete(int id)
        {
            // Every registered relation callback runs with the group id before the group itself is
            // deleted.
            foreach (var pair in RelationDeleteManager.UserGroupRelations)
            {
                pair.Value(id);
            }
            base.Delete(id);
        }
    }
}
