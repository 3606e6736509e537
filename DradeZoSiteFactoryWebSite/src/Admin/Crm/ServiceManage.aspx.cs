/*
 * Lists service records in an admin grid, filtered either by a tab (all, unfinished, finished) or
 * by a complex search posted across from ServiceSearch, and lets admins delete selected rows or
 * export the current filter to a spreadsheet. Page_Load picks the filter on first load: a
 * cross-page post feeds the serialized search criteria into the OdsService select parameters, and
 * otherwise a per-admin cookie restores the last tab through BindService. EgvService_RowDataBound
 * turns stored codes into display names and enables row links by permission. BtnExport_Click
 * reuses the same filter and writes the rows as an HTML table through CreateTd.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.ExtendedControls;
using System.Text;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Bll.Crm;


namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceManage : AdminPage
    {
        /// <summary>
        /// Cookie name, built per admin in Page_Load so each admin's last chosen tab is remembered
        /// separately; an admin named X gets the cookie X_ServiceManage_ShowType.
        /// </summary>
        private string m_AdminShowType;
        /// <summary>
        /// These permission flags are field initializers, so they are computed once per request
        /// when the page object is built, before Page_Load, and reused for every grid row.
        /// </summary>
        protected bool m_ServiceModifyOwn = RolePermissions.AccessCheck(OperateCode.ServiceOperate_Modify_Own);
        private bool m_ServiceModifyCallAll = RolePermissions.AccessCheck(OperateCode.ServiceOperate_CallbackFeedback_AnyProcessor);
        private bool m_ServiceModifyCallOwn = RolePermissions.AccessCheck(OperateCode.ServiceOperate_CallbackFeedback_OwnProcessor);
        private bool m_ServiceCallAdd = RolePermissions.AccessCheck(OperateCode.ServiceOperate_CallbackFeedback_Add);
        protected void Page_Load(object sender, EventArgs e)
        {
            m_AdminShowType = DradeZo.Framework.Components.PEContext.Current.Admin.AdminName + "_ServiceManage_ShowType";

            if (!IsPostBack)
            {
                // PreviousPage is set only on a cross-page post; the as-cast below yields null for
                // any page that is not ServiceSearch, which leaves the default binding untouched.
                if (PreviousPage != null)
                {
                    ServiceSearch previousSearch = PreviousPage as ServiceSearch;
                    Serialize<ServiceInfo> serialize = new Serialize<ServiceInfo>();

                    // Criteria are applied only when the search page gave a non-null Info;
                    // searchType 10 with field ComplexSearch makes the keyword carry the
                    // serialized record instead of a plain keyword.
                    if (null != previousSearch && !previousSearch.Info.IsNull)
                    {
                        OdsService.SelectParameters["searchType"].DefaultValue = "10";
                        OdsService.SelectParameters["field"].DefaultValue = "ComplexSearch";
                        OdsService.SelectParameters["keyword"].DefaultValue = serialize.SerializeField(previousSearch.Info);
                        // The hidden flag marks that a complex search is active, so
                        // BtnExport_Click exports these criteria instead of the query-string
                        // filter.
                        HdnComplexSearch.Value = "1";
                        LitAll.Text = "id=\"current\"";
                    }
                }
                else
                {
                    // With no cross-page post, the tab saved in the cookie is restored; without a
                    // cookie the All tab is highlighted and the grid keeps its declared
                    // parameters.
                    HttpCookie cookie = Request.Cookies[m_AdminShowType];

                    if (cookie != null)
                    {
                        BindService(DataConverter.CLng(cookie.Value));
                    }
                    else
                    {
                        LitAll.Text = "id=\"current\"";
                    }
                }
            }
        }
        
        /// <summary>
        /// Handler for the tab link buttons; each carries its filter value in CommandArgument,
        /// which goes through BindService just like a restored cookie value.
        /// </summary>
        protected void ShowBookmarks(object sender,EventArgs e)
        {
            LinkButton lb = (LinkButton)sender;
            BindService(DataConverter.CLng(lb.CommandArgument));
        }

        /// <summary>
        /// All three literals are cleared first so only one tab carries id="current". 0 means all
        /// and the other cases use the ServiceFinish values; any other number highlights no tab but
        /// is still stored and saved.
        /// </summary>
        private void BindService(int argument)
        {
            LitAll.Text = string.Empty;
            LitUnFinish.Text = string.Empty;
            LitFinish.Text = string.Empty;
            string sAttr = "id=\"current\"";

            switch (argument)
            {
                case 0:
                    LitAll.Text = sAttr;
                    break;
                case (int)ServiceFinish.UnFinish:
                    LitUnFinish.Text = sAttr;
                    break;
                case (int)ServiceFinish.Finish:
                    LitFinish.Text = sAttr;
                    break;
            }

            // The hidden field keeps the chosen filter value on the page across postbacks.
            HdnType.Value = argument.ToString();
            // The cookie is reused when present and created otherwise; either way it is added to
            // the response so the browser keeps the newest choice for the next visit.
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
            // Resetting to the first page matters because the new filter may return fewer pages
            // than the index the grid was showing.
            EgvService.PageIndex = 0; 
            EgvService.DataBind();
        }

        /// <summary>
        /// 列表的数据绑定，作用是改变绑定的内容和控制权限
        /// </summary>
        protected void EgvService_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only data rows are rewritten; header, footer and pager rows pass through unchanged.
            if (e.Row.RowType == DataControlRowType.DataRow) 
            {
                ServiceInfo item = e.Row.DataItem as ServiceInfo;
                // Cells 4, 5, 7 and 10 hold stored codes, so each is replaced by its lookup name;
                // ServiceType and ServiceMode are strings, and int.Parse throws if one is not
                // numeric.
                e.Row.Cells[4].Text = Service.GetFiledNameById("ServiceType", int.Parse(item.ServiceType));
                e.Row.Cells[5].Text = Service.GetFiledNameById("ServiceMode", int.Parse(item.ServiceMode));
                e.Row.Cells[7].Text = Service.GetFiledNameById("Result", item.ServiceResult);
                HyperLink LnkService = (HyperLink)e.Row.FindControl("LnkServiceCall");
                // The score column stays blank until a return visit is recorded, that is while
                // ConfirmTime is null.
                e.Row.Cells[10].Text = (item.ConfirmTime != null) ? Service.GetFiledNameById("ConfirmScore",item.ConfirmScore) : "";
                // While no visit exists, add permission enables the link; otherwise, and also when
                // add permission is missing, it is enabled by the any-processor permission or by
                // the own-processor permission when the current admin is the row's processor.
                if (item.ConfirmTime == null && m_ServiceCallAdd == true)
                {
                    LnkService.Enabled = true;
                }
                else  if (m_ServiceModifyCallAll == true || (m_ServiceModifyCallOwn == true && DradeZo.Framework.Components.PEContext.Current.Admin.AdminName == item.Processor))
                {
                    LnkService.Enabled = true;
                }
                // && binds tighter than ||, so this reads: super admin, or (modify-own permission
                // and the current admin is the processor).
                if (DradeZo.Framework.Components.PEContext.Current.Admin.IsSuperAdmin || m_ServiceModifyOwn == true && item.Processor == DradeZo.Framework.Components.PEContext.Current.Admin.AdminName)
                {
                    ((ExtendedAnchor)e.Row.FindControl("ModifyOwn")).Disabled = false;
                }
            }
        }

        /// <summary>
        /// 删除按钮执行方法
        /// </summary>
        protected void BtnDelete_Click(object sender, EventArgs e)
        {
            StringBuilder sId = new StringBuilder("");
            sId = EgvService.SelectList;
            // An empty selection list stops with an error before Service.Delete is called with the
            // list text.
            if (sId.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择要删除的服务记录！</li>");
                return;
            }
            bool isSuccess = Service.Delete(sId.ToString());
            if (isSuccess == true)
            {
                WriteSuccessMsg("删除服务记录成功", "ServiceManage.aspx");
            }
            else
            {
                WriteErrMsg("删除失败");
            }
        }

        /// <summary>
        /// 导出按钮事件
        /// </summary>
        protected void BtnExport_Click(object sender, EventArgs e)
        {
            // Nothing is written when the grid shows no rows, so the page then renders normally.
            if (EgvService.Rows.Count > 0)
            {
                IList<ServiceInfo> ErgList;
                // Without the complex-search flag the filter comes from the query string; with it,
                // the serialized criteria held in the keyword select parameter are sent with the
                // same 10 and ComplexSearch pair that Page_Load set.
                if (string.IsNullOrEmpty(HdnComplexSearch.Value))
                {
                    ErgList = Service.GetList(
                            0,
                            0,
                            RequestString("SearchType"),
                            RequestString("Field"),
                            RequestString("Keyword"),
                             0);
                }
                else
                {
                    ErgList = Service.GetList(
                           0,
                           0,
                           "10",
                           "ComplexSearch",
                           OdsService.SelectParameters["keyword"].DefaultValue,
                             0);
                }

                StringBuilder stb = new StringBuilder();
                // Clearing the buffer and sending an attachment header makes the browser save the
                // HTML table as Service.xls instead of showing the page.
                Response.Clear();
                Response.AppendHeader("content-disposition", "attachment;filename=Service.xls");
                Response.ContentEncoding = Encoding.GetEncoding("UTF-8");
                Response.ContentType = "application/vnd.xls";
                stb.Append("<table border='1' cellspacing='1' style='border-collapse: collapse;table-layout:fixed' id='AutoNumber1' height='32'>");
                //给表头赋值
                CreateTd(stb, true,
                         new string[] { "序号", "客户名称", "客户简称", "服务主题", "服务内容", "服务时间", 
                         "服务类型", "服务方式", "服务结果", "花费时间", "服务人员", "录入者", 
                         "客户服务反馈", "回访时间", "回访人", "客户回访反馈", "客户评价", "备注" });

                // Each record becomes one row whose 18 cells follow the header order; free text is
                // HTML-encoded because CreateTd inserts values as raw markup, and codes become
                // names as in the grid.
                foreach (ServiceInfo item in ErgList)
                {
                    CreateTd(stb, false,
                        new string[]
						          {
                                    item.ItemId.ToString(),
                                    DataSecurity.HtmlEncode(item.ClientName),
                                    DataSecurity.HtmlEncode(item.ShortedForm),
                                    DataSecurity.HtmlEncode(item.ServiceTitle),
                                    DataSecurity.HtmlEncode(item.ServiceContent),
                                    item.ServiceTime.ToString(),
                                    Service.GetFiledNameById("ServiceType", int.Parse(item.ServiceType)),
                                    Service.GetFiledNameById("ServiceMode", int.Parse(item.ServiceMode)),
                                    Service.GetFiledNameById("Result", item.ServiceResult),
                                    Service.GetFiledNameById("TakeTime", item.TakeTime),
                                    DataSecurity.HtmlEncode(item.Processor),
                                    DataSecurity.HtmlEncode(item.Inputer),
                                    DataSecurity.HtmlEncode(item.Feedback),
                                    item.ConfirmTime.ToString(),
                                    DataSecurity.HtmlEncode(item.ConfirmCaller),
                                    DataSecurity.HtmlEncode(item.ConfirmFeedback),
                                    Service.GetFiledNameById("ConfirmScore", item.ConfirmScore),
                                  DataSecurity.HtmlEncode(item.Remark)});
                }
                Response.Write(stb.ToString());
                // Response.End stops page processing so no page markup follows the table in the
                // download.
                Response.End();
            }
        }

        //创建单元格
        private void CreateTd(StringBuilder sb, bool isHead, params string[] tdlist)
        {
            sb.Append("<tr>");
            if (isHead)
            {
                foreach (string s in tdlist)
                {
                    sb.Append("<td align='center'><b>").Append(s).Append("</b></td>");
                }
            }
            else
            {
                foreach (string s in tdlist)
                {
                    sb.Append("<td align='center'>").Append(s).Append("</td>");
                }
            }
            sb.Append("</tr>");
        }
       
    }
}
