using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 选择控件：文本框显示选中的名称，隐藏域保存它的键值，按钮在新窗口打开选择页(FileUrl)。
    /// 选择页由OpenerText、OpenerKey得到两者的ID，选中后写回并关闭自己。
    /// </summary>
    [ToolboxData("<{0}:CrmSelectControl runat=\"server\" />"), ValidationProperty("Text")]
    public class CrmSelectControl : CompositeControl
    {
        private TextBox m_TxtText;
        private HiddenField m_HdnDataKey;
        private HtmlInputButton m_BtnSelect;

        /// <summary>
        /// 选中的名称
        /// </summary>
        public string Text
        {
            get { EnsureChildControls(); return m_TxtText.Text; }
            set { EnsureChildControls(); m_TxtText.Text = value; }
        }

        /// <summary>
        /// 选中项的键值
        /// </summary>
        public string DataKey
        {
            get { EnsureChildControls(); return m_HdnDataKey.Value; }
            set { EnsureChildControls(); m_HdnDataKey.Value = value; }
        }

        /// <summary>
        /// 选择页的地址
        /// </summary>
        [UrlProperty, DefaultValue("")]
        public string FileUrl
        {
            get { return (string)ViewState["FileUrl"] ?? string.Empty; }
            set { ViewState["FileUrl"] = value; }
        }

        /// <summary>
        /// 附加在选择页地址后的参数，如 "DefaultValue=abc"
        /// </summary>
        [DefaultValue("")]
        public string UrlArgs
        {
            get { return (string)ViewState["UrlArgs"] ?? string.Empty; }
            set { ViewState["UrlArgs"] = value; }
        }

        /// <summary>
        /// 选择按钮是否可用
        /// </summary>
        [DefaultValue(true)]
        public bool ButtonEnabled
        {
            get { return ViewState["ButtonEnabled"] == null || (bool)ViewState["ButtonEnabled"]; }
            set { ViewState["ButtonEnabled"] = value; }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Span; }
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            m_TxtText = new TextBox { ID = "TxtText" };
            // 名称由选择页写入，不能手工输入
            m_TxtText.Attributes["readonly"] = "readonly";
            m_HdnDataKey = new HiddenField { ID = "HdnDataKey" };
            m_BtnSelect = new HtmlInputButton { ID = "BtnSelect", Value = "选择..." };
            Controls.Add(m_TxtText);
            Controls.Add(m_HdnDataKey);
            Controls.Add(m_BtnSelect);
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            EnsureChildControls();
            string url = string.IsNullOrEmpty(FileUrl) ? string.Empty : ResolveUrl(FileUrl);
            url += (url.IndexOf('?') >= 0 ? "&" : "?") + "OpenerText=" + HttpUtility.UrlEncode(m_TxtText.ClientID)
                + "&OpenerKey=" + HttpUtility.UrlEncode(m_HdnDataKey.ClientID);
            if (!string.IsNullOrEmpty(UrlArgs))
            {
                url += "&" + UrlArgs;
            }
            m_BtnSelect.Attributes["onclick"] = SelectWindow.OpenScript(url);
            m_BtnSelect.Disabled = !ButtonEnabled || !IsEnabled;
        }
    }

    /// <summary>
    /// 选择控件打开选择窗口的脚本
    /// </summary>
    internal static class SelectWindow
    {
        public static string OpenScript(string url)
        {
            return "window.open('" + HttpUtility.JavaScriptStringEncode(url) + "','_blank','width=640,height=480,resizable=yes,scrollbars=yes');return false;";
        }
    }
}
