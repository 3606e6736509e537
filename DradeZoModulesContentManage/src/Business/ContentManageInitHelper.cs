/*
 * On initialization, and only when timed tasks are enabled, hands
 * NodeLogic.UpdateAllNodeTemplatePartialRelations to AsyncHelper to run in the background.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Modules.ContentManage.Business
{
    public class ContentManageInitHelper : IInjectedService
    {
        private readonly TimingTasksHelper timingTasksHelper;
        private readonly AsyncHelper asyncHelper;

        public ContentManageInitHelper(TimingTasksHelper timingTasksHelper, AsyncHelper asyncHelper)
        {
            this.timingTasksHelper = timingTasksHelper;
            this.asyncHelper = asyncHelper;
        }

        /// <summary>
        /// Init does not wait for the update, and it does not see the update's outcome.
        /// </summary>
        public void Init()
        {
            if (timingTasksHelper.IsTimingTasksEnable())
            {
                asyncHelper.RunAsync((services) =>
                {
                    // NodeLogic is resolved from the provider passed to the callback, not injected
                    // into this helper.
                    services.GetService<NodeLogic>().UpdateAllNodeTemplatePartialRelations();
                });
            }
        }
    }


}
