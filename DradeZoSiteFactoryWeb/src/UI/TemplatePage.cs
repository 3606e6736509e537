using System;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.TemplateEngine.Model;

namespace DradeZo.SiteFactory.Web.UI
{
    /// <summary>
    /// 由模板生成的前台页面的基类：页面在 OnInitTemplatePage 中检查参数、设置输出，在 OnInitTemplateInfo
    /// 中给出模板信息（TemplateInfo）；模板解析（TemplateTransform.GetHtml）的结果就是页面的输出。
    /// </summary>
    public class TemplatePage : DynamicPage
    {
        private TemplateInfo m_TemplateInfo;

        /// <summary>
        /// 要解析的模板信息；为空时页面输出自身的标记
        /// </summary>
        public TemplateInfo TemplateInfo
        {
            get { return m_TemplateInfo; }
            set { m_TemplateInfo = value; }
        }

        /// <summary>
        /// 初始化页面：检查请求参数和权限，设置输出的类型等
        /// </summary>
        public virtual void OnInitTemplatePage(EventArgs e)
        {
        }

        /// <summary>
        /// 初始化模板信息（TemplateInfo）
        /// </summary>
        public virtual void OnInitTemplateInfo(EventArgs e)
        {
        }

        /// <summary>
        /// 要求会员已登录：没有登录时显示 message
        /// </summary>
        protected void CheckIsAuthenticated(string message)
        {
            if (!PEContext.Current.User.Identity.IsAuthenticated)
            {
                WriteErrMsg(message);
            }
        }

        /// <summary>
        /// 依次初始化页面和模板信息，再把模板解析为页面的内容
        /// </summary>
        protected override void InitializeTemplate()
        {
            OnInitTemplatePage(EventArgs.Empty);
            OnInitTemplateInfo(EventArgs.Empty);
            if (m_TemplateInfo != null)
            {
                TemplateContent = TemplateTransform.GetHtml(m_TemplateInfo);
            }
        }
    }
}
