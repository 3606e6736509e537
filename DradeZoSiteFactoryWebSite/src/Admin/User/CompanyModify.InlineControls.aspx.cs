/*
 * Edits an existing company. On the first request the CompanyID query value is handed to the
 * company control. The save button checks Company.Exists for the id and name before calling
 * Update, and it reports success or failure.
 */
using System;
using System.Web;
using System.Web.UI;
using DradeZo.SiteFactory.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public class CompanyModify : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.ScriptManager ScriptManager1;
        protected DradeZo.SiteFactory.WebSite.Controls.CompanyControl Company1;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton BtnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The id is set only on the first request; postbacks keep whatever the control already
            // holds.
            if (!IsPostBack)
            {
                Company1.CompanyId = RequestInt32("CompanyID");
            }
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                // A match from Exists stops the save with an error before Update runs.
                if (DradeZo.SiteFactory.Bll.Crm.Company.Exists(Company1.CompanyId, Company1.CompanyName))
                {
                    WriteErrMsg("企业名称已被使用，请重新输入！");
                    return;
                }
                //如果修改成功
                if (DradeZo.SiteFactory.Bll.Crm.Company.Update(Company1.CompanyInfo))
                {
                    // On success, the message sends the admin back to CompanyManage.aspx.
                    WriteSuccessMsg("企业信息修改成功！", "CompanyManage.aspx");
                }
                else
                {
                    WriteErrMsg("企业信息修改失败，请认真检查！");
                }
            }
        }
    }
}
