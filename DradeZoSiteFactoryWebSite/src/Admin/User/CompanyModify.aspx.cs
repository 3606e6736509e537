/*
 * Admin page for editing a company. The first load passes the query's CompanyID to the company
 * control. Saving rejects a name that is already in use, then writes the control's company data.
 */
using System;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
	
    public partial class CompanyModify : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Page.IsPostBack == false)
            {
                Company1.CompanyId = RequestInt32("CompanyID"); ;
            }
        }

        // 保存
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            // When validation fails, nothing is saved and no message is written.
            if (IsValid)
            {
                if (Bll.Crm.Company.Exists(Company1.CompanyId, Company1.CompanyName))
                {
                    WriteErrMsg("企业名称已被使用，请重新输入！");
                    return;
                }

                // The boolean result picks between the success message, which names
                // CompanyManage.aspx as its target, and the error message.
                bool re = Bll.Crm.Company.Update(Company1.CompanyInfo);
                if (re)
                {
                    WriteSuccessMsg("企业信息修改成功！", "CompanyManage.aspx");
                }
                else
                    WriteErrMsg("企业信息修改失败，请认真检查！");
            }
        }
    }
}
