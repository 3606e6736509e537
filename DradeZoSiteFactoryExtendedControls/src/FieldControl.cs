using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Web.Hosting;
using System.Web.UI;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 模型字段的宿主：按字段类型(ControlType)加载 Controls/FieldControl 下的字段控件(BaseFieldControl，ID 为 DradeZo2007)，
    /// 把字段的设置、必填和说明交给它，Value 读写它的字段值。字段的属性保存在视图状态中，回发时以同一类型重新加载字段控件。
    /// </summary>
    [ToolboxData("<{0}:FieldControl ID=\"Field\" runat=\"server\" />")]
    public class FieldControl : Control, INamingContainer
    {
        private const string FieldControlId = "DradeZo2007";

        /// <summary>
        /// 字段类型与其他名称的字段控件的对应；其余类型用与类型同名或类型名加 Type 的控件
        /// </summary>
        private static readonly Dictionary<FieldType, string> s_ControlNames = new Dictionary<FieldType, string>
        {
            { FieldType.SingleLine, "TextType" },
            { FieldType.Char, "TextType" },
            { FieldType.TxtArea, "ContentType" },
            { FieldType.Image, "PictureType" },
            { FieldType.ArticlePicChoose, "PictureType" },
            { FieldType.AttachmentType, "FileType" },
            { FieldType.FlashImage, "FileType" },
            { FieldType.ImageArray, "MultiplePhotoType" },
            { FieldType.MultPhoto, "MultiplePhotoType" },
            { FieldType.PhotoSetG, "MultiplePhotoType" },
            { FieldType.SiteRegion, "RegionType" }
        };

        private BaseFieldControl m_Field;
        private string m_Value;

        /// <summary>
        /// 字段类型，决定加载的字段控件
        /// </summary>
        [DefaultValue(FieldType.Num)]
        public FieldType ControlType
        {
            get { return ViewState["ControlType"] == null ? FieldType.Num : (FieldType)ViewState["ControlType"]; }
            set
            {
                if (ViewState["ControlType"] != null && (FieldType)ViewState["ControlType"] == value)
                {
                    return;
                }
                ViewState["ControlType"] = value;
                if (m_Field != null)
                {
                    Controls.Remove(m_Field);
                    m_Field = null;
                }
                LoadField();
            }
        }

        /// <summary>
        /// 字段名
        /// </summary>
        [DefaultValue("")]
        public string FieldName
        {
            get { return (string)ViewState["FieldName"] ?? string.Empty; }
            set { ViewState["FieldName"] = value; }
        }

        /// <summary>
        /// 字段别名
        /// </summary>
        [DefaultValue("")]
        public string FieldAlias
        {
            get { return (string)ViewState["FieldAlias"] ?? string.Empty; }
            set { ViewState["FieldAlias"] = value; }
        }

        /// <summary>
        /// 录入提示
        /// </summary>
        [DefaultValue("")]
        public string Tips
        {
            get { return (string)ViewState["Tips"] ?? string.Empty; }
            set { ViewState["Tips"] = value; }
        }

        /// <summary>
        /// 字段级别：0 为系统字段，1 为自定义字段
        /// </summary>
        [DefaultValue(0)]
        public int FieldLevel
        {
            get { return ViewState["FieldLevel"] == null ? 0 : (int)ViewState["FieldLevel"]; }
            set { ViewState["FieldLevel"] = value; }
        }

        /// <summary>
        /// 字段的设置，交给字段控件
        /// </summary>
        [Browsable(false)]
        public Collection<string> Settings
        {
            get { return ViewState["Settings"] as Collection<string> ?? new Collection<string>(); }
            set
            {
                ViewState["Settings"] = value;
                if (m_Field != null)
                {
                    m_Field.Settings = Settings;
                }
            }
        }

        /// <summary>
        /// 是否必填，交给字段控件
        /// </summary>
        [DefaultValue(false)]
        public bool EnableNull
        {
            get { return ViewState["EnableNull"] is bool && (bool)ViewState["EnableNull"]; }
            set
            {
                ViewState["EnableNull"] = value;
                if (m_Field != null)
                {
                    m_Field.EnableNull = value;
                }
            }
        }

        /// <summary>
        /// 字段说明，交给字段控件
        /// </summary>
        [DefaultValue("")]
        public string Description
        {
            get { return (string)ViewState["Description"] ?? string.Empty; }
            set
            {
                ViewState["Description"] = value;
                if (m_Field != null)
                {
                    m_Field.Description = value;
                }
            }
        }

        /// <summary>
        /// 是否在后台管理中使用，交给字段控件；未设置时看所在页面是否为后台页面
        /// </summary>
        public bool IsAdminManage
        {
            get { return ViewState["IsAdminManage"] is bool ? (bool)ViewState["IsAdminManage"] : Page is AdminPage; }
            set
            {
                ViewState["IsAdminManage"] = value;
                if (m_Field != null)
                {
                    m_Field.IsAdminManage = value;
                }
            }
        }

        /// <summary>
        /// 字段值：字段控件的 FieldValue；字段控件加载之前设置的值在加载时交给它
        /// </summary>
        [Browsable(false)]
        public string Value
        {
            get { return m_Field != null ? m_Field.FieldValue : m_Value ?? string.Empty; }
            set
            {
                m_Value = value;
                if (m_Field != null)
                {
                    m_Field.FieldValue = value;
                }
            }
        }

        protected override void OnInit(System.EventArgs e)
        {
            base.OnInit(e);
            LoadField();
        }

        protected override void LoadViewState(object savedState)
        {
            base.LoadViewState(savedState);
            LoadField();
        }

        /// <summary>
        /// 在控件进入页面并且有了字段类型时，加载该类型的字段控件，先交给它设置再加入控件树(它的 Page_Load 读取设置)
        /// </summary>
        private void LoadField()
        {
            if (m_Field != null || Page == null || ViewState["ControlType"] == null)
            {
                return;
            }
            string path = GetControlPath(ControlType);
            if (path == null)
            {
                return;
            }
            m_Field = (BaseFieldControl)Page.LoadControl(path);
            m_Field.ID = FieldControlId;
            m_Field.Settings = Settings;
            m_Field.EnableNull = EnableNull;
            m_Field.Description = Description;
            m_Field.FieldAlias = FieldAlias;
            if (ViewState["IsAdminManage"] is bool)
            {
                m_Field.IsAdminManage = IsAdminManage;
            }
            if (m_Value != null)
            {
                m_Field.FieldValue = m_Value;
            }
            Controls.Add(m_Field);
        }

        /// <summary>
        /// 字段类型的字段控件的虚拟路径，没有这样的控件时为 null
        /// </summary>
        private static string GetControlPath(FieldType fieldType)
        {
            string mapped;
            var names = new List<string>();
            if (s_ControlNames.TryGetValue(fieldType, out mapped))
            {
                names.Add(mapped);
            }
            names.Add(fieldType.ToString());
            names.Add(fieldType + "Type");
            foreach (string name in names)
            {
                string path = "~/Controls/FieldControl/" + name + ".ascx";
                if (HostingEnvironment.VirtualPathProvider.FileExists(path))
                {
                    return path;
                }
            }
            return null;
        }
    }
}
