/*
 * Holds one review workflow as a serializable record with an id, name and description. The bool
 * constructor marks a record the data layer did not find. NodeInfo.WorkFlowId refers to FlowId,
 * and -1 there means no review.
 */
using System;

namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 审核流程（PE_WorkFlows）
    /// </summary>
    [Serializable]
    public class WorkFlowsInfo
    {
        /// <summary>
        /// 初始化 WorkFlowsInfo 类的新实例。
        /// </summary>
        public WorkFlowsInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public WorkFlowsInfo(bool isNull)
        {
            // The only place IsNull is set. In such an instance FlowId stays 0 and the strings
            // stay null.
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
        /// 流程ID
        /// </summary>
        public int FlowId
        {
            get { return m_FlowId; }
            set { m_FlowId = value; }
        }

        private string m_FlowName;
        /// <summary>
        /// 流程名称
        /// </summary>
        public string FlowName
        {
            get { return m_FlowName; }
            set { m_FlowName = value; }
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

        #endregion
    }
}
