/*
 * Cached logic for emergency levels. Its Delete override removes a row by id through a key-only
 * entity without loading it, then saves and clears the cache.
 */
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class EmergencyLevelLogic : CachedBaseLogic<EmergencyLevel, EmergencyLevelRepository>
    {
        public EmergencyLevelLogic(EmergencyLevelRepository repository)
            : base(repository)
        {
        }
        public override void Delete(int id)
        {
            var entity = new EmergencyLevel() { EmergencyLevelId = id };
            Repository.Delete(entity);
            Save();
            ClearCache();
        }
    }
}
