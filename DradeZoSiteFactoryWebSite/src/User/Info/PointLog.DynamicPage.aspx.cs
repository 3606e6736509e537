/*
 * Checks the signed-in user's purview against one CheckCode value and writes a localized error
 * message if the check fails. On a first request it then sets the page title and fills the
 * SystemPointLog control's search settings, using the user's own name as keyword.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;

 
namespace DradeZo.SiteFactory.WebSite.User.Info
{
    public partial class PointLog : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            UserPurviewInfo currentUserPurview = PEContext.Current.User.PurviewInfo;
            if (!UserPermissions.CheckPurview(CheckCode.会员查看积分记录, currentUserPurview))
            {
                WriteErrMsg(GetGlobalDynamicPage("User_Info_PointLog_ErrorPurview"));
            }
            if (!IsPostBack)
            {
                Page.Title =
                    GetGlobalDynamicPage("User_Info_PointLog_Page");
                // These search values are assigned only on a first load, so a postback leaves
                // whatever the control holds by then.
                SystemPointLog.SearchType = 10;
                SystemPointLog.Field = 1;
                SystemPointLog.Keyword = PEContext.Current.User.UserName;
            }
        }
    }
}
