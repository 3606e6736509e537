using System;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 查看内容页的签收选项卡：请求中 GeneralID 所指内容的签收记录（会员、签收状态、签收时间、IP）
    /// </summary>
    public class ContentSigin : BaseUserControl
    {
        protected System.Web.UI.WebControls.Repeater RptSigninLog;

        protected void Page_Load(object sender, EventArgs e)
        {
            RptSigninLog.DataSource = global::DradeZo.Contents.SigninLog.GetList(RequestInt32("GeneralID"));
            RptSigninLog.DataBind();
        }
    }
}
