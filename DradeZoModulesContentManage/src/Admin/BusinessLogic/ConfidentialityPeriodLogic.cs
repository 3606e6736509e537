/*
 * Cached logic for confidentiality periods; Delete removes a row by id without loading it, then
 * saves and clears the cache.
 */
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Web;
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 保密期限管理(ConfidentialityPeriod)            
    /// </summary>
    public class ConfidentialityPeriodLogic : CachedBaseLogic<ConfidentialityPeriod, ConfidentialityPeriodRepository>
    {
        public ConfidentialityPeriodLogic(ConfidentialityPeriodRepository repository)
         : base(repository) { }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">id</param>
        public override void Delete(int id)
        {
            ConfidentialityPeriod m = new ConfidentialityPeriod()
            {
                ConfidentialityPeriodId = id
            };
            Repository.Delete(m);
            Save();
            // The cache is cleared only after Save, so cached lists are rebuilt without the
            // deleted period; if Save throws, this line is not reached and the cache is left as it
            // was.
            ClearCache();
        }
    }



}
