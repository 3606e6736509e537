using System.Collections.Generic;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 静态页（或页面缓存）生成任务
    /// </summary>
    public interface IStaticHtmlProvider
    {
        /// <summary>
        /// 站点是否允许生成任务
        /// </summary>
        bool IsAllowGenerateTask(int siteId);

        /// <summary>
        /// 站点是否启用静态页；未启用时任务只更新页面缓存
        /// </summary>
        bool EnableStaticHtml(int siteId);

        /// <summary>
        /// 新建任务，返回任务Id
        /// </summary>
        int? CreateStaticHtmlGenerationTaskModel(string taskName, int siteId, string creator, int urlCount);

        /// <summary>
        /// 为任务添加要生成的地址，返回添加的个数
        /// </summary>
        int AddTaskDetails(int taskId, string subdomain, List<object> details, int actionType);

        /// <summary>
        /// 更新任务的地址总数
        /// </summary>
        void UpdateTask(int taskId, int urlCount);

        /// <summary>
        /// 更新任务的地址总数，并标记是否失败
        /// </summary>
        void UpdateTask(int taskId, int urlCount, bool isFailed);

        /// <summary>
        /// 生成站点全部页面
        /// </summary>
        void AddSiteTask(int siteId, string creator, int batchSize, bool includeContent, bool isSuperAdmin, int administratorId);

        /// <summary>
        /// 生成站点全部节点页
        /// </summary>
        void AddNodeTask(int siteId, string creator, bool isSuperAdmin, int administratorId);

        /// <summary>
        /// 生成站点全部内容页
        /// </summary>
        void AddContentTask(int siteId, string creator, bool isSuperAdmin, int administratorId, int batchSize, System.IServiceProvider serviceProvider);

        /// <summary>
        /// Id 列表的简短文字（过长时截断）
        /// </summary>
        string CutIdList(List<int> ids);

        /// <summary>
        /// 两批任务之间的间歇
        /// </summary>
        void Sleep();

        /// <summary>
        /// 重新生成全站静态页的任务
        /// </summary>
        void RunRebuildStaticHtmlTask(string creator);

        /// <summary>
        /// 清理一条内容的静态页有关的所有临时表数据
        /// </summary>
        void ClearAllTempData(int siteId, string creator, string contentType, int contentId);
    }
}
