/*
 * Cached logic for confidentiality levels whose Delete removes a row by id alone, saves, and then
 * clears the cache.
 */
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Web;
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 密级管理(ConfidentialityLevel)            
    /// </summary>
    public class ConfidentialityLevelLogic : CachedBaseLogic<ConfidentialityLevel, ConfidentialityLevelRepository>
    {
        public ConfidentialityLevelLogic(ConfidentialityLevelRepository repository)
         : base(repository) { }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">id</param>
        public override void Delete(int id)
        {
            // A stub entity carrying only the key is passed to the repository delete; the row is
            // not loaded first.
            ConfidentialityLevel m = new ConfidentialityLevel()
            {
                ConfidentialityLevelId = id
            };
            Repository.Delete(m);
            Save();
            ClearCache();
        }
    }



}
