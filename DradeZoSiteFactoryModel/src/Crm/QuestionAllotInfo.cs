/*
 * Holds one link between a question type and an administrator, as two integer ids plus two names
 * that are carried along, not derived. Its setters store values unchecked, and the only other
 * state is the read-only IsNull flag fixed at construction.
 */
using System;

namespace DradeZo.SiteFactory.Model.Crm
{
    /// <summary>
    /// 问题类型分配给管理员的记录（PE_SC_QuestionAllot）
    /// </summary>
    [Serializable]
    public class QuestionAllotInfo
    {
        /// <summary>
        /// 初始化 QuestionAllotInfo 类的新实例。
        /// </summary>
        public QuestionAllotInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public QuestionAllotInfo(bool isNull)
        {
            // IsNull has no setter, so this is the only place it can become true; setting TypeId
            // or AdminId later does not clear it.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此分配记录）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_TypeId;
        /// <summary>
        /// 问题类型ID
        /// </summary>
        public int TypeId
        {
            get { return m_TypeId; }
            set { m_TypeId = value; }
        }

        private int m_AdminId;
        /// <summary>
        /// 管理员ID
        /// </summary>
        public int AdminId
        {
            get { return m_AdminId; }
            set { m_AdminId = value; }
        }

        /// <summary>
        /// Nothing ties TypeName to TypeId; a changed TypeId keeps the old name until the name is
        /// set too.
        /// </summary>
        private string m_TypeName;
        /// <summary>
        /// 问题类型名称（读出时）
        /// </summary>
        public string TypeName
        {
            get { return m_TypeName; }
            set { m_TypeName = value; }
        }

        private string m_AdminName;
        /// <summary>
        /// 管理员名（读出时）
        /// </summary>
        public string AdminName
        {
            get { return m_AdminName; }
            set { m_AdminName = value; }
        }

        #endregion
    }
}
