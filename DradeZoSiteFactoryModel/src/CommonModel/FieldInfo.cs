using System.Collections.ObjectModel;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.CommonModel
{
    /// <summary>
    /// 模型字段
    /// </summary>
    public class FieldInfo
    {
        #region 属性

        private string m_Id;
        /// <summary>
        /// 字段标识，标签和模板里用它取字段值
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

        private int m_FieldLevel;
        /// <summary>
        /// 字段级别：0 为系统字段，1 为自定义字段
        /// </summary>
        public int FieldLevel
        {
            get { return m_FieldLevel; }
            set { m_FieldLevel = value; }
        }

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

        private int m_OrderId;
        /// <summary>
        /// 排序ID
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        #endregion

        /// <summary>
        /// 用给定的设置替换字段的设置
        /// </summary>
        public void CopyToSettings(Collection<string> settings)
        {
            m_Settings.Clear();
            foreach (string setting in settings)
            {
                m_Settings.Add(setting);
            }
        }
    }
}
