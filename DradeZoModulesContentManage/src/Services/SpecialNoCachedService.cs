/*
 * Uncached service for Special entities over a plain repository; its one query returns the enabled
 * specials that carry a given tag name.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class SpecialNoCachedService : BaseService<Special, GenericRepository<Special, ContentManageDbContext>>
    {
        public SpecialNoCachedService(GenericRepository<Special, ContentManageDbContext> repository)
            : base(repository)
        {
        }

        public IEnumerable<Special> GetSpecialList(int outputCount, string specialTagName)
        {
            // Sorting by SpecialId descending before Take keeps the highest ids, up to
            // outputCount; ToList runs the query before returning.
            return GetMany(s => s.Tags.Any(t => t.SpecialTag.TagName == specialTagName) && s.Enable).OrderByDescending(s => s.SpecialId).Take(outputCount).ToList();
        }
    }
}
