using System;

namespace DradeZo.SiteFactory.Model.Work
{
    /// <summary>
    /// 工作分类（PE_WorkCategory）
    /// </summary>
    [Serializable]
    public class WorkCategoryInfo
    {
        /// <summary>
        /// 初始化 WorkCategoryInfo 类的新实例。
        /// </summary>
        public WorkCategoryInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public WorkCategoryInfo(bool isNull)
        {
            IsNull = isNull;
        }

        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull { get; private set; }

        /// <summary>
        /// 分类ID
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// 父分类ID，0 为顶级分类
        /// </summary>
        public int ParentId { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int OrderId { get; set; }

        /// <summary>
        /// 分类名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 所用工作流程ID
        /// </summary>
        public int FlowId { get; set; }
    }
}
