using System;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Xml;
using DradeZo.SiteFactory.Bll.Templates;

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
        /// 页面的模板路径；没有设置时为前台模板列表中按页面文件名（PageFileName）配置的模板
        /// </summary>
        public string TemplatePath
        {
            get { return string.IsNullOrEmpty(m_TemplatePath) ? GetDynamicConfigTemplatePath(PageFileName) : m_TemplatePath; }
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

        /// <summary>
        /// 前台模板列表（Template.TemplateList）中为动态页面 dynamicPageName 配置的模板路径：
        /// 当前界面语言的列表，没有这一语言时为 zh-cn 的列表；键不区分大小写，没有配置时为空字符串
        /// </summary>
        public static string GetDynamicConfigTemplatePath(string dynamicPageName)
        {
            XmlDocument templateList = Template.TemplateList();
            string culture = Thread.CurrentThread.CurrentUICulture.Name.ToLowerInvariant();
            XmlNode cultureList = (culture.Length == 0 ? null : templateList.SelectSingleNode("FrontTemplateList/" + culture))
                ?? templateList.SelectSingleNode("FrontTemplateList/zh-cn");
            if (cultureList != null && !string.IsNullOrEmpty(dynamicPageName))
            {
                foreach (XmlNode node in cultureList.SelectNodes("FrontTemplate"))
                {
                    if (string.Compare(node.Attributes["Key"].Value, dynamicPageName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return node.Attributes["Value"].Value;
                    }
                }
            }
            return string.Empty;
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
