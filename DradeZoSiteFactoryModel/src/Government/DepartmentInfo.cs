/*
 * Holds one department record as a mutable data object whose string properties and integer ID each
 * wrap a private field without checks. IsNull has no setter and is fixed at construction: false
 * from the parameterless constructor, or whatever value the bool constructor receives.
 */
namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 部门（PE_GV_Department）
    /// </summary>
    public class DepartmentInfo
    {
        /// <summary>
        /// 初始化 DepartmentInfo 类的新实例。
        /// </summary>
        public DepartmentInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public DepartmentInfo(bool isNull)
        {
            // The only place the flag is written; a placeholder built here still has DepartmentId
            // 0 and null strings.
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

        private int m_DepartmentId;
        /// <summary>
        /// ID
        /// </summary>
        public int DepartmentId
        {
            get { return m_DepartmentId; }
            set { m_DepartmentId = value; }
        }

        private string m_DepartmentName;
        /// <summary>
        /// 部门名称
        /// </summary>
        public string DepartmentName
        {
            get { return m_DepartmentName; }
            set { m_DepartmentName = value; }
        }

        private string m_CategoryName;
        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName
        {
            get { return m_CategoryName; }
            set { m_CategoryName = value; }
        }

        /// <summary>
        /// Stored exactly as given; nothing here normalizes separators or checks that the directory
        /// exists.
        /// </summary>
        private string m_UploadDir;
        /// <summary>
        /// UploadDir
        /// </summary>
        public string UploadDir
        {
            get { return m_UploadDir; }
            set { m_UploadDir = value; }
        }

        /// <summary>
        /// A string rather than an int, so leading zeros or non-digit characters are kept exactly
        /// as assigned.
        /// </summary>
        private string m_Number;
        /// <summary>
        /// 编号
        /// </summary>
        public string Number
        {
            get { return m_Number; }
            set { m_Number = value; }
        }

        #endregion
    }
}
