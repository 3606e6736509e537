/*
 * Deletes user types after first clearing them from any users that refer to them.
 */
using System.Web.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using System.Collections.Generic;

namespace DradeZo.Modules.UserManage.Admin.Controllers
{
    [Area("UserManage")]
    public class UserTypeController : AdminController<UserType, UserTypeLogic>
    {
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Delete(int id)
        {
            // Users with this type get UserTypeId set to null before the base delete runs, so no
            // user is left pointing at a removed type.
            new UserLogic().BatchUpdate(x => x.UserTypeId == id, x => new User { UserTypeId = null });
            return base.Delete(id);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult BatchDelete(ICollection<int> ids)
        {
            // Same for a batch; the null check skips users without a type before UserTypeId.Value
            // is read.
            new UserLogic().BatchUpdate(x => x.UserTypeId != null && ids.Contains(x.UserTypeId.Value), x => new User { UserTypeId = null });
            return base.BatchDelete(ids);
        }
    }
}
