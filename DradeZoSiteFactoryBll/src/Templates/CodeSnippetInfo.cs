/*
 * Holds one code snippet, with name, category, composite key, description, code text and update
 * time, as it is read from and written to the snippet configuration file.
 */
using System;

namespace DradeZo.SiteFactory.Bll.Templates
{
    /// <summary>
    /// 自定义代码段：在模板和标签的编辑面板中一点即可插入的一段代码
    /// </summary>
    public class CodeSnippetInfo
    {
        /// <summary>
        /// The four backing fields start as empty strings, so a new instance never returns null for
        /// them unless null is assigned.
        /// </summary>
        private string m_Name = string.Empty;
        private string m_Category = string.Empty;
        private string m_Description = string.Empty;
        private string m_Content = string.Empty;

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// 分类
        /// </summary>
        public string Category
        {
            get { return m_Category; }
            set { m_Category = value; }
        }

        /// <summary>
        /// 全名：名称$$$分类，代码段的键
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        /// <summary>
        /// 代码
        /// </summary>
        public string Content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime { get; set; }
    }
}
