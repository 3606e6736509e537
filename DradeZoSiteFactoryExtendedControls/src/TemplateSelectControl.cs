using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.ExtendedControls
{
    /// <summary>
    /// 模板选择控件：文本框保存模板文件的路径(相对模板目录)，按钮在新窗口打开模板列表选择。
    /// IsShowEdit为false时只显示路径，不能修改。
    /// </summary>
    [ToolboxData("<{0}:TemplateSelectControl runat=\"server\" />")]
    public class TemplateSelectControl : CompositeControl
    {
        private TextBox m_TxtTemplate;
        private HtmlInputButton m_BtnSelect;

        /// <summary>
        /// 模板文件路径
        /// </summary>
        public string Text
        {
            get { EnsureChildControls(); return m_TxtTemplate.Text; }
            set { EnsureChildControls(); m_TxtTemplate.Text = value; }
        }

        /// <summary>
        /// 是否可以修改(选择)模板
        /// </summary>
        [DefaultValue(true)]
        public bool IsShowEdit
        {
            get { return ViewState["IsShowEdit"] == null || (bool)ViewState["IsShowEdit"]; }
            set { ViewState["IsShowEdit"] = value; }
        }

        /// <summary>
        /// 是否由控件自己检查管理员修改模板设置的权限（OperateCode.SPD_SYS_TABPAGEEDIT），没有时不能修改；
        /// 为false时由页面设置IsShowEdit
        /// </summary>
        [DefaultValue(true)]
        public bool IsCheckRolePermissions
        {
            get { return ViewState["IsCheckRolePermissions"] == null || (bool)ViewState["IsCheckRolePermissions"]; }
            set { ViewState["IsCheckRolePermissions"] = value; }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Span; }
        }

        protected override void CreateChildControls()
        {
            Controls.Clear();
            m_TxtTemplate = new TextBox { ID = "TxtTemplate", Columns = 50 };
            m_BtnSelect = new HtmlInputButton { ID = "BtnSelect", Value = "选择模板" };
            Controls.Add(m_TxtTemplate);
            Controls.Add(m_BtnSelect);
        }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            EnsureChildControls();
            if (IsCheckRolePermissions && !RolePermissions.AccessCheck(OperateCode.SPD_SYS_TABPAGEEDIT))
            {
                IsShowEdit = false;
            }
            string url = ResolveUrl("~/" + SiteConfig.SiteOption.ManageDir + "/Accessories/ShowTemplates.aspx")
                + "?OpenerText=" + HttpUtility.UrlEncode(m_TxtTemplate.ClientID);
            m_BtnSelect.Attributes["onclick"] = SelectWindow.OpenScript(url);
            m_TxtTemplate.ReadOnly = !IsShowEdit;
            m_BtnSelect.Visible = IsShowEdit;
        }
    }
}
