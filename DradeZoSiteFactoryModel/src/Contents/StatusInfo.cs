using System;

namespace DradeZo.SiteFactory.Model.Contents
{
    /// <summary>
    /// 内容状态（PE_Status）
    /// </summary>
    [Serializable]
    public class StatusInfo
    {
        /// <summary>
        /// 初始化 StatusInfo 类的新实例。
        /// </summary>
        public StatusInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public StatusInfo(bool isNull)
        {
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

        private int m_StatusCode;
        /// <summary>
        /// 状态码
        /// </summary>
        public int StatusCode
        {
            get { return m_StatusCode; }
            set { m_StatusCode = value; }
        }

        private string m_StatusName;
        /// <summary>
        /// 状态名称
        /// </summary>
        public string StatusName
        {
            get { return m_StatusName; }
            set { m_StatusName = value; }
        }

        private int m_StatusType;
        /// <summary>
        /// 状态类型：0 系统状态，1 自定义状态
        /// </summary>
        public int StatusType
        {
            get { return m_StatusType; }
            set { m_StatusType = value; }
        }

        #endregion
    }
}
