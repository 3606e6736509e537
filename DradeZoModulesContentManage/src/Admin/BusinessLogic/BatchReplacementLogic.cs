/*
 * Batch replacement logic that hands all its dependencies to BaseBatchReplacementLogic and adds
 * only counting. Each failed replacement adds one to BatchReplaceGlobalVariable.UpdateFailCount,
 * and each successful one adds one to UpdateSuccessCount. The counters live on
 * BatchReplaceGlobalVariable, not on this object, and nothing here resets them.
 */
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 类名：BatchReplacementLogic
    /// 功能描述：批量替换
    /// </summary>
    public class BatchReplacementLogic : BaseBatchReplacementLogic
    {
        /// <summary>
        /// public BatchReplacementLogic
        /// </summary>
        /// <param name="contentMoldLogic">contentMoldLogic</param>
        /// <param name="nodeLogic">nodeLogic</param>
        /// <param name="articleLogic">articleLogic</param>
        /// <param name="contentLogic">contentLogic</param>
        /// <param name="publicInformationLogic">publicInformationLogic</param>
        /// <param name="archiveLogic">archiveLogic</param>
        /// <param name="photoLogic">photoLogic</param>
        /// <param name="videoLogic">videoLogic</param>
        /// <param name="baseContentLogicHelper">baseContentLogicHelper</param>
        /// <param name="extendFieldLogic">extendFieldLogic</param>
        public BatchReplacementLogic(ContentMoldLogic contentMoldLogic, NodeLogic nodeLogic, ArticleLogic articleLogic, ContentLogic contentLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, PhotoLogic photoLogic, VideoLogic videoLogic, BaseContentLogicHelper baseContentLogicHelper, ContentExtendFieldLogic extendFieldLogic)
            : base(contentMoldLogic, nodeLogic, articleLogic, contentLogic, publicInformationLogic, archiveLogic, photoLogic, videoLogic, baseContentLogicHelper, extendFieldLogic)
        {
        }

        /// <summary>
        /// OnReplaceFailExecuting
        /// </summary>
        protected override void OnReplaceFailExecuting()
        {
            // The failure count is raised before the base hook runs, so anything the base hook
            // does already sees the new count; each call counts exactly one failure.
            BatchReplaceGlobalVariable.UpdateFailCount += 1;
            base.OnReplaceFailExecuting();
        }

        /// <summary>
        /// OnReplaceSuccessExecuting
        /// </summary>
        protected override void OnReplaceSuccessExecuting()
        {
            // Same order as the failure hook: the success count goes up first, then the base hook
            // runs, one increment per call.
            BatchReplaceGlobalVariable.UpdateSuccessCount += 1;
            base.OnReplaceSuccessExecuting();
        }
    }
}
