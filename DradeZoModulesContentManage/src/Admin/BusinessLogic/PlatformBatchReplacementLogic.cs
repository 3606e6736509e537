/*
 * Extends the batch replacement base so each replacement outcome is also counted in the shared
 * BatchReplaceGlobalVariable counters, failures and successes separately, before the base handler
 * for that outcome runs.
 */
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class PlatformBatchReplacementLogic : BaseBatchReplacementLogic
    {
        public PlatformBatchReplacementLogic(ContentMoldLogic contentMoldLogic, NodeLogic nodeLogic, ArticleLogic articleLogic, ContentLogic contentLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, PhotoLogic photoLogic, VideoLogic videoLogic, BaseContentLogicHelper baseContentLogicHelper, ContentExtendFieldLogic extendFieldLogic) : base(contentMoldLogic, nodeLogic, articleLogic, contentLogic, publicInformationLogic, archiveLogic, photoLogic, videoLogic, baseContentLogicHelper, extendFieldLogic)
        {
        }
        /// <summary>
        /// 多任务替换执行，失败时委托事件
        /// </summary>
        protected override void OnReplaceFailExecuting()
        {
            // Counted first, so the count already includes this failure when the base handler
            // runs.
            BatchReplaceGlobalVariable.UpdateFailCount++;
            base.OnReplaceFailExecuting();
        }

        /// <summary>
        /// 多任务替换执行，成功时委托事件
        /// </summary>
        protected override void OnReplaceSuccessExecuting()
        {
            // Same order as the failure hook: the success count rises before the base handler
            // runs.
            BatchReplaceGlobalVariable.UpdateSuccessCount++;
            base.OnReplaceSuccessExecuting();
        }
    }
}
