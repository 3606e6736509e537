/*
 * Describes one honor category with a number, a sort value, a name and an enabled flag, all
 * settable without validation. The read-only IsNull flag is set only through the bool constructor,
 * to mark a record that does not exist.
 */
namespace DradeZo.SiteFactory.Model.QA
{
    /// <summary>
    /// 问答头衔类别（PE_QA_HonorType）
    /// </summary>
    public class HonorTypeInfo
    {
        /// <summary>
        /// 初始化 HonorTypeInfo 类的新实例。
        /// </summary>
        public HonorTypeInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public HonorTypeInfo(bool isNull)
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

        private int m_HonorTypeID;
        /// <summary>
        /// ID
        /// </summary>
        public int HonorTypeID
        {
            get { return m_HonorTypeID; }
            set { m_HonorTypeID = value; }
        }

        /// <summary>
        /// OrderID is only a stored sort key: this class does no ordering itself and accepts
        /// duplicate values.
        /// </summary>
        private int m_OrderID;
        /// <summary>
        /// 排序
        /// </summary>
        public int OrderID
        {
            get { return m_OrderID; }
            set { m_OrderID = value; }
        }

        private string m_TypeName;
        /// <summary>
        /// 类型名称
        /// </summary>
        public string TypeName
        {
            get { return m_TypeName; }
            set { m_TypeName = value; }
        }

        /// <summary>
        /// Defaults to false, so a newly created type reads as disabled until Enable is set.
        /// </summary>
        private bool m_Enable;
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enable
        {
            get { return m_Enable; }
            set { m_Enable = value; }
        }

        #endregion
    }
}
