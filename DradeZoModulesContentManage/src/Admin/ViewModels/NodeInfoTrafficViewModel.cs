using DradeZo.Foundation.Annotations;

namespace DradeZo.Modules.ContentManage.Admin.ViewModels
{
    /// <summary>
    /// 信息量查看视图模型
    /// </summary>
    public class NodeInfoTrafficViewModel
    {
        /// <summary>
        ///  ContentId
        /// </summary>
        public int ContentId { get; set; }

        /// <summary>
        /// 内容模型
        /// </summary>
        public string MoldType { get; set; }

        /// <summary>
        /// 标题
        /// </summary>
        [Text("标题")]
        public string Title { get; set; }

        /// <summary>
        /// 点击量
        /// </summary>
        public int Hits { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        public int Order { get; set; }

    }
}
