/*
 * Grants one administrator access to one school, grade or class. The target is named by SsmsId and
 * its kind by IdType.
 */
namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 管理员对学校、年级、班级的管理权限
    /// </summary>
    public class PurviewInfo
    {
        #region 属性

        private int m_PurviewId;
        /// <summary>
        /// 权限ID
        /// </summary>
        public int PurviewId
        {
            get { return m_PurviewId; }
            set { m_PurviewId = value; }
        }

        private string m_AdminName;
        /// <summary>
        /// 管理员名称
        /// </summary>
        public string AdminName
        {
            get { return m_AdminName; }
            set { m_AdminName = value; }
        }

        /// <summary>
        /// Only meaningful together with IdType: the same number 5 names a different entity when
        /// IdType is 1 than when it is 3.
        /// </summary>
        private int m_SsmsId;
        /// <summary>
        /// 学校、年级或班级的ID
        /// </summary>
        public int SsmsId
        {
            get { return m_SsmsId; }
            set { m_SsmsId = value; }
        }

        /// <summary>
        /// Any int is stored. The unset value 0 matches none of the three kinds.
        /// </summary>
        private int m_IdType;
        /// <summary>
        /// ID类别（1 学校，2 年级，3 班级）
        /// </summary>
        public int IdType
        {
            get { return m_IdType; }
            set { m_IdType = value; }
        }

        #endregion
    }
}
