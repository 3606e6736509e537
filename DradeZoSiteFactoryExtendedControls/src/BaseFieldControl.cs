using System.Collections.ObjectModel;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 模型字段控件（Controls/FieldControl 下的 *.ascx）的基类：字段的值、设置和校验选项。
    /// 这些值保存在视图状态中，所以首次加载时给出的值在回发后仍在。
    /// </summary>
    public class BaseFieldControl : BaseUserControl
    {
        /// <summary>
        /// 字段值；控件在回发时把输入写入它，显示时从它读取
        /// </summary>
        public virtual string FieldValue
        {
            get { return ViewState["FieldValue"] as string ?? string.Empty; }
            set { ViewState["FieldValue"] = value; }
        }

        /// <summary>
        /// 字段的设置，每种字段类型的含义不同（如 Settings[0] 是文本框的宽度）
        /// </summary>
        public Collection<string> Settings
        {
            get
            {
                Collection<string> settings = ViewState["Settings"] as Collection<string>;
                if (settings == null)
                {
                    settings = new Collection<string>();
                    ViewState["Settings"] = settings;
                }
                return settings;
            }
            set { ViewState["Settings"] = value; }
        }

        /// <summary>
        /// 是否必填（控件显示它的必填校验）
        /// </summary>
        public bool EnableNull
        {
            get { return ViewState["EnableNull"] is bool && (bool)ViewState["EnableNull"]; }
            set { ViewState["EnableNull"] = value; }
        }

        /// <summary>
        /// 字段是否禁用
        /// </summary>
        public bool Disabled
        {
            get { return ViewState["Disabled"] is bool && (bool)ViewState["Disabled"]; }
            set { ViewState["Disabled"] = value; }
        }

        /// <summary>
        /// 是否在后台管理中使用；未设置时看所在页面是否为后台页面（AdminPage）
        /// </summary>
        public new bool IsAdminManage
        {
            get { return ViewState["IsAdminManage"] is bool ? (bool)ViewState["IsAdminManage"] : base.IsAdminManage; }
            set { ViewState["IsAdminManage"] = value; }
        }

        /// <summary>
        /// 字段的别名（显示的名称）
        /// </summary>
        public string FieldAlias
        {
            get { return ViewState["FieldAlias"] as string ?? string.Empty; }
            set { ViewState["FieldAlias"] = value; }
        }

        /// <summary>
        /// 字段的说明
        /// </summary>
        public string Description
        {
            get { return ViewState["Description"] as string ?? string.Empty; }
            set { ViewState["Description"] = value; }
        }
    }
}
