/*
 * An admin list of contacts, with three tabs (all, main, other) that filter the grid. The chosen
 * tab is kept in HdnType and remembered per admin in a cookie, so the next visit opens on it. A
 * keyword from a simple search, or a serialized DataTable from a complex search, is kept in
 * HdnKeyword. Contacts are deleted one at a time through the grid's "Del" command or in bulk
 * through BtnDelete, and both paths go through DelContacter. Rows get an enabled modify link only
 * for the contact's owner or a super admin, when the "modify own" permission is held.
 */
using System;
using System.Web;
using System.Data;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.ExtendedControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class ContacterManage : AdminPage
    {
        /// <summary>
        /// Cookie name for the remembered tab. It is built in Page_Load from the admin name, so it
        /// must be set before BindContacter runs.
        /// </summary>
        private string m_AdminShowType;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ExtendedLiteral LitAllContacter;
        protected LinkButton LinkAll;
        protected ExtendedLiteral LitMainConteacter;
        protected LinkButton LinkMain;
        protected ExtendedLiteral LitOtherConteacter;
        protected LinkButton LinkOther;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvContacter;
        protected HiddenField HdnType;
        protected ObjectDataSource OdsContacter;
        protected HiddenField HdnKeyword;
        protected ExtendedButton BtnDelete;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Prefixing with the admin name gives each admin a separate cookie, e.g.
            // "alice_ContacterManage_ShowType".
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_ContacterManage_ShowType";

            int type = RequestInt32("SearchType");
            // SearchType 100 marks a complex search. Its criteria come as a DataTable, which is
            // serialized to a string so that a hidden field can hold it.
            if (type == 100)
            {
                // HttpContext.Items lasts only for the current request. If no table was put there,
                // HdnKeyword keeps the value it already had.
                if (HttpContext.Current.Items["ComplexSearchDataTable"] != null)
                {
                    DataTable dt = (DataTable)HttpContext.Current.Items["ComplexSearchDataTable"];
                    Serialize<DataTable> se = new Serialize<DataTable>();
                    HdnKeyword.Value = se.SerializeField(dt);
                }
            }
            else
            {
                //执行简单查询返回的查询关键字
                HdnKeyword.Value = RequestString("KeyWord", "");
            }

            // The tab is restored only on the first load. On postbacks the tab state comes from
            // the controls and from ShowBookmarks.
            if (!Page.IsPostBack)
            {
                //显示cookies保存的状态
                HttpCookie cookie = Request.Cookies[m_AdminShowType];
                if (cookie != null)
                {
                    // The cookie value is converted with CLng and goes through BindContacter,
                    // which also writes the cookie back and rebinds the grid.
                    BindContacter(DataConverter.CLng(cookie.Value));
                }
                else
                {
                    // With no cookie the "all" tab is marked, but the grid is not explicitly
                    // rebound here.
                    LitAllContacter.Text = "id=\"current\"";
                }
            }

        }
        /// <summary>
        /// Handler shared by the tab links. Each link's CommandArgument carries the tab code passed
        /// to BindContacter.
        /// </summary>
        protected void ShowBookmarks(object sender, System.EventArgs e)
        {
            LinkButton btn = (LinkButton)sender;
            BindContacter(DataConverter.CLng(btn.CommandArgument));
        }

        /// <summary>
        /// Marks the chosen tab, records it in HdnType and the cookie, and rebinds from the first
        /// page. Code 0 marks "all", 3 marks "main" and 4 marks "other". Any other code marks no
        /// tab but is still stored.
        /// </summary>
        private void BindContacter(int argument)
        {
            // All three literals are cleared first, so that only one tab carries id="current".
            LitAllContacter.Text = string.Empty;
            LitMainConteacter.Text = string.Empty;
            LitOtherConteacter.Text = string.Empty;
            string id = "id=\"current\"";
            switch (argument)
            {
                case 0:
                    LitAllContacter.Text = id;
                    break;
                case 3:
                    LitMainConteacter.Text = id;
                    break;
                case 4:
                    LitOtherConteacter.Text = id;
                    break;
                default:
                    break;
            }
            HdnType.Value = argument.ToString();

            // No Expires is set on the cookie, so the browser keeps it only for the session.
            HttpCookie cookie = Request.Cookies[m_AdminShowType];
            if (cookie == null)
            {
                cookie = new HttpCookie(m_AdminShowType, argument.ToString());
            }
            else
            {
                cookie.Value = argument.ToString();
            }
            Response.Cookies.Add(cookie);

            // The page index goes back to 0 before binding, so a switch to a shorter filtered list
            // does not land past its last page.
            EgvContacter.PageIndex = 0;
            EgvContacter.DataBind();
        }
        protected void EgvContacter_RowCommand(object sender, CommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Del":
                    DelContacter(e.CommandArgument.ToString());
                    break;
            }
        }
        /// <summary>
        /// idList is handed to Contacter.Delete unchanged. It is a single id from the row command
        /// or the grid's selection list from BtnDelete. On success the message leads back to this
        /// page.
        /// </summary>
        private void DelContacter(string idList)
        {
            if (Contacter.Delete(idList))
            {
                WriteSuccessMsg("删除联系人成功", "ContacterManage.aspx");
            }
            else
            {
                WriteErrMsg("删除失败");
            }
        }
        /// <summary>
        /// Runs only when the admin holds the "modify own" permission. Without it, the ModifyOwn
        /// anchor keeps the state set in the markup.
        /// </summary>
        protected void EgvContacter_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (m_ContacterModifyOwn)//只能修改自己的信息
            {
                ContacterInfo cont = new ContacterInfo();
                cont = (ContacterInfo)e.Row.DataItem;

                if (e.Row.RowType == DataControlRowType.DataRow)
                {
                    // Super admins may modify any contact; others may modify only contacts whose
                    // Owner equals their admin name.
                    if (PEContext.Current.Admin.IsSuperAdmin || cont.Owner == PEContext.Current.Admin.AdminName)
                    {
                        ExtendedAnchor Modify = (ExtendedAnchor)e.Row.FindControl("ModifyOwn");
                        Modify.Disabled = false;
                    }
                    
                }
            }
        }

        /// <summary>
        /// The field initializer runs when the page object is created, before any event handler, so
        /// RowDataBound can read it.
        /// </summary>
        protected bool m_ContacterModifyOwn = RolePermissions.AccessCheck(OperateCode.门户_客户管理_联系人_修改自己用户的信息);
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder("");
            sb = EgvContacter.SelectList;

            // An empty selection shows an error and stops before anything is deleted.
            if (sb.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的联系人！</li>");
                return;
            }
            DelContacter(sb.ToString());
        }
    }
}
