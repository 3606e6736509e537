/*
 * Admin page that lists CRM clients in a grid, with tabs that filter it by client category. On the
 * first request, Page_Load reads the admin's last chosen category from a cookie and passes it to
 * BindClient. Clicking a tab sends its category code through ShowBookmarks to BindClient.
 * BindClient highlights the active tab, stores the code in HdnType and in the cookie, switches
 * between the release and associate buttons, and rebinds the grid from its first page. For each
 * row, EgvClient_RowDataBound enables actions based on permission flags and ownership, and fills
 * in homepage and phone from the company or contact record. The bulk buttons send the grid's
 * selected IDs to the delete page or to Client business calls.
 */
using System;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;


namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class ClientManage : AdminPage
    {

        /// <summary>
        /// The m_ admin show type
        /// </summary>
        private string m_AdminShowType;
        protected ExtendedSiteMapPath SmpNavigator;
        protected ExtendedLiteral LitAll;
        protected LinkButton LinkAll;
        protected ExtendedLiteral LitIndividual;
        protected LinkButton LinkIndividual;
        protected ExtendedLiteral LitEnterprise;
        protected LinkButton LinkEnterprise;
        protected ExtendedLiteral LitPublic;
        protected LinkButton LinkPublic;
        protected ExtendedGridView EgvClient;
        protected HiddenField HdnType;
        protected ObjectDataSource OdsClient;
        protected ExtendedButton BtnDelete;
        protected ExtendedButton BtnRelease;
        protected ExtendedButton BtnAssociate;
        /// <summary>
        /// The m_ client modify own
        /// </summary>
        protected bool m_ClientModifyOwn = DradeZo.SiteFactory.Bll.AccessManage.RolePermissions.AccessCheck(DradeZo.SiteFactory.Enumerations.OperateCode.SFPMD_MYCLIENT_MODIFY_OWN);//修改自己负责的客户资料权限
        /// <summary>
        /// The m_ client delete all
        /// </summary>
        protected bool m_ClientDeleteAll = DradeZo.SiteFactory.Bll.AccessManage.RolePermissions.AccessCheck(DradeZo.SiteFactory.Enumerations.OperateCode.SFPMD_MYCLIENT_DELETE_ALL);//删除系统所有客户资料权限
        protected void Page_Load(object sender, EventArgs e)
        {
            // The cookie name includes the admin name, so each admin remembers their own choice;
            // for admin "admin" it is "admin_ClientManage_ShowType".
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_ClientManage_ShowType";
            // The stored category is applied only on the first request; on postbacks the tab and
            // button handlers do the rebinding.
            if (!Page.IsPostBack)
            {
                HttpCookie _AdminShowType = Request.Cookies[m_AdminShowType];
                if (_AdminShowType != null)
                {
                    BindClient(DataConverter.CLng(_AdminShowType.Value));
                }
                else
                {
                    // Without a cookie the page starts on category 0, the all-clients tab.
                    BindClient(0);
                }
            }
        }

        /// <summary>
        /// Only the "Del" command is handled: it redirects with that row's single ID to the same
        /// delete page that the bulk delete uses. Any other command is ignored.
        /// </summary>
        protected void EgvClient_RowCommand(object sender, CommandEventArgs e)
        {
            if (e.CommandName == "Del")
            {
                ResponseRedirect("ClientDelete.aspx?ClientID=" + e.CommandArgument.ToString());
            }
        }

        /// <summary>
        /// One handler is shared by all tab link buttons; each button's CommandArgument holds the
        /// category code it shows.
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            LinkButton lkbutton = (LinkButton)sender;
            BindClient(DataConverter.CLng(lkbutton.CommandArgument));

        }

        /// <summary>
        /// 绑定客户
        /// </summary>
        /// <param name="argument">参数 -1:我的客户; 0:所有客户; 1:企业客户; 2:个人客户; 3:公共客户</param>
        private void BindClient(int argument)
        {
            ((Literal)LitAll).Text = string.Empty;
            ((Literal)LitIndividual).Text = string.Empty;
            ((Literal)LitEnterprise).Text = string.Empty;
            ((Literal)LitPublic).Text = string.Empty;

            // The marker is written only into the active tab's literal, after all four are
            // cleared. Codes 2 and 1 map to the individual and enterprise tabs. Code -1 or any
            // unlisted value highlights no tab, but it is still stored. Afterwards, the release
            // button shows for every code except 3, and the associate button shows only for 3.
            string str = "id=\"current\"";
            switch (argument)
            {
                case 0:
                    ((Literal)LitAll).Text = str;
                    break;
                case 2:
                    ((Literal)LitIndividual).Text = str;
                    break;
                case 1:
                    ((Literal)LitEnterprise).Text = str;
                    break;
                case 3:
                    ((Literal)LitPublic).Text = str;
                    break;
                default:
                    break;
            }

            HdnType.Value = argument.ToString();
            // The incoming cookie is reused if present, or a new one is made. Adding it to
            // Response.Cookies sends the new value back. No expiry is set, so it lasts only for
            // the browser session.
            HttpCookie _AdminShowType = Request.Cookies[m_AdminShowType];
            if (_AdminShowType == null)
            {
                _AdminShowType = new HttpCookie(m_AdminShowType, argument.ToString());
            }
            else
            {
                _AdminShowType.Value = argument.ToString();
            }
            Response.Cookies.Add(_AdminShowType);

            ((Control)BtnRelease).Visible = (argument != 3);
            ((Control)BtnAssociate).Visible = (argument == 3);

            ((GridView)EgvClient).PageIndex = 0;
            ((Control)EgvClient).DataBind();
        }

        protected void EgvClient_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header, footer and pager rows are skipped because only data rows carry a ClientInfo
            // item.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                ClientInfo model = (ClientInfo)e.Row.DataItem;
                ExtendedLinkButton lkbtDelete = e.Row.FindControl("LbtnDelete") as ExtendedLinkButton;
                // When the modify-own permission is held, the edit and follow-up anchors are
                // enabled for a super admin, for the client's owner, or when the client has no
                // owner, and disabled otherwise. Without the permission, the anchors keep their
                // markup state.
                if (m_ClientModifyOwn)
                {
                    if (PEContext.Current.Admin.IsSuperAdmin || model.Owner == PEContext.Current.Admin.AdminName)
                    {
                        ((ExtendedAnchor)e.Row.FindControl("ModifyOwn")).Disabled = false;//修改
                        ((ExtendedAnchor)e.Row.FindControl("ClientAnnal")).Disabled = false;//跟踪
                    }
                    else if (model.Owner == string.Empty)
                    {
                        ((ExtendedAnchor)e.Row.FindControl("ModifyOwn")).Disabled = false;//修改
                        ((ExtendedAnchor)e.Row.FindControl("ClientAnnal")).Disabled = false;//跟踪
                    }
                    else
                    {
                        ((ExtendedAnchor)e.Row.FindControl("ModifyOwn")).Disabled = true;//修改
                        ((ExtendedAnchor)e.Row.FindControl("ClientAnnal")).Disabled = true;//跟踪
                    }
                }
                // The delete-all permission gates the row's delete button by the same owner rules.
                // Without that permission, the button keeps its markup state.
                if (m_ClientDeleteAll)
                {
                    if (PEContext.Current.Admin.IsSuperAdmin || model.Owner == PEContext.Current.Admin.AdminName)
                    {
                        lkbtDelete.Enabled = true;//删除
                    }
                    else if (model.Owner == string.Empty)
                    {
                        lkbtDelete.Enabled = true;//删除
                    }
                    else
                    {
                        lkbtDelete.Enabled = false;//删除
                    }
                }

                HyperLink hlnkHomePage = (HyperLink)e.Row.FindControl("HlnkHomePage");
                Label lblPhone = (Label)e.Row.FindControl("LblPhone");

                // Client type 0 takes its homepage and phone from the company record, and type 1
                // from the contact record. Any other type leaves both controls empty.
                if (model.ClientType == 0)
                {
                    CompanyInfo enterprise = Company.GetCompanyByClientId(model.ClientId);
                    hlnkHomePage.NavigateUrl = enterprise.Homepage;
                    hlnkHomePage.Text = enterprise.Homepage;
                    lblPhone.Text = enterprise.Phone;
                }
                else if (model.ClientType == 1)
                {
                    ContacterInfo individual = Contacter.GetContacterByClientId(model.ClientId);
                    if (string.Compare("http://", individual.Homepage, true) != 0)
                    {
                        hlnkHomePage.NavigateUrl = individual.Homepage;
                        // Addresses longer than 25 characters are cut by StringHelper.SubString
                        // with a "..." suffix; for example, a 40-character URL displays shortened,
                        // while the tooltip always shows the full address.
                        if (!string.IsNullOrEmpty(individual.Homepage) && individual.Homepage.Length > 25)
                        {
                            hlnkHomePage.Text = StringHelper.SubString(individual.Homepage, 25, "...");
                        }
                        else
                        {
                            hlnkHomePage.Text = individual.Homepage;
                        }
                        hlnkHomePage.ToolTip = individual.Homepage;
                    }

                    // The phone shown falls back from mobile to office phone to home phone; the
                    // first non-empty one wins.
                    if (!string.IsNullOrEmpty(individual.Mobile))
                    {
                        lblPhone.Text = individual.Mobile;
                    }
                    else if (!string.IsNullOrEmpty(individual.OfficePhone))
                    {
                        lblPhone.Text = individual.OfficePhone;
                    }
                    else
                    {
                        lblPhone.Text = individual.HomePhone;
                    }
                }
            }
        }

        /// <summary>
        /// Used by the grid markup to show a group name; the lookup is done by Client.
        /// </summary>
        protected string GetClientGroupName(int groupId)
        {
            return Client.GetClientGroupName(groupId);
        }

        /// <summary>
        /// Used by the grid markup to show a client type name; the lookup is done by Client.
        /// </summary>
        protected string GetClientTypeName(int clientType)
        {
            return Client.GetClientTypeName(clientType);
        }

        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            // SelectList holds the IDs of the checked rows. An empty list means nothing was
            // selected, so an error is shown instead of a redirect.
            StringBuilder idChecked = EgvClient.SelectList;
            if (idChecked.Length == 0)
            {
                this.WriteErrMsg("<li>对不起，您还没选择要删除的客户！</li>");
            }
            else
            {
                // All selected IDs go in one ClientID query value, so ClientDelete.aspx handles
                // single and bulk deletes alike.
                ResponseRedirect("ClientDelete.aspx?ClientID=" + idChecked.ToString());
            }
        }

        protected void BtnRelease_Click(object sender, EventArgs e)
        {
            StringBuilder idChecked = EgvClient.SelectList;
            if (idChecked.Length == 0)
            {
                this.WriteErrMsg("<li>对不起，您还没有选择要设为公共的客户！</li>");
            }
            else
            {
                // Client.SetPublic receives all selected IDs at once. Its boolean result chooses
                // between a success message that links back to ClientManage.aspx and an error
                // message.
                if (Client.SetPublic(idChecked.ToString()))
                {
                    this.WriteSuccessMsg("选择的客户已成功设为公共客户！", "ClientManage.aspx");
                }
                else
                {
                    this.WriteErrMsg("对选择的客户操作失败！");
                }
            }
        }

        protected void BtnAssociate_Click(object sender, EventArgs e)
        {
            StringBuilder idChecked = EgvClient.SelectList;
            if (idChecked.Length == 0)
            {
                this.WriteErrMsg("<li>对不起，您还没有选择要操作的客户！</li>");
            }
            else
            {
                // Assigns every selected client to the current admin by name. This button is only
                // visible on the public tab (code 3).
                if (Client.AssociateClient(idChecked.ToString(), PEContext.Current.Admin.AdminName))
                {
                    this.WriteSuccessMsg("选择的客户已成为我的客户了！", "ClientManage.aspx");
                }
                else
                {
                    this.WriteErrMsg("对选择的客户操作失败！");
                }
            }
        }

    }
}
