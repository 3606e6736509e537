/*
 * Holds one task-progress entry as independent get/set properties, each backed by a private field
 * and stored exactly as assigned. The IsNull flag can only be set through the bool constructor and
 * marks a placeholder for a record that does not exist.
 */
using System;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 任务进度（PE_GV_TaskProgress）
    /// </summary>
    public class TaskProgressInfo
    {
        /// <summary>
        /// 初始化 TaskProgressInfo 类的新实例。
        /// </summary>
        public TaskProgressInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public TaskProgressInfo(bool isNull)
        {
            // This is the only write of m_IsNull. All other fields stay at their defaults until
            // assigned, so a placeholder reports 0 for ProgressId and ProposalId.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_ProgressId;
        /// <summary>
        /// ProgressID
        /// </summary>
        public int ProgressId
        {
            get { return m_ProgressId; }
            set { m_ProgressId = value; }
        }

        private int m_ProposalId;
        /// <summary>
        /// ProposalID
        /// </summary>
        public int ProposalId
        {
            get { return m_ProposalId; }
            set { m_ProposalId = value; }
        }

        private int m_DepartmentId;
        /// <summary>
        /// 部门ID
        /// </summary>
        public int DepartmentId
        {
            get { return m_DepartmentId; }
            set { m_DepartmentId = value; }
        }

        /// <summary>
        /// Strings are stored as given, so null, empty and very long text all pass through. Any
        /// length limit must come from the caller or the storage.
        /// </summary>
        private string m_Title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        private string m_Description;
        /// <summary>
        /// 说明
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        private string m_Inputer;
        /// <summary>
        /// 录入者
        /// </summary>
        public string Inputer
        {
            get { return m_Inputer; }
            set { m_Inputer = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue when never assigned, and the class keeps no separate flag
        /// to show that a time is unset.
        /// </summary>
        private DateTime m_InputeTime;
        /// <summary>
        /// InputeTime
        /// </summary>
        public DateTime InputeTime
        {
            get { return m_InputeTime; }
            set { m_InputeTime = value; }
        }

        #endregion
    }
}
