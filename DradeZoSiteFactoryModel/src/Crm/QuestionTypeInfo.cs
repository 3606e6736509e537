using System;

namespace DradeZo.SiteFactory.Model.Crm
{
    /// <summary>
    /// 问题类型（PE_SC_QuestionType）
    /// </summary>
    [Serializable]
    public class QuestionTypeInfo
    {
        /// <summary>
        /// 初始化 QuestionTypeInfo 类的新实例。
        /// </summary>
        public QuestionTypeInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public QuestionTypeInfo(bool isNull)
        {
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此问题类型）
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

        private string m_TypeName;
        /// <summary>
        /// 问题类型名称
        /// </summary>
        public string TypeName
        {
            get { return m_TypeName; }
            set { m_TypeName = value; }
        }

        #endregion
    }
}
