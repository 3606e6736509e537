/*
 * Plain data holder for one HTML template record, identifying it, tying it to a channel and a
 * project, and carrying its file and status flags. Every property reads or writes its own backing
 * field with no validation and no defaults beyond the type's own. Strings therefore start null,
 * numbers start at 0 and flags start false.
 */
using System.Xml.XPath;
using System.Xml.Serialization;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// HTML模版的实体类。
    /// </summary>
    public class TemplateInfo
    {
        private int m_TemplateId;
        /// <summary>
        /// 模版ID。
        /// </summary>
        public int TemplateId
        {
            get { return m_TemplateId; }
            set { m_TemplateId = value; }
        }

        private int m_ChannelId;
        /// <summary>
        /// 获取或设置栏目ID。
        /// </summary>
        public int ChannelId
        {
            get { return m_ChannelId; }
            set { m_ChannelId = value; }
        }

        /// <summary>
        /// Stored as a bare int; no mapping to named module types happens here.
        /// </summary>
        private int m_ModuleType;
        /// <summary>
        /// 获取或设置栏目模型类型。
        /// </summary>
        public int ModuleType
        {
            get { return m_ModuleType; }
            set { m_ModuleType = value; }
        }

        private string m_TemplateName;
        /// <summary>
        /// 模版名称。
        /// </summary>
        public string TemplateName
        {
            get { return m_TemplateName; }
            set { m_TemplateName = value; }
        }

        private string m_TemplateFile;
        /// <summary>
        /// 模版文件。
        /// </summary>
        public string TemplateFile
        {
            get { return m_TemplateFile; }
            set { m_TemplateFile = value; }
        }

        /// <summary>
        /// Also a bare int, passed through unchanged.
        /// </summary>
        private int m_TemplateType;
        /// <summary>
        /// 模版文件类型。
        /// </summary>
        public int TemplateType
        {
            get { return m_TemplateType; }
            set { m_TemplateType = value; }
        }

        /// <summary>
        /// IsDefault and IsDefaultInProject are independent flags, and nothing here limits how many
        /// templates are marked default.
        /// </summary>
        private bool m_IsDefault;
        /// <summary>
        /// 是否默认模版。
        /// </summary>
        public bool IsDefault
        {
            get { return m_IsDefault; }
            set { m_IsDefault = value; }
        }

        private string m_ProjectName;
        /// <summary>
        /// 获取或设置模版所属项目的名称。
        /// </summary>
        public string ProjectName
        {
            get { return m_ProjectName; }
            set { m_ProjectName = value; }
        }

        private bool m_IsDefaultInProject;
        /// <summary>
        /// 是否项目下的默认模版。
        /// </summary>
        public bool IsDefaultInProject
        {
            get { return m_IsDefaultInProject; }
            set { m_IsDefaultInProject = value; }
        }

        /// <summary>
        /// Only marks the record; setting it removes nothing.
        /// </summary>
        private bool m_Deleted;
        /// <summary>
        /// 模版是否删除。
        /// </summary>
        public bool Deleted
        {
            get { return m_Deleted; }
            set { m_Deleted = value; }
        }
    }
}
