/*
 * Holds one sign-in entry as a mutable record: a linked id, a title, a sign-in type, a priority,
 * an end time and a status. Each is a plain property over a private field, with no checks. It
 * derives from DradeZo.Model.Nullable, and the bool constructor sets the inherited IsNull flag
 * when the object is built.
 */
using System;
using DradeZo.Enumerations;

namespace DradeZo.Model.Contents
{
    /// <summary>
    /// 签到内容类
    /// </summary>
    public class SigninContentInfo : DradeZo.Model.Nullable
    {
        /// <summary>
        /// Leaves IsNull as the base class sets it, and every field at its type default: 0, null,
        /// DateTime.MinValue, or the enum's zero value.
        /// </summary>
        public SigninContentInfo()
        {

        }

        public SigninContentInfo(bool value)
        {
            this.IsNull = value;
        }

        #region 属性

        private int m_GeneralId;
        /// <summary>
        /// 关联Id
        /// </summary>
        public int GeneralId
        {
            get { return m_GeneralId; }
            set { m_GeneralId = value; }
        }

        private string m_Title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        private SigninType m_SigninType;
        /// <summary>
        /// 签到类型
        /// </summary>
        public SigninType SigninType
        {
            get { return m_SigninType; }
            set { m_SigninType = value; }
        }

        private int m_Priority;
        /// <summary>
        /// 优先顺序
        /// </summary>
        public int Priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }

        /// <summary>
        /// EndTime is not checked against the current time or any other field, so the setter stores
        /// any value.
        /// </summary>
        private DateTime m_EndTime;
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }

        private SigninStatus m_Status;
        /// <summary>
        /// 状态
        /// </summary>
        public SigninStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }
        #endregion
    }
}
