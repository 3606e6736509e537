/*
 * Hosts a single model field control for a submission page rendered by the template engine; it
 * adds no logic of its own.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace DradeZo.SiteFactory.WebSite.Controls.FieldControl
{
    /// <summary>
    /// 模板引擎中投稿页面的字段自定义控件
    /// </summary>
    public class WorkViewTemplateControl : UserControl
    {
        /// <summary>
        /// 字段控件
        /// </summary>
        protected global::DradeZo.SiteFactory.ModelControls.FieldControl Field;

        /// <summary>
        /// Has no load-time work; the control only exposes Field.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        { }
    }
}
