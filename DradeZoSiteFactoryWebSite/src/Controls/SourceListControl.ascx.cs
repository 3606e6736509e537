using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 来源列表：已审核的来源，固顶的和常用的在前；点选一个来源即以它作为对话框的返回值
    /// </summary>
    public class SourceListControl : BaseUserControl
    {
        protected Repeater RptSource;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                RptSource.DataSource = Source.GetStrArraySource(100).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
                RptSource.DataBind();
            }
        }
    }
}
