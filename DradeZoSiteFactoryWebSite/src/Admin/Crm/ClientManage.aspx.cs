/*
 * Code-behind for the admin client list page. It works out which clients the admin may see from
 * role permissions and the query string, and records the chosen search in hidden fields. It binds
 * the grid under an individual, enterprise or all tab that is remembered per admin in a cookie,
 * and enables view, edit and delete links per row by owner and permission. It also handles bulk
 * actions on the selected rows: delete, release to common, claim for the current admin, and batch
 * move. Bulk actions hand off to other pages by redirect or server transfer, and a "setPublic"
 * query action releases clients nobody has contacted within a given period.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    /// <summary>
    /// Admin page whose grid, tabs and action buttons share the permission flags and the cookie key
    /// set up during Page_Load.
    /// </summary>
    public class ClientManage : AdminPage
    {
        /// <summary>
        /// Cookie name built from the admin's name plus a fixed suffix, so each admin keeps their
        /// own remembered tab on a shared browser.
        /// </summary>
        private string m_AdminShowType;
        /// <summary>
        /// Choice values for the client PhaseType field, loaded on every request so
        /// GetPhaseTypeName can resolve codes during data binding.
        /// </summary>
        private ChoicesetValueInfoCollection m_ChoicesetPhaseTypeInfos;
        protected ExtendedSiteMapPath SmpNavigator;
        protected ExtendedLiteral LitAll;
        protected LinkButton LinkAll;
        protected ExtendedLiteral LitIndividual;
        protected LinkButton LinkIndividual;
        protected ExtendedLiteral LitEnterprise;
        protected LinkButton LinkEnterprise;
        protected ExtendedGridView EgvClient;
        protected HiddenField HdnType;
        protected ObjectDataSource OdsClient;
        protected HiddenField HdnKeyword;
        protected HiddenField HdnSearchType;
        protected ExtendedButton BtnDelete;
        protected ExtendedButton BtnRelease;
        protected ExtendedButton BtnAssociate;
        protected ExtendedButton EBtnBatchMove;
        protected ExtendedButton EBtnMergeClient;
        protected ExtendedButton EBtnShellOutClient;
        /// <summary>
        /// These field initializers run when the page object is built for each request, so every
        /// permission is checked once per request and reused by Page_Load and by RowDataBound for
        /// every row.
        /// </summary>
        protected bool m_ClientModifyOwn = RolePermissions.AccessCheck(OperateCode.ClientModifyOwn);
        protected bool m_ClientModifyAll = RolePermissions.AccessCheck(OperateCode.ClientModifyAll);
        protected bool m_ClientModifyCommon = RolePermissions.AccessCheck(OperateCode.ClientModifyCommon);
        protected bool m_ClientDeleteAll = RolePermissions.AccessCheck(OperateCode.ClientDeleteAll);
        protected bool m_ClientDeleteOwn = RolePermissions.AccessCheck(OperateCode.ClientDeleteOwn);
        protected bool m_ClientViewCommon = RolePermissions.AccessCheck(OperateCode.ClientViewCommon);
        protected bool m_ClientViewOwn = RolePermissions.AccessCheck(OperateCode.ClientViewOwn);
        protected bool m_ClientView = RolePermissions.AccessCheck(OperateCode.ClientView);

        protected void Page_Load(object sender, EventArgs e)
        {
            // Loaded before any binding, because BindClient and row binding may call
            // GetPhaseTypeName in this same request.
            m_ChoicesetPhaseTypeInfos = Choiceset.GetDictionaryFieldValueByName("PE_Client", "PhaseType");
            // Must be set before BindClient runs, since BindClient reads and writes the cookie
            // under this name.
            m_AdminShowType = PEContext.Current.Admin.AdminName + "_ClientManage_ShowType";
            // With no SearchType in the query, only a non-super admin without the general view
            // right is narrowed. Own-view wins over common-view, and an admin with neither keeps
            // whatever HdnSearchType already holds.
            if (Request.QueryString["SearchType"] == null)
            {
                if (!PEContext.Current.Admin.IsSuperAdmin && !m_ClientView)
                {
                    if (m_ClientViewOwn)
                    {
                        HdnSearchType.Value = "3";
                        SmpNavigator.AdditionalNode = "我负责的客户";
                    }
                    else if (m_ClientViewCommon)
                    {
                        // Search type 22 is the common-client list, the only view where the claim
                        // button is shown.
                        HdnSearchType.Value = "22";
                        SmpNavigator.AdditionalNode = "公共客户";
                        BtnAssociate.Visible = true;
                    }
                }
            }
            else
            {
                // An explicit SearchType from the query overrides the permission-based default
                // above, and the claim button follows it: shown for 22, hidden for any other
                // value.
                int adminSearchType = RequestInt32("SearchType");
                HdnSearchType.Value = adminSearchType.ToString();
                BtnAssociate.Visible = adminSearchType == 22;
                if (adminSearchType == 99)
                {
                    // Search type 99 expects a DataTable placed in HttpContext.Items earlier in
                    // the same request, which only lives for that request. It is serialized into
                    // HdnKeyword so the criteria travel with later postbacks; if the item is
                    // absent, the keyword is left as it is.
                    if (HttpContext.Current.Items["ComplexSearchDataTable"] != null)
                    {
                        var dt = (DataTable)HttpContext.Current.Items["ComplexSearchDataTable"];
                        var serializer = new Serialize<DataTable>();
                        HdnKeyword.Value = serializer.SerializeField(dt);
                    }
                }
                else
                {
                    HdnKeyword.Value = RequestString("KeyWord", "");
                }
            }

            // Initial binding and the setPublic action run only on the first GET. On postbacks the
            // grid keeps its state and the tab buttons rebind through ShowBookmarks.
            if (!Page.IsPostBack)
            {
                // Restores the tab the admin last chose. If there is no cookie, binding falls back
                // to 0, the all-clients tab.
                HttpCookie cookie = Request.Cookies[m_AdminShowType];
                if (cookie != null)
                {
                    BindClient(DataConverter.CLng(cookie.Value));
                }
                else
                {
                    BindClient(0);
                }
                // The release button is shown for super admins or for the own-clients search. The
                // block below also enables it when the admin holds the set-public right and the
                // search is 3, whether that came from the query or from the permission default.
                if (PEContext.Current.Admin.IsSuperAdmin || (RequestInt32("SearchType") == 3))
                {
                    BtnRelease.Visible = true;
                }
                if (RolePermissions.AccessCheck(OperateCode.ClientSetPublic))
                {
                    if (HdnSearchType.Value == "3" || RequestInt32("SearchType") == 3)
                    {
                        BtnRelease.Visible = true;
                        BtnRelease.Enabled = true;
                    }
                }
                // The release action needs the separate Client_PublicClient right even though the
                // button uses ClientSetPublic. DateType picks the idle period: 0 through 6 run
                // from one week to one year, and any other value leaves the period text empty in
                // the message.
                if (RequestString("Action") == "setPublic")
                {
                    if (!RolePermissions.AccessCheck(OperateCode.Client_PublicClient))
                    {
                        WriteErrMsg("<li>对不起，您没有释放客户的权限！</li>");
                        return;
                    }
                    string dateType = "";
                    int intDateType = RequestInt32("DateType");
                    // With an Owner, only that admin's clients are released, after checking the
                    // admin exists. Without one, Client.SetPublic runs over all clients.
                    if (!string.IsNullOrEmpty(RequestString("Owner")))
                    {
                        string owner = RequestString("Owner");
                        if (Administrators.IsExist(owner))
                        {
                            if (Client.SetPublic(intDateType, owner))
                            {
                                switch (intDateType)
                                {
                                    case 0:
                                        dateType = "一周";
                                        break;

                                    case 1:
                                        dateType = "半个月";
                                        break;

                                    case 2:
                                        dateType = "一个月";
                                        break;

                                    case 3:
                                        dateType = "两个月";
                                        break;

                                    case 4:
                                        dateType = "三个月";
                                        break;

                                    case 5:
                                        dateType = "半年";
                                        break;

                                    case 6:
                                        dateType = "一年";
                                        break;
                                }
                                // The owner name is HTML-encoded because it comes straight from
                                // the query string and is written into the page.
                                WriteSuccessMsg("已成功释放" + HttpUtility.HtmlEncode(owner) + dateType + "没有联系的客户", "ClientManage.aspx");
                            }
                            else
                            {
                                WriteErrMsg("释放客户失败！", "ClientManage.aspx");
                            }
                        }
                        else
                        {
                            WriteErrMsg("找不到指定的所有者！", "ClientManage.aspx");
                        }
                    }
                    else
                    {
                        if (Client.SetPublic(intDateType))
                        {
                            switch (intDateType)
                            {
                                case 0:
                                    dateType = "一周";
                                    break;

                                case 1:
                                    dateType = "半个月";
                                    break;

                                case 2:
                                    dateType = "一个月";
                                    break;

                                case 3:
                                    dateType = "两个月";
                                    break;

                                case 4:
                                    dateType = "三个月";
                                    break;

                                case 5:
                                    dateType = "半年";
                                    break;

                                case 6:
                                    dateType = "一年";
                                    break;
                            }
                            WriteSuccessMsg("已成功释放" + dateType + "没有联系的客户", "ClientManage.aspx");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Maps a stored phase code to its display text by comparing each choice's DataValueField
        /// as a string. For example "2" matches the entry whose value is 2. Null, empty, "-1" or an
        /// unmatched code all give an empty string.
        /// </summary>
        protected string GetPhaseTypeName(string phaseType)
        {
            if (string.IsNullOrEmpty(phaseType) || phaseType == "-1")
            {
                return string.Empty;
            }
            var phaseName = string.Empty;
            if (m_ChoicesetPhaseTypeInfos != null)
            {
                foreach (ChoicesetValueInfo choicesetValueInfo in m_ChoicesetPhaseTypeInfos)
                {
                    if (choicesetValueInfo.DataValueField.ToString() == phaseType)
                    {
                        phaseName = choicesetValueInfo.DataTextField;
                        break;
                    }
                }
            }
            return phaseName;
        }

        /// <summary>
        /// The per-row delete command sends the row's client ID to the delete page, which does the
        /// actual removal.
        /// </summary>
        protected void EgvClient_RowCommand(object sender, CommandEventArgs e)
        {
            if (e.CommandName == "Del")
            {
                ResponseRedirect("ClientDelete.aspx?ClientID=" + e.CommandArgument);
            }
        }
        /// <summary>
        /// Handler for the three tab link buttons. Each button's CommandArgument holds the tab
        /// number that BindClient expects.
        /// </summary>
        protected void ShowBookmarks(object sender, EventArgs e)
        {
            LinkButton lBtn = (LinkButton)sender;
            BindClient(DataConverter.CLng(lBtn.CommandArgument));
        }

        /// <summary>
        /// Applies a tab: 0 for all, 1 for enterprise, 2 for individual. The matching literal gets
        /// id="current" so the tab renders as selected, and other numbers mark no tab. The number
        /// is stored in HdnType, which survives postbacks, and in the per-admin cookie.
        /// </summary>
        private void BindClient(int argument)
        {
            LitAll.Text = string.Empty;
            LitIndividual.Text = string.Empty;
            LitEnterprise.Text = string.Empty;
            const string selectedText = "id=\"current\"";
            switch (argument)
            {
                case 0:
                    LitAll.Text = selectedText;
                    break;

                case 2:
                    LitIndividual.Text = selectedText;
                    break;

                case 1:
                    LitEnterprise.Text = selectedText;
                    break;
            }
            HdnType.Value = argument.ToString();
            HttpCookie cookie = Request.Cookies[m_AdminShowType];
            // An existing cookie is updated in place and added back to the response, so the
            // browser always gets the latest tab.
            if (cookie == null)
            {
                cookie = new HttpCookie(m_AdminShowType, argument.ToString());
            }
            else
            {
                cookie.Value = argument.ToString();
            }
            Response.Cookies.Add(cookie);
            // The page index is reset before rebinding, so switching tabs starts at page one
            // instead of a page that may not exist under the new filter.
            EgvClient.PageIndex = 0;
            EgvClient.DataBind();
        }

        /// <summary>
        /// Sets the row links from the row's owner and the admin's rights. &amp;&amp; binds tighter
        /// than ||, so each owner test pairs with its own permission.
        /// </summary>
        protected void EgvClient_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                var clientInfo = (Model.Crm.ClientInfo)e.Row.DataItem;
                var delBtn = e.Row.FindControl("LbtnDelete") as ExtendedLinkButton;
                var clientViewAnchor = (ExtendedAnchor)e.Row.FindControl("ClientView");
                var clientAnchor = (ExtendedAnchor)e.Row.FindControl("LnkClientName");
                var modifyOwnAnchor = (ExtendedAnchor)e.Row.FindControl("ModifyOwn");
                if (string.IsNullOrEmpty(clientInfo.LastContactedTime.ToString()))
                {
                    // Column 6 is blanked when the last-contacted value prints as empty.
                    e.Row.Cells[6].Text = "";
                }
                // The view links are active for super admins, for the general view right, for
                // clients with an empty owner when the admin has common-view, or for the admin's
                // own clients with own-view. This owner comparison is case-sensitive, unlike the
                // edit and delete checks below.
                if ((PEContext.Current.Admin.IsSuperAdmin || m_ClientView || ((clientInfo.Owner == string.Empty && m_ClientViewCommon) || string.Compare(clientInfo.Owner, PEContext.Current.Admin.AdminName) == 0 && m_ClientViewOwn)))
                {
                    clientViewAnchor.Disabled = false;
                    clientAnchor.Disabled = false;
                }
                else
                {
                    clientViewAnchor.Disabled = true;
                    clientAnchor.Disabled = true;
                }
                // The edit link also treats a null owner as common through IsNullOrEmpty, and
                // matches owner names ignoring case.
                if ((PEContext.Current.Admin.IsSuperAdmin || m_ClientModifyAll || (string.Compare(clientInfo.Owner, PEContext.Current.Admin.AdminName, true) == 0 && m_ClientModifyOwn || string.IsNullOrEmpty(clientInfo.Owner) && m_ClientModifyCommon)))
                {
                    modifyOwnAnchor.Disabled = false;
                }
                else
                {
                    modifyOwnAnchor.Disabled = true;
                }
                // Delete has no common-client rule. Only super admins, holders of delete-all, or
                // the owner with delete-own get an enabled button.
                if (PEContext.Current.Admin.IsSuperAdmin || m_ClientDeleteAll || ((string.Compare(clientInfo.Owner, PEContext.Current.Admin.AdminName, true) == 0) && m_ClientDeleteOwn))
                {
                    delBtn.Enabled = true;
                }
                else
                {
                    delBtn.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Thin wrappers so the grid markup can resolve group and type IDs to names during binding.
        /// </summary>
        protected string GetClientGroupName(int groupId)
        {
            return Client.GetClientGroupName(groupId);
        }
        protected string GetClientTypeName(int clientType)
        {
            return Client.GetClientTypeName(clientType);
        }

        /// <summary>
        /// Bulk delete forwards the grid's selected IDs to the delete page, and an empty selection
        /// stops with an error message.
        /// </summary>
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            StringBuilder clientIdList = EgvClient.SelectList;
            if (clientIdList.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的客户！</li>");
                return;
            }
            ResponseRedirect("ClientDelete.aspx?ClientID=" + clientIdList);
        }
        /// <summary>
        /// The set-public right is checked again here even though it controls the button's
        /// visibility, so the action still needs the right when it runs.
        /// </summary>
        protected void BtnRelease_Click(object sender, EventArgs e)
        {
            StringBuilder clientIdList = EgvClient.SelectList;
            if (clientIdList.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没有选择要设为公共的客户！</li>");
                return;
            }
            if (!RolePermissions.AccessCheck(OperateCode.ClientSetPublic))
            {
                WriteErrMsg("<li>对不起，您没有释放客户的权限！</li>");
                return;
            }
            if (Client.SetPublic(clientIdList.ToString()))
            {
                WriteSuccessMsg("选择的客户已成功设为公共客户！", "ClientManage.aspx");
            }
            else
            {
                WriteErrMsg("对选择的客户操作失败！");
            }
        }

        /// <summary>
        /// Gives the selected clients to the current admin. It then fills in the current admin as
        /// functionary on each of their orders that has none, and logs history only for orders
        /// whose update succeeded.
        /// </summary>
        protected void BtnAssociate_Click(object sender, EventArgs e)
        {
            StringBuilder clientIdList = EgvClient.SelectList;
            if (clientIdList.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没有选择要操作的客户！</li>");
                return;
            }
            if (Client.AssociateClient(clientIdList.ToString(), PEContext.Current.Admin.AdminName))
            {
                // The selection is a comma-separated ID list, so "12,15" is processed as clients
                // 12 and 15. A failed order update is skipped and does not change the success
                // message.
                string[] clientIds = clientIdList.ToString().Split(',');
                foreach (string clientId in clientIds)
                {
                    var orders = Order.GetListByClientIdAndNoFunctionary(DataConverter.CLng(clientId));
                    foreach (var order in orders)
                    {
                        if (order.IsNull == false)
                        {
                            order.Functionary = PEContext.Current.Admin.AdminName;
                            if (Order.Update(order))
                            {
                                OrderHistory.AddOrderHistory(order.OrderNum, "修改跟订员", "旧值：(空) 新值：" + order.Functionary);
                            }
                        }
                    }
                }
                WriteSuccessMsg("选择的客户已成为我的客户了！", "ClientManage.aspx");
            }
            else
            {
                WriteErrMsg("对选择的客户操作失败！");
            }
        }
        /// <summary>
        /// Batch move hands off to another page through a server transfer. The transfer keeps the
        /// same request, so the IDs and names put in HttpContext.Items are still there for
        /// ClientBatchMove.aspx.
        /// </summary>
        protected void EBtnBatchMove_Click(object sender, EventArgs e)
        {
            StringBuilder selectList = EgvClient.SelectList;
            if (selectList.Length < 1)
            {
                WriteErrMsg("<li>对不起，您还没有选择要操作的客户！</li>");
            }
            else
            {
                IList<string> clientNames = new List<string>();
                // Names come only from checked rows on the current grid page, read from each row's
                // client-name anchor text.
                foreach (GridViewRow row in EgvClient.Rows)
                {
                    var chkSelected = (CheckBox)row.FindControl("CheckBoxButton");
                    if (chkSelected.Checked)
                    {
                        var lnkclientname = (ExtendedAnchor)row.FindControl("LnkClientName");
                        clientNames.Add(lnkclientname.InnerText);
                    }
                }
                HttpContext.Current.Items.Add("ClientNameList", clientNames);
                HttpContext.Current.Items.Add("ClientIdList", selectList.ToString());
                HttpContext.Current.Server.Transfer("ClientBatchMove.aspx");
            }
        }

        /// <summary>
        /// Merge and shell-out act on no selection and just open their own pages.
        /// </summary>
        protected void EBtnMergeClient_Click(object sender, EventArgs e)
        {
            ResponseRedirect("MergeClient.aspx");
        }

        protected void EBtnShellOutClient_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ShellOutClient.aspx");
        }
    }
}
