/*
 * Serializable holder for guest-book settings: four integer modes with plain get/set accessors,
 * plus an IsNull flag. IsNull has no setter, so only the bool constructor can set it.
 */
using System;
using DradeZo.Common;
using System.Security.Cryptography;

namespace DradeZo.Components
{
    [Serializable()]
    public class GuestConfig
    {
        /// <summary>
        /// Leaves IsNull false and every mode at 0.
        /// </summary>
        public GuestConfig()
        { }

        /// <summary>
        /// Passing true produces an instance marked as empty, while the mode fields still hold
        /// their default of 0.
        /// </summary>
        public GuestConfig(bool value)
        {
            this.m_IsNull = value;
        }

        #region 读取留言板参数的方法
        private int m_TopicMode;
        private int m_ReplyMode;
        private int m_AuditingMode;
        private int m_FilterMode;
        //IsNull
        private bool m_IsNull = false;

        public bool IsNull
        {
            get { return m_IsNull; }
        }

        /// <summary>
        /// 留言方式
        /// </summary>
        public int TopicMode
        {
            get { return this.m_TopicMode; }
            set { this.m_TopicMode = value; }
        }

        /// <summary>
        /// 回复方式
        /// </summary>
        public int ReplyMode
        {
            get { return this.m_ReplyMode; }
            set { this.m_ReplyMode = value; }
        }

        /// <summary>
        /// 审核方式
        /// </summary>
        public int AuditingMode
        {
            get { return this.m_AuditingMode; }
            set { this.m_AuditingMode = value; }
        }

        /// <summary>
        /// 过滤方式
        /// </summary>
        public int FilterMode
        {
            get { return this.m_FilterMode; }
            set { this.m_FilterMode = value; }
        }
        #endregion

    }
}
