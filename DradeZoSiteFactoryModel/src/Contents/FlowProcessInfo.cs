/*
 * Describes one step of a workflow, identified by FlowId and ProcessId, with display names for its
 * pass and reject actions and the status each action leads to. Values go straight onto private
 * fields without checks, and IsNull marks an instance built for a record that was not found.
 */
using System;

namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 流程步骤（PE_FlowProcess）
    /// </summary>
    [Serializable]
    public class FlowProcessInfo
    {
        /// <summary>
        /// 初始化 FlowProcessInfo 类的新实例。
        /// </summary>
        public FlowProcessInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public FlowProcessInfo(bool isNull)
        {
            // new FlowProcessInfo(false) gives the same state as the parameterless constructor.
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

        private int m_FlowId;
        /// <summary>
        /// 所属流程ID
        /// </summary>
        public int FlowId
        {
            get { return m_FlowId; }
            set { m_FlowId = value; }
        }

        /// <summary>
        /// FlowId and ProcessId are separate ints; nothing here ensures the pair is unique or that
        /// the flow exists.
        /// </summary>
        private int m_ProcessId;
        /// <summary>
        /// 步骤ID
        /// </summary>
        public int ProcessId
        {
            get { return m_ProcessId; }
            set { m_ProcessId = value; }
        }

        private string m_ProcessName;
        /// <summary>
        /// 步骤名称
        /// </summary>
        public string ProcessName
        {
            get { return m_ProcessName; }
            set { m_ProcessName = value; }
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

        private string m_PassActionName;
        /// <summary>
        /// 审核通过的操作名称
        /// </summary>
        public string PassActionName
        {
            get { return m_PassActionName; }
            set { m_PassActionName = value; }
        }

        /// <summary>
        /// Any int is stored; this class does not check it against any set of status codes.
        /// </summary>
        private int m_PassActionStatus;
        /// <summary>
        /// 审核通过后的状态
        /// </summary>
        public int PassActionStatus
        {
            get { return m_PassActionStatus; }
            set { m_PassActionStatus = value; }
        }

        private string m_RejectActionName;
        /// <summary>
        /// 退回的操作名称
        /// </summary>
        public string RejectActionName
        {
            get { return m_RejectActionName; }
            set { m_RejectActionName = value; }
        }

        /// <summary>
        /// Independent of PassActionStatus; both may hold the same value, as nothing here compares
        /// them.
        /// </summary>
        private int m_RejectActionStatus;
        /// <summary>
        /// 退回后的状态
        /// </summary>
        public int RejectActionStatus
        {
            get { return m_RejectActionStatus; }
            set { m_RejectActionStatus = value; }
        }

        #endregion
    }
}
