using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// Push form input. Top-priority days arrive as strings and must be parsed, with a preset value
    /// and a custom one. PushSiteNodeList holds the targets as one string, next to the typed
    /// PushSiteNodeViewModelList.
    /// </summary>
    public class PushViewModel
    {
        /// <summary>
        /// 站点栏目模型列表
        /// </summary>
        public List<PushSiteNodeViewModel> PushSiteNodeViewModelList { get; set; }

        /// <summary>
        /// 是否置顶日期
        /// </summary>
        public bool IsTopPriorityDate { get; set; }

        /// <summary>
        /// 置顶天数
        /// </summary>
        public string TopPriorityDateDay { get; set; }

        /// <summary>
        /// 自定义置顶天数
        /// </summary>
        public string CustomTopPriorityDateDay { get; set; }

        /// <summary>
        /// 是否自动或修改后报送
        /// </summary>
        public bool IsDirectlyOrModify { get; set; }

        /// <summary>
        /// 站点及栏目列表
        /// </summary>
        public string PushSiteNodeList { get; set; }

        /// <summary>
        /// 报送栏目
        /// </summary>
        public string SentToTargetNodeDirectorys { get; set; }

        /// <summary>
        /// 报送栏目
        /// </summary>
        public string NodeMoldTypeDirectorys { get; set; }

    }
}
