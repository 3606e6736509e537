using System;

namespace DradeZo.SiteFactory.Model.Work
{
    /// <summary>
    /// 工作（PE_Work）：按所属工作分类的自定义表单填写的一项工作，表单数据存在 FormTable 表中 ID 同为 WorkId 的行
    /// </summary>
    [Serializable]
    public class WorkInfo
    {
        /// <summary>
        /// 初始化 WorkInfo 类的新实例。
        /// </summary>
        public WorkInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public WorkInfo(bool isNull)
        {
            IsNull = isNull;
        }

        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull { get; private set; }

        /// <summary>
        /// 工作ID
        /// </summary>
        public int WorkId { get; set; }

        /// <summary>
        /// 工作名称
        /// </summary>
        public string WorkName { get; set; }

        /// <summary>
        /// 所属工作分类ID
        /// </summary>
        public int WorkCategoryId { get; set; }

        /// <summary>
        /// 录入者
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// 录入者的IP
        /// </summary>
        public string IP { get; set; }

        /// <summary>
        /// 录入时间
        /// </summary>
        public DateTime InputTime { get; set; }

        /// <summary>
        /// 所用自定义表单（模型）的ID
        /// </summary>
        public int FormId { get; set; }

        /// <summary>
        /// 自定义表单的数据表
        /// </summary>
        public string FormTable { get; set; }

        /// <summary>
        /// 工作流程ID
        /// </summary>
        public string FlowId { get; set; }

        /// <summary>
        /// 状态（工作流程的状态码）；所属分类删除后为 -3
        /// </summary>
        public int Status { get; set; }
    }
}
