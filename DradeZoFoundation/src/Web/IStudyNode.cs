namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 学习节点（学习记录管理模块使用）
    /// </summary>
    public interface IStudyNode
    {
        bool IsStudyNode { get; set; }

        /// <summary>
        /// 节点中学习资料的默认学习时长（分钟）
        /// </summary>
        int? StudyNodeDefaultTime { get; set; }
    }
}
