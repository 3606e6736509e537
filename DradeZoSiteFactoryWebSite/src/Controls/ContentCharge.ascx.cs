using System;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Controls
{
    /// <summary>
    /// 查看内容页的收费选项卡：请求中 GeneralID 所指内容的阅读权限与收费设置
    /// </summary>
    public class ContentCharge : BaseUserControl
    {
        protected System.Web.UI.WebControls.Label LblPermissionType;
        protected System.Web.UI.WebControls.Label LblInfoPoint;

        protected void Page_Load(object sender, EventArgs e)
        {
            ContentPermissionInfo info = PermissionContent.GetContentPermissionInfoById(RequestInt32("GeneralID"));
            int permissionType = info == null ? 0 : info.PermissionType;
            LblPermissionType.Text = permissionType == 0 ? "继承栏目权限" : permissionType == 1 ? "所有会员" : "指定会员组：" + info.ArrGroupId;
            LblInfoPoint.Text = info == null ? "0" : info.InfoPoint.ToString();
        }
    }
}
