/*
 * Code-behind for the admin company list page. It declares the keyword box, search button, grid
 * and data source, and its Page_Load does nothing.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    using DradeZo.SiteFactory.Model.Crm;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class CompanyList : AdminPage
    {
        protected string inputControl;
        protected string hiddenControl;
        protected HtmlForm form1;
        protected TextBox TxtKeyWord;
        protected Button BtnSearch;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvCompanyList;
        protected ObjectDataSource OdsCompanyListt;

        /// <summary>
        /// Left empty, so searching and paging are handled by the declared controls.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
