/*
 * Admin page that, on first load with action d, deletes the work category given by the id query
 * value and then shows a success or error message.
 */
using System;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class WorkCategoryManage : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected HyperLink HypCategory;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string action = RequestStringToLower("action");
                if (action == "d")
                {
                    int workcategoryId = RequestInt32("id");
                    if (DradeZo.SiteFactory.Bll.Work.WorkCategory.Delete(workcategoryId))
                    {
                        // The left frame is reloaded so the deleted category drops out of the tree
                        // before the success message is shown.
                        Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                        WriteSuccessMsg("删除类别成功！", "WorkCategoryManage.aspx");
                    }
                    else
                        WriteErrMsg("删除类别失败！");
                }
            }
        }
    }
}
