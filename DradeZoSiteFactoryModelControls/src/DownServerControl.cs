using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.ModelControls
{
    /// <summary>
    /// 下载服务器输入框
    /// </summary>
    [ToolboxData("<{0}:DownServerControl runat=\"server\" />")]
    public class DownServerControl : TextBox
    {
        /// <summary>
        /// 是否在后台管理中使用
        /// </summary>
        [DefaultValue(false)]
        public bool IsAdminManage
        {
            get { return ViewState["IsAdminManage"] != null && (bool)ViewState["IsAdminManage"]; }
            set { ViewState["IsAdminManage"] = value; }
        }
    }
}
