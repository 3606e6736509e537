/*
 * Holds one blog template: its category, name, author and remark, and a set of template text
 * strings, one per kind of blog page. It also carries a preview image, a default flag and a Data
 * string. BlogInfo selects a template through TemplateID, and CategoryID links to
 * TemplateCategoryInfo. As in the other blog models, an IsNull flag that only the bool constructor
 * sets marks an instance standing in for a missing record.
 */
using System;

namespace DradeZo.SiteFactory.Model.Blog
{
    /// <summary>
    /// 博客模板（PE_BG_Template）
    /// </summary>
    public class BlogTemplateInfo
    {
        /// <summary>
        /// 初始化 BlogTemplateInfo 类的新实例。
        /// </summary>
        public BlogTemplateInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public BlogTemplateInfo(bool isNull)
        {
            // Sets only the flag, so every template string stays null.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            // Has no setter; the parameterless constructor leaves it false.
            get { return m_IsNull; }
        }

        private int m_TemplateID;
        /// <summary>
        /// TemplateID
        /// </summary>
        public int TemplateID
        {
            get { return m_TemplateID; }
            set { m_TemplateID = value; }
        }

        /// <summary>
        /// Integer link to TemplateCategoryInfo.CategoryID, not to the post categories.
        /// </summary>
        private int m_CategoryID;
        /// <summary>
        /// CategoryID
        /// </summary>
        public int CategoryID
        {
            get { return m_CategoryID; }
            set { m_CategoryID = value; }
        }

        private string m_TemplateName;
        /// <summary>
        /// 模板名称
        /// </summary>
        public string TemplateName
        {
            get { return m_TemplateName; }
            set { m_TemplateName = value; }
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

        private string m_Author;
        /// <summary>
        /// 作者
        /// </summary>
        public string Author
        {
            get { return m_Author; }
            set { m_Author = value; }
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
        /// Each page-template property from here on is an independent string. None falls back to
        /// another when null, so reading an unset one returns null.
        /// </summary>
        private string m_IndexTemplate;
        /// <summary>
        /// IndexTemplate
        /// </summary>
        public string IndexTemplate
        {
            get { return m_IndexTemplate; }
            set { m_IndexTemplate = value; }
        }

        private string m_LogTemplate;
        /// <summary>
        /// LogTemplate
        /// </summary>
        public string LogTemplate
        {
            get { return m_LogTemplate; }
            set { m_LogTemplate = value; }
        }

        private string m_LogContentTemplate;
        /// <summary>
        /// LogContentTemplate
        /// </summary>
        public string LogContentTemplate
        {
            get { return m_LogContentTemplate; }
            set { m_LogContentTemplate = value; }
        }

        private string m_CategoryTemplate;
        /// <summary>
        /// CategoryTemplate
        /// </summary>
        public string CategoryTemplate
        {
            get { return m_CategoryTemplate; }
            set { m_CategoryTemplate = value; }
        }

        private string m_CommentTemplate;
        /// <summary>
        /// CommentTemplate
        /// </summary>
        public string CommentTemplate
        {
            get { return m_CommentTemplate; }
            set { m_CommentTemplate = value; }
        }

        private string m_VisitorTemplate;
        /// <summary>
        /// VisitorTemplate
        /// </summary>
        public string VisitorTemplate
        {
            get { return m_VisitorTemplate; }
            set { m_VisitorTemplate = value; }
        }

        /// <summary>
        /// Kept as the string given; this class does not load or check it.
        /// </summary>
        private string m_TemplateImage;
        /// <summary>
        /// TemplateImage
        /// </summary>
        public string TemplateImage
        {
            get { return m_TemplateImage; }
            set { m_TemplateImage = value; }
        }

        private string m_UserInfoTemplate;
        /// <summary>
        /// UserInfoTemplate
        /// </summary>
        public string UserInfoTemplate
        {
            get { return m_UserInfoTemplate; }
            set { m_UserInfoTemplate = value; }
        }

        /// <summary>
        /// A plain flag. Nothing here ensures that only one template is marked as default.
        /// </summary>
        private bool m_IsDefault;
        /// <summary>
        /// IsDefault
        /// </summary>
        public bool IsDefault
        {
            get { return m_IsDefault; }
            set { m_IsDefault = value; }
        }

        /// <summary>
        /// An opaque string with the same name as TemplateCategoryInfo.Data; this class does not
        /// parse it.
        /// </summary>
        private string m_Data;
        /// <summary>
        /// Data
        /// </summary>
        public string Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        #endregion
    }
}
