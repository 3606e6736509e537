/*
 * Deletes a work category when first requested with action "d" (the same code the tree's delete
 * menu item passes) and the category's "id". On success it reloads the left tree frame and shows a
 * message linking back to this page; on failure it shows an error. Postbacks and other actions do
 * nothing here.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Admin;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class WorkCategoryManage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                string action = RequestStringToLower("action");
                if (action == "d")
                {
                    int id = RequestInt32("id");
                         
                    if (WorkCategory.Delete(id))
                    {
                        Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                        WriteSuccessMsg("删除类别成功！", "WorkCategoryManage.aspx");
                    }
                    else
                    {
                        WriteErrMsg("删除类别失败！");
                    }

                }
                
            }
        }
    }
}
