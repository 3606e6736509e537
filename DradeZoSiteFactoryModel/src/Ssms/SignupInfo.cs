/*
 * Holds one course sign-up: the course it targets, the applicant's personal and contact details,
 * when the sign-up was made, a remark, a status code and a parent name. Each property simply reads
 * and writes a private field, so nothing is validated and unset values keep their defaults: 0 for
 * integers, null for strings and DateTime.MinValue for dates.
 */
using System;

namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 课程报名
    /// </summary>
    public class SignupInfo
    {
        #region 属性

        private int m_SignUpID;
        /// <summary>
        /// 报名ID
        /// </summary>
        public int SignUpID
        {
            get { return m_SignUpID; }
            set { m_SignUpID = value; }
        }

        /// <summary>
        /// CourseID ties the sign-up to a course, while the applicant is stored by name and details
        /// rather than by a student ID.
        /// </summary>
        private int m_CourseID;
        /// <summary>
        /// 课程ID
        /// </summary>
        public int CourseID
        {
            get { return m_CourseID; }
            set { m_CourseID = value; }
        }

        private string m_StudentName;
        /// <summary>
        /// 姓名
        /// </summary>
        public string StudentName
        {
            get { return m_StudentName; }
            set { m_StudentName = value; }
        }

        /// <summary>
        /// Sex is an int here, while StudentInfo keeps Sex as a string, so copying between the two
        /// needs a conversion.
        /// </summary>
        private int m_Sex;
        /// <summary>
        /// 性别
        /// </summary>
        public int Sex
        {
            get { return m_Sex; }
            set { m_Sex = value; }
        }

        /// <summary>
        /// Birthday is a non-nullable DateTime, so a missing birth date cannot be told apart from
        /// DateTime.MinValue.
        /// </summary>
        private DateTime m_Birthday;
        /// <summary>
        /// 出生日期
        /// </summary>
        public DateTime Birthday
        {
            get { return m_Birthday; }
            set { m_Birthday = value; }
        }

        private string m_Address;
        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; }
        }

        private string m_Folk;
        /// <summary>
        /// 民族
        /// </summary>
        public string Folk
        {
            get { return m_Folk; }
            set { m_Folk = value; }
        }

        private string m_Politics;
        /// <summary>
        /// 政治面貌
        /// </summary>
        public string Politics
        {
            get { return m_Politics; }
            set { m_Politics = value; }
        }

        private string m_Telephone;
        /// <summary>
        /// 电话
        /// </summary>
        public string Telephone
        {
            get { return m_Telephone; }
            set { m_Telephone = value; }
        }

        private string m_MobileTelphone;
        /// <summary>
        /// 手机
        /// </summary>
        public string MobileTelphone
        {
            get { return m_MobileTelphone; }
            set { m_MobileTelphone = value; }
        }

        private string m_Email;
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        /// <summary>
        /// This class does not set the sign-up time itself; it stays DateTime.MinValue until a
        /// caller assigns it.
        /// </summary>
        private DateTime m_SignupTime;
        /// <summary>
        /// 报名时间
        /// </summary>
        public DateTime SignupTime
        {
            get { return m_SignupTime; }
            set { m_SignupTime = value; }
        }

        private string m_Remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return m_Remark; }
            set { m_Remark = value; }
        }

        /// <summary>
        /// Status is a bare int whose codes are defined outside this class, and a new instance
        /// starts at 0.
        /// </summary>
        private int m_Status;
        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        private string m_Housemaster;
        /// <summary>
        /// 家长
        /// </summary>
        public string Housemaster
        {
            get { return m_Housemaster; }
            set { m_Housemaster = value; }
        }

        #endregion
    }
}
