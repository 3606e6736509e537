/*
 * Describes one Q&A honor title: a type number, a grade label, the title text and a point range,
 * all as plain get/set properties over private fields. Only the bool constructor sets the
 * read-only IsNull flag, which marks a record that does not exist.
 */
namespace DradeZo.SiteFactory.Model.QA
{
    /// <summary>
    /// 问答头衔（PE_QA_Honor）
    /// </summary>
    public class HonorInfo
    {
        /// <summary>
        /// 初始化 HonorInfo 类的新实例。
        /// </summary>
        public HonorInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public HonorInfo(bool isNull)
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

        private int m_HonorID;
        /// <summary>
        /// ID
        /// </summary>
        public int HonorID
        {
            get { return m_HonorID; }
            set { m_HonorID = value; }
        }

        /// <summary>
        /// Type is a bare int. Nothing here ties it to a HonorTypeInfo instance or checks that such
        /// a type exists.
        /// </summary>
        private int m_Type;
        /// <summary>
        /// 类型
        /// </summary>
        public int Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        private string m_Grade;
        /// <summary>
        /// 等级
        /// </summary>
        public string Grade
        {
            get { return m_Grade; }
            set { m_Grade = value; }
        }

        private string m_Honor;
        /// <summary>
        /// 头衔
        /// </summary>
        public string Honor
        {
            get { return m_Honor; }
            set { m_Honor = value; }
        }

        /// <summary>
        /// MinPoint and MaxPoint are stored separately. The class neither compares them nor tests
        /// whether a score lies between them, so any range check belongs to the caller.
        /// </summary>
        private int m_MinPoint;
        /// <summary>
        /// 最小分值
        /// </summary>
        public int MinPoint
        {
            get { return m_MinPoint; }
            set { m_MinPoint = value; }
        }

        private int m_MaxPoint;
        /// <summary>
        /// 最大分值
        /// </summary>
        public int MaxPoint
        {
            get { return m_MaxPoint; }
            set { m_MaxPoint = value; }
        }

        #endregion
    }
}
