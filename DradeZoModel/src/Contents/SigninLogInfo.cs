/*
 * Records one user's sign-in: the linked sign-in id, the user name, whether the sign-in happened,
 * its time and the IP address, kept as a plain mutable object. Like the sign-in content class, it
 * derives from DradeZo.Model.Nullable and has a bool constructor that sets IsNull.
 */
using System;
using DradeZo.Enumerations;

namespace DradeZo.Model.Contents
{
    /// <summary>
    /// 签到日志类
    /// </summary>
    public class SigninLogInfo : DradeZo.Model.Nullable
    {
        public SigninLogInfo()
        {

        }

        /// <summary>
        /// Only this constructor sets IsNull. Passing true marks the instance as null, while every
        /// field keeps its default.
        /// </summary>
        public SigninLogInfo(bool value)
        {
            this.IsNull = value;
        }

        #region 属性

        private int m_GeneralId;
        /// <summary>
        /// 签到关联Id
        /// </summary>
        public int GeneralId
        {
            get { return m_GeneralId; }
            set { m_GeneralId = value; }
        }

        private string m_UserName;
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private bool m_IsSignin;
        /// <summary>
        /// 是否签到
        /// </summary>
        public bool IsSignin
        {
            get { return m_IsSignin; }
            set { m_IsSignin = value; }
        }

        private DateTime m_SigninTime;
        /// <summary>
        /// 签到时间
        /// </summary>
        public DateTime SigninTime
        {
            get { return m_SigninTime; }
            set { m_SigninTime = value; }
        }

        /// <summary>
        /// The IP is stored as a free string with no format check, and it stays null until it is
        /// set.
        /// </summary>
        private string m_IP;
        /// <summary>
        /// IP地址
        /// </summary>
        public string IP
        {
            get { return m_IP; }
            set { m_IP = value; }
        }
        #endregion
    }
}
