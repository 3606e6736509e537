/*
 * Binds UserNodeSubscribe records to BaseLogic through a GenericRepository on
 * ContentManageDbContext; the class adds no members, so all of its behaviour comes from BaseLogic.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class UserNodeSubscribeLogic : BaseLogic<UserNodeSubscribe, GenericRepository<UserNodeSubscribe, ContentManageDbContext>>
    {
        public UserNodeSubscribeLogic(GenericRepository<UserNodeSubscribe, ContentManageDbContext> repository) : base(repository)
        {

        }
    }
}
