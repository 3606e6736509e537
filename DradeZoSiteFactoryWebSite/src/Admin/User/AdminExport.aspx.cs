/*
 * Lists administrators in a pageable DataList so one or several can be picked. The query string
 * sets the client callback name in JsFunctionName, which defaults to "SelectAdmin", and
 * SelectionMode, whose value "multiple" shows the multi-select panel. The Action parameter decides
 * which business call fetches the rows. The first load, a page change and a search all run the
 * same bind, which reads the pager's current index and the keyword box at that moment.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using System.Collections.Generic;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.User
{
    public class AdminList : AdminPage
    {
        protected string m_JsFunctionName;
        protected bool m_Multiple;
        protected HtmlForm form1;
        protected Panel PnlMulitSelect;
        protected TextBox TxtKeyWord;
        protected Button BtnSearch;
        protected DataList DlstAdmin;
        protected AspNetPager Pager;

        protected void Page_Load(object sender, EventArgs e)
        {
            m_JsFunctionName = BasePage.RequestString("JsFunctionName", "SelectAdmin");
            // Because the value is lowercased first, "Multiple" or "MULTIPLE" also turn on
            // multi-select.
            m_Multiple = !string.IsNullOrEmpty(BasePage.RequestStringToLower("SelectionMode")) &&
                         BasePage.RequestStringToLower("SelectionMode") == "multiple";

            // Only the first request binds here; on postbacks the pager and search handlers
            // rebind.
            if (!Page.IsPostBack)
            {
                DlstAdminBind();
                Pager.PageSize = 50;
                PnlMulitSelect.Visible = m_Multiple;
            }
        }

        private void DlstAdminBind()
        {
            IList<AdministratorInfo> list = new List<AdministratorInfo>();
            switch (BasePage.RequestStringToLower("Action"))
            {
                    //添加功能管理员专用
                case "functionary":
                    // The pager index is 1-based, so the start row is (CurrentPageIndex - 1) *
                    // PageSize; page 3 with 50 rows per page starts at row 100.
                    list = Administrators.AdminList((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize,
                                                    2, TxtKeyWord.Text.Trim());
                    break;
                case "scprincipal":
                    list = Administrators.AdminList((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize,
                                                    3, TxtKeyWord.Text.Trim());
                    break;
                default:
                    list = Administrators.GetAdminList((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize,
                                                       TxtKeyWord.Text.Trim());
                    break;
            }
            DlstAdmin.DataSource = list;
            // The record count comes from GetTotalOfAdmin, which is called without the action or
            // the keyword.
            Pager.RecordCount = Administrators.GetTotalOfAdmin();
            DlstAdmin.DataBind();
        }

        protected void Pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // The new index is stored before binding, because DlstAdminBind computes the start row
            // from it.
            Pager.CurrentPageIndex = e.NewPageIndex;
            DlstAdminBind();
        }

        protected void BtnSearch_Click(object sender, EventArgs e)
        {
            // Keeps the current page index and filters with the trimmed TxtKeyWord text.
            DlstAdminBind();
        }
    }
}
