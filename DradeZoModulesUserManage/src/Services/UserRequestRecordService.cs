/*
 * Purges request records whose RequestTime is at least one hour before local server time, using
 * one predicate-based batch delete in the repository.
 */
using System;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.UserManage.Data;
using DradeZo.Modules.UserManage.Models;

namespace DradeZo.Modules.UserManage.Services
{
    public class UserRequestRecordService : BaseService<UserRequestRecord,GenericRepository<UserRequestRecord, UserManageDbContext>>
    {
        public void DeleteOneHoursAgoData()
        {
            var oneHoursAgo = DateTime.Now.AddHours(-1);
            Repository.BatchDelete(x => x.RequestTime <= oneHoursAgo);
        }
    }
}
