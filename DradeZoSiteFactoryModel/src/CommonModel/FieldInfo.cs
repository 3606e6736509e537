/*
 * Describes one field of a content model: its column name, display alias, FieldType, level,
 * per-type setting strings, description, tips, default value and form flags. The class is
 * serializable. An IsNull flag, set only by the bool constructor, marks a lookup that found no
 * field. The Settings collection starts empty; it can be replaced wholesale through its setter or
 * refilled item by item with CopyToSettings.
 */
using System;
using System.Collections.ObjectModel;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.CommonModel
{
    /// <summary>
    /// 模型字段（内容模型 PE_Model.Field 中的一项）
    /// </summary>
    [Serializable]
    public class FieldInfo
    {
        /// <summary>
        /// 初始化 FieldInfo 类的新实例。
        /// </summary>
        public FieldInfo()
        {
        }

        /// <summary>
        /// 查无此字段时以 true 构造的实例。
        /// </summary>
        public FieldInfo(bool isNull)
        {
            // Only the flag is set here; Settings is still created empty by its field initialiser.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此字段）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        /// <summary>
        /// A string identifier, kept separate from FieldName.
        /// </summary>
        private string m_Id;
        /// <summary>
        /// 字段标识
        /// </summary>
        public string Id
        {
            get { return m_Id; }
            set { m_Id = value; }
        }

        private string m_FieldName;
        /// <summary>
        /// 字段名（内容表中的列名）
        /// </summary>
        public string FieldName
        {
            get { return m_FieldName; }
            set { m_FieldName = value; }
        }

        private string m_FieldAlias;
        /// <summary>
        /// 字段别名（显示给用户的名称）
        /// </summary>
        public string FieldAlias
        {
            get { return m_FieldAlias; }
            set { m_FieldAlias = value; }
        }

        private FieldType m_FieldType;
        /// <summary>
        /// 字段类型，决定录入时使用的字段控件
        /// </summary>
        public FieldType FieldType
        {
            get { return m_FieldType; }
            set { m_FieldType = value; }
        }

        /// <summary>
        /// Only the values 0 and 1 are described, but the setter accepts any int.
        /// </summary>
        private int m_FieldLevel;
        /// <summary>
        /// 字段级别：0 为系统字段，1 为自定义字段
        /// </summary>
        public int FieldLevel
        {
            get { return m_FieldLevel; }
            set { m_FieldLevel = value; }
        }

        /// <summary>
        /// Initialised to an empty collection, so a new instance can be read without a null check.
        /// The setter can still assign null.
        /// </summary>
        private Collection<string> m_Settings = new Collection<string>();
        /// <summary>
        /// 字段的设置，每种字段类型的含义不同
        /// </summary>
        public Collection<string> Settings
        {
            get { return m_Settings; }
            set { m_Settings = value; }
        }

        private string m_Description;
        /// <summary>
        /// 字段说明
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        private string m_Tips;
        /// <summary>
        /// 录入提示
        /// </summary>
        public string Tips
        {
            get { return m_Tips; }
            set { m_Tips = value; }
        }

        private string m_DefaultValue;
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue
        {
            get { return m_DefaultValue; }
            set { m_DefaultValue = value; }
        }

        private bool m_EnableNull;
        /// <summary>
        /// 是否必填
        /// </summary>
        public bool EnableNull
        {
            get { return m_EnableNull; }
            set { m_EnableNull = value; }
        }

        /// <summary>
        /// A plain integer; no comparison by it is defined in this class.
        /// </summary>
        private int m_OrderId;
        /// <summary>
        /// 排序
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        private bool m_Disabled;
        /// <summary>
        /// 是否禁用（禁用的字段不出现在录入表单中）
        /// </summary>
        public bool Disabled
        {
            get { return m_Disabled; }
            set { m_Disabled = value; }
        }

        private bool m_EnableShowOnSearchForm;
        /// <summary>
        /// 是否在搜索表单中显示
        /// </summary>
        public bool EnableShowOnSearchForm
        {
            get { return m_EnableShowOnSearchForm; }
            set { m_EnableShowOnSearchForm = value; }
        }

        /// <summary>
        /// This class only stores the flag and filters nothing itself.
        /// </summary>
        private bool m_EnableFilter;
        /// <summary>
        /// 是否过滤字段值中的危险代码
        /// </summary>
        public bool EnableFilter
        {
            get { return m_EnableFilter; }
            set { m_EnableFilter = value; }
        }

        #endregion

        /// <summary>
        /// 以 settings 的各项作为字段的设置
        /// </summary>
        public void CopyToSettings(Collection<string> settings)
        {
            // A new collection is created so the field does not share the caller's instance. A
            // later Add or Remove on the argument does not reach Settings: copying "a" and "b" and
            // then adding "c" to the argument still leaves two settings.
            m_Settings = new Collection<string>();
            // Copies the items in the argument's order, duplicates included. A null argument makes
            // the foreach throw NullReferenceException after m_Settings has already been reset to
            // empty.
            foreach (string setting in settings)
            {
                m_Settings.Add(setting);
            }
        }
    }
}
