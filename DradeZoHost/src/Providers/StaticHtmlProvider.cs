using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.Common.Data;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// Stand-in for the static-page module (its generation tasks and generator are not in this repository): a site's
    /// static pages are on as its IsStaticHtmlGeneration says, but no site may start a generation task, so the module
    /// only expires its page caches.
    /// </summary>
    public class StaticHtmlProvider : IStaticHtmlProvider
    {
        private readonly CommonDbContext dbContext;

        public StaticHtmlProvider(CommonDbContext dbContext)
        {
            this.dbContext = dbContext;
        }

        public bool IsAllowGenerateTask(int siteId) => false;

        public bool EnableStaticHtml(int siteId) => dbContext.Sites.Any(s => s.SiteId == siteId && s.IsStaticHtmlGeneration);

        public int? CreateStaticHtmlGenerationTaskModel(string taskName, int siteId, string creator, int urlCount) => null;

        public int AddTaskDetails(int taskId, string subdomain, List<object> details, int actionType) => 0;

        public void UpdateTask(int taskId, int urlCount)
        {
        }

        public void UpdateTask(int taskId, int urlCount, bool isFailed)
        {
        }

        public void AddSiteTask(int siteId, string creator, int batchSize, bool includeContent, bool isSuperAdmin, int administratorId)
        {
        }

        public void AddNodeTask(int siteId, string creator, bool isSuperAdmin, int administratorId)
        {
        }

        public void AddContentTask(int siteId, string creator, bool isSuperAdmin, int administratorId, int batchSize, System.IServiceProvider serviceProvider)
        {
        }

        public string CutIdList(List<int> ids) => ids == null ? string.Empty : ids.Count > 20 ? string.Join(",", ids.Take(20)) + "…" : string.Join(",", ids);

        public void Sleep()
        {
        }

        public void RunRebuildStaticHtmlTask(string creator)
        {
        }

        /// <summary>
        /// No generation task is ever made here, so there is no temporary data to clear.
        /// </summary>
        public void ClearAllTempData(int siteId, string creator, string contentType, int contentId)
        {
        }
    }
}
