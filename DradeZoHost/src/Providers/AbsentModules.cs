// Stand-ins for modules of the product that are not in this repository (petition, knowledge repository, study
// records): they hold no data here, so the content module finds nothing to push, search or time through them.
using DradeZo.Foundation.Provider;
using DradeZo.Infrastructure.FulltextSearch;
using DradeZo.Modules.Common.PetitionPush;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// 信件模块的内容推送（本仓库中没有信件模块）
    /// </summary>
    public class PetitionPushHelper : IPetitionPushHelper
    {
    }

    /// <summary>
    /// 知识库检索（本仓库中没有知识库模块）：没有检索项
    /// </summary>
    public class KnowledgeRepositorySearchProvider : IKnowledgeRepositorySearchProvider
    {
        public bool ContainSearchItem() => false;

        public void SearchContent(SearchInfo searchInfo)
        {
        }
    }

    /// <summary>
    /// 学习记录（本仓库中没有学习记录模块）：学习资料没有默认学时
    /// </summary>
    public class StudyRecordManageProvider : IStudyRecordManageProvider
    {
        public int GetDefaultStudyMaterialTime(int nodeId) => 0;
    }
}
