/*
 * Models a school grade that belongs to one school, with its name, code, enrollment year, sort
 * position and status. All of these are unchecked get/set storage.
 */
using System;

namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 年级
    /// </summary>
    public class GradeInfo
    {
        #region 属性

        private int m_GradeId;
        /// <summary>
        /// 年级ID
        /// </summary>
        public int GradeId
        {
            get { return m_GradeId; }
            set { m_GradeId = value; }
        }

        /// <summary>
        /// Links the grade to its school by ID only; reads 0 when unset.
        /// </summary>
        private int m_SchoolId;
        /// <summary>
        /// 所属学校ID
        /// </summary>
        public int SchoolId
        {
            get { return m_SchoolId; }
            set { m_SchoolId = value; }
        }

        private string m_GradeName;
        /// <summary>
        /// 年级名称
        /// </summary>
        public string GradeName
        {
            get { return m_GradeName; }
            set { m_GradeName = value; }
        }

        private string m_GradeCode;
        /// <summary>
        /// 年级代码
        /// </summary>
        public string GradeCode
        {
            get { return m_GradeCode; }
            set { m_GradeCode = value; }
        }

        /// <summary>
        /// Although it holds a year, the type is DateTime. The year is read through
        /// EnrollYear.Year, and the other date parts carry no stated meaning. When unset it is
        /// DateTime.MinValue, year 1.
        /// </summary>
        private DateTime m_EnrollYear;
        /// <summary>
        /// 入学年份
        /// </summary>
        public DateTime EnrollYear
        {
            get { return m_EnrollYear; }
            set { m_EnrollYear = value; }
        }

        private int m_OrderId;
        /// <summary>
        /// 排序ID
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        /// <summary>
        /// Any int is accepted. The unset value 0 matches none of the three listed states.
        /// </summary>
        private int m_Status;
        /// <summary>
        /// 状态（1 在读，2 毕业，3 其它）
        /// </summary>
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        #endregion
    }
}
