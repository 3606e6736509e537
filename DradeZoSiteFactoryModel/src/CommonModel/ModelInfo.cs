/*
 * Holds one content model's settings as a plain serializable record: its id, name, type and table,
 * the wording and icon used for its items, feature switches such as hit counting, charging,
 * sign-in and verification codes, the page paths used to add, manage, preview and batch-edit
 * content, and template files for printing, comments, search and member submission. Each value
 * sits in a private field behind a property whose setter stores whatever it is given, so the
 * object enforces no rules. Only the boolean constructor can set IsNull; an instance from the
 * parameterless constructor reports false there and starts every other field at its default: 0,
 * false, null or the enum's zero value.
 */
using System;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.CommonModel
{
    /// <summary>
    /// 内容模型（PE_Model）
    /// </summary>
    [Serializable]
    public class ModelInfo
    {
        /// <summary>
        /// 初始化 ModelInfo 类的新实例。
        /// </summary>
        public ModelInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ModelInfo(bool isNull)
        {
            // Because the argument is stored as is, new ModelInfo(false) is allowed and gives the
            // same state as the parameterless constructor.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Serialization under [Serializable] works on fields, so this flag travels with the rest
        /// of the object; with no setter, it keeps the value the constructor gave it.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        /// <summary>
        /// Stays 0 until assigned, and the setter takes any int, including 0 and negatives.
        /// </summary>
        private int m_ModelId;
        /// <summary>
        /// 模型ID
        /// </summary>
        public int ModelId
        {
            get { return m_ModelId; }
            set { m_ModelId = value; }
        }

        private string m_ModelName;
        /// <summary>
        /// 模型名称
        /// </summary>
        public string ModelName
        {
            get { return m_ModelName; }
            set { m_ModelName = value; }
        }

        /// <summary>
        /// An enum field accepts any value of its underlying type, so a number with no named
        /// ModelType member is stored here without complaint.
        /// </summary>
        private ModelType m_ModelType;
        /// <summary>
        /// 模型类型
        /// </summary>
        public ModelType ModelType
        {
            get { return m_ModelType; }
            set { m_ModelType = value; }
        }

        private string m_Description;
        /// <summary>
        /// 说明
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        /// <summary>
        /// Plain text with no format check; null, an empty string or any name is returned exactly
        /// as set.
        /// </summary>
        private string m_TableName;
        /// <summary>
        /// 模型的表名
        /// </summary>
        public string TableName
        {
            get { return m_TableName; }
            set { m_TableName = value; }
        }

        private string m_ItemName;
        /// <summary>
        /// 项目名称，如"文章"
        /// </summary>
        public string ItemName
        {
            get { return m_ItemName; }
            set { m_ItemName = value; }
        }

        private string m_ItemUnit;
        /// <summary>
        /// 项目单位，如"篇"
        /// </summary>
        public string ItemUnit
        {
            get { return m_ItemUnit; }
            set { m_ItemUnit = value; }
        }

        private string m_ItemIcon;
        /// <summary>
        /// 项目图标
        /// </summary>
        public string ItemIcon
        {
            get { return m_ItemIcon; }
            set { m_ItemIcon = value; }
        }

        /// <summary>
        /// The switch properties from here on, including Disabled and the Enable flags, all start
        /// as false on a new instance, so every one of them reads as off until it is set.
        /// </summary>
        private bool m_IsCountHits;
        /// <summary>
        /// 是否统计点击数
        /// </summary>
        public bool IsCountHits
        {
            get { return m_IsCountHits; }
            set { m_IsCountHits = value; }
        }

        private bool m_Disabled;
        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool Disabled
        {
            get { return m_Disabled; }
            set { m_Disabled = value; }
        }

        /// <summary>
        /// Only the serialized text is kept; this class never parses or validates it, so null,
        /// empty or malformed XML raises no error here.
        /// </summary>
        private string m_Field;
        /// <summary>
        /// 字段列表（List&lt;FieldInfo&gt; 的 XML）
        /// </summary>
        public string Field
        {
            get { return m_Field; }
            set { m_Field = value; }
        }

        private string m_DefaultTemplateFile;
        /// <summary>
        /// 默认内容页模板
        /// </summary>
        public string DefaultTemplateFile
        {
            get { return m_DefaultTemplateFile; }
            set { m_DefaultTemplateFile = value; }
        }

        private bool m_EnableCharge;
        /// <summary>
        /// 是否启用收费
        /// </summary>
        public bool EnableCharge
        {
            get { return m_EnableCharge; }
            set { m_EnableCharge = value; }
        }

        private bool m_EnableSignIn;
        /// <summary>
        /// 是否启用签收
        /// </summary>
        public bool EnableSignIn
        {
            get { return m_EnableSignIn; }
            set { m_EnableSignIn = value; }
        }

        private bool m_EnableVerificationCode;
        /// <summary>
        /// 前台录入是否启用验证码
        /// </summary>
        public bool EnableVerificationCode
        {
            get { return m_EnableVerificationCode; }
            set { m_EnableVerificationCode = value; }
        }

        /// <summary>
        /// The four page-path properties are independent strings; setting one does not change the
        /// others or any template property below.
        /// </summary>
        private string m_AddInfoFilePath;
        /// <summary>
        /// 添加内容的页面
        /// </summary>
        public string AddInfoFilePath
        {
            get { return m_AddInfoFilePath; }
            set { m_AddInfoFilePath = value; }
        }

        private string m_ManageInfoFilePath;
        /// <summary>
        /// 管理内容的页面
        /// </summary>
        public string ManageInfoFilePath
        {
            get { return m_ManageInfoFilePath; }
            set { m_ManageInfoFilePath = value; }
        }

        private string m_PreviewInfoFilePath;
        /// <summary>
        /// 预览内容的页面
        /// </summary>
        public string PreviewInfoFilePath
        {
            get { return m_PreviewInfoFilePath; }
            set { m_PreviewInfoFilePath = value; }
        }

        private string m_BatchInfoFilePath;
        /// <summary>
        /// 批量设置的页面
        /// </summary>
        public string BatchInfoFilePath
        {
            get { return m_BatchInfoFilePath; }
            set { m_BatchInfoFilePath = value; }
        }

        /// <summary>
        /// Kept with every model's settings; nothing here ties its value to ModelType, so it can
        /// hold any value whatever the model type is.
        /// </summary>
        private ProductCharacter m_Character;
        /// <summary>
        /// 商品性质（商城模型）
        /// </summary>
        public ProductCharacter Character
        {
            get { return m_Character; }
            set { m_Character = value; }
        }

        /// <summary>
        /// For example, 3 lets each member post three items. The setter does no range check, so a
        /// negative number is stored as given.
        /// </summary>
        private int m_MaxPerUser;
        /// <summary>
        /// 每个会员最多可发表的数量，0 为不限
        /// </summary>
        public int MaxPerUser
        {
            get { return m_MaxPerUser; }
            set { m_MaxPerUser = value; }
        }

        /// <summary>
        /// Each template property from here to the end is stored as given; an unset one stays null
        /// and does not fall back to DefaultTemplateFile.
        /// </summary>
        private string m_PrintTemplate;
        /// <summary>
        /// 打印模板
        /// </summary>
        public string PrintTemplate
        {
            get { return m_PrintTemplate; }
            set { m_PrintTemplate = value; }
        }

        private string m_CommentManageTemplate;
        /// <summary>
        /// 评论页模板
        /// </summary>
        public string CommentManageTemplate
        {
            get { return m_CommentManageTemplate; }
            set { m_CommentManageTemplate = value; }
        }

        private string m_SearchTemplate;
        /// <summary>
        /// 搜索结果页模板
        /// </summary>
        public string SearchTemplate
        {
            get { return m_SearchTemplate; }
            set { m_SearchTemplate = value; }
        }

        private string m_AdvanceSearchFormTemplate;
        /// <summary>
        /// 高级搜索表单模板
        /// </summary>
        public string AdvanceSearchFormTemplate
        {
            get { return m_AdvanceSearchFormTemplate; }
            set { m_AdvanceSearchFormTemplate = value; }
        }

        private string m_AdvanceSearchTemplate;
        /// <summary>
        /// 高级搜索结果页模板
        /// </summary>
        public string AdvanceSearchTemplate
        {
            get { return m_AdvanceSearchTemplate; }
            set { m_AdvanceSearchTemplate = value; }
        }

        private string m_UserAddContentTemplate;
        /// <summary>
        /// 会员添加内容的页面模板
        /// </summary>
        public string UserAddContentTemplate
        {
            get { return m_UserAddContentTemplate; }
            set { m_UserAddContentTemplate = value; }
        }

        #endregion
    }
}
