/*
 * Holds one blog's settings as get/set properties: the owner, the chosen template, the name,
 * module, domain, state and profile fields. An IsNull flag, fixed at construction, lets an
 * instance stand in for a missing record. BlogContentInfo, UserCategoryInfo and VisitorInfo refer
 * back to a blog through BlogID, and TemplateID names a BlogTemplateInfo.
 */
using System;

namespace DradeZo.SiteFactory.Model.Blog
{
    /// <summary>
    /// 博客（PE_BG_Blog）
    /// </summary>
    public class BlogInfo
    {
        /// <summary>
        /// 初始化 BlogInfo 类的新实例。
        /// </summary>
        public BlogInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public BlogInfo(bool isNull)
        {
            // Sets only the flag; all other fields keep their defaults.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            // Has no setter, so the flag cannot change after construction.
            get { return m_IsNull; }
        }

        private int m_BlogID;
        /// <summary>
        /// ID
        /// </summary>
        public int BlogID
        {
            get { return m_BlogID; }
            set { m_BlogID = value; }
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

        /// <summary>
        /// Integer link to BlogTemplateInfo.TemplateID. Nothing here checks that the template
        /// exists.
        /// </summary>
        private int m_TemplateID;
        /// <summary>
        /// TemplateID
        /// </summary>
        public int TemplateID
        {
            get { return m_TemplateID; }
            set { m_TemplateID = value; }
        }

        private string m_BlogName;
        /// <summary>
        /// BlogName
        /// </summary>
        public string BlogName
        {
            get { return m_BlogName; }
            set { m_BlogName = value; }
        }

        /// <summary>
        /// A free-form string that this class does not interpret.
        /// </summary>
        private string m_Module;
        /// <summary>
        /// Module
        /// </summary>
        public string Module
        {
            get { return m_Module; }
            set { m_Module = value; }
        }

        /// <summary>
        /// A plain integer with no range check, starting at 0 like BlogContentInfo.EliteLevel.
        /// </summary>
        private int m_EliteLevel;
        /// <summary>
        /// EliteLevel
        /// </summary>
        public int EliteLevel
        {
            get { return m_EliteLevel; }
            set { m_EliteLevel = value; }
        }

        private string m_Domain;
        /// <summary>
        /// Domain
        /// </summary>
        public string Domain
        {
            get { return m_Domain; }
            set { m_Domain = value; }
        }

        private int m_State;
        /// <summary>
        /// State
        /// </summary>
        public int State
        {
            get { return m_State; }
            set { m_State = value; }
        }

        /// <summary>
        /// Non-nullable, so an unset value reads as DateTime.MinValue.
        /// </summary>
        private DateTime m_CreateTime;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateTime
        {
            get { return m_CreateTime; }
            set { m_CreateTime = value; }
        }

        /// <summary>
        /// Nickname and Face are stored as given, separately from UserName.
        /// </summary>
        private string m_Nickname;
        /// <summary>
        /// Nickname
        /// </summary>
        public string Nickname
        {
            get { return m_Nickname; }
            set { m_Nickname = value; }
        }

        private string m_Face;
        /// <summary>
        /// Face
        /// </summary>
        public string Face
        {
            get { return m_Face; }
            set { m_Face = value; }
        }

        private string m_Intro;
        /// <summary>
        /// 简介
        /// </summary>
        public string Intro
        {
            get { return m_Intro; }
            set { m_Intro = value; }
        }

        #endregion
    }
}
