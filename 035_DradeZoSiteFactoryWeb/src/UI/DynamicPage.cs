using System;
using System.IO;
using System.Web;
using System.Web.UI;

namespace DradeZo.SiteFactory.Web.UI
{
    /// <summary>
    /// 前台动态页的基类：页面模板、会员提示页，以及页面的刷新检查。
    /// </summary>
    public class DynamicPage : BasePage
    {
        private string m_TemplatePath;
        private string m_TemplateContent;

        /// <summary>
        /// 回发是一次刷新（重复提交）时在页面加载前触发
        /// </summary>
        public event EventHandler Refreshed;

        #region 属性

        /// <summary>
        /// 页面文件名（不带扩展名），如 "ShowError"
        /// </summary>
        protected virtual string PageFileName
        {
            get { return Path.GetFileNameWithoutExtension(Request.FilePath); }
        }

        /// <summary>
        /// 页面的模板路径
        /// </summary>
        public string TemplatePath
        {
            get { return m_TemplatePath; }
            set { m_TemplatePath = value; }
        }

        /// <summary>
        /// 由模板生成的页面内容；不为空时代替页面自身的输出
        /// </summary>
        public string TemplateContent
        {
            get { return m_TemplateContent; }
            set { m_TemplateContent = value; }
        }

        /// <summary>
        /// 应用相对的页面地址，有 Action 参数时加上 "?action=操作"，如 "~/User/Info/Favorite.aspx?action=delete"
        /// </summary>
        public string AppRelativePageurlWithAction
        {
            get
            {
                string action = RequestString("Action");
                return Request.AppRelativeCurrentExecutionFilePath + (string.IsNullOrEmpty(action) ? string.Empty : "?action=" + action);
            }
        }

        #endregion

        /// <summary>
        /// 生成页面模板内容（TemplateContent）；基类不使用模板，页面输出自身的标记
        /// </summary>
        protected virtual void InitializeTemplate()
        {
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            InitializeTemplate();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (IsPostBack && Refreshed != null && DradeZo.Web.HttpModule.RefreshAction.IsRefresh(Context))
            {
                Refreshed(this, EventArgs.Empty);
            }
            base.OnLoad(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Refreshed != null)
            {
                DradeZo.Web.HttpModule.RefreshAction.RegisterRefreshTicket(this);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(m_TemplateContent))
            {
                base.Render(writer);
            }
            else
            {
                writer.Write(m_TemplateContent);
            }
        }

        #region 会员提示和转向

        /// <summary>
        /// 在会员提示页显示错误信息
        /// </summary>
        public static void WriteUserErrMsg(string errorMessage)
        {
            WriteUserErrMsg(errorMessage, string.Empty);
        }

        /// <summary>
        /// 在会员提示页（ShowError.aspx?Action=User）显示错误信息和返回链接
        /// </summary>
        public static void WriteUserErrMsg(string errorMessage, string returnurl)
        {
            TransferMessage(ShowErrorPage + "?Action=User", "ErrorMessage", errorMessage, returnurl, null, null);
        }

        /// <summary>
        /// 在会员提示页（ShowSuccess.aspx?Action=User）显示成功信息和返回链接
        /// </summary>
        public static void WriteUserSuccessMsg(string successMessage, string returnurl)
        {
            TransferMessage(ShowSuccessPage + "?Action=User", "SuccessMessage", successMessage, returnurl, null, null);
        }

        /// <summary>
        /// 带语言参数转向（见 AppendUrl）
        /// </summary>
        public static void DynamicResponseRedirect(string url)
        {
            ResponseRedirect(AppendUrl(url));
        }

        #endregion
    }
}
