/*
 * Assigns a set of clients to one administrator in a single step. The client names and the
 * comma-separated ID list arrive from the previous page through HttpContext.Items, which lives
 * only for the current request, so the lists exist only when that page hands off within the same
 * request. On submit the clients are associated with the chosen admin, and each client's orders
 * that have no follow-up admin are given that admin, with an order history entry for each change.
 */
using System;
using System.Collections;
using System.Web;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientBatchMove : AdminPage
    {
        #region 载入时
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Without a previous page there is no client list, so an error is shown and the
                // move button is disabled.
                if (Page.PreviousPage != null)
                {
                    if (HttpContext.Current.Items["ClientNameList"] != null)
                    {
                        LstClient.DataSource = (IList<string>)HttpContext.Current.Items["ClientNameList"];
                        LstClient.DataBind();
                    }
                    if (HttpContext.Current.Items["ClientIdList"] != null)
                    {
                        // The ID list is kept in a hidden field so that it survives the postback
                        // made by the move button.
                        HdnClientIDList.Value = HttpContext.Current.Items["ClientIdList"].ToString();
                        if (string.IsNullOrEmpty(HdnClientIDList.Value))
                        {
                            WriteErrMsg("<li>对不起，您还没有选择要操作的客户！</li>", "ClientManage.aspx");
                        }
                    }
                }
                else
                {
                    WriteErrMsg("<li>对不起，您还没有选择要操作的客户！</li>", "ClientManage.aspx");
                    EBtnBatchMove.Enabled = false;
                }
                // The admin list is bound on every first load, including the error path.
                IList<string> listAdmin = Administrators.GetAdminNameList(0, 0, string.Empty);
                LstAdmin.DataSource = listAdmin;
                LstAdmin.DataBind();
            }
        }

        protected void EBtnBatchMove_Click(object sender, EventArgs e)
        {
            if (!IsValid) return;
            if (HdnClientIDList.Value.Length == 0)
            {
                WriteErrMsg("请选择要关联的客户！");
            }
            if (string.IsNullOrEmpty(LstAdmin.SelectedValue))
            {
                WriteErrMsg("请选择要关联的管理员！");
            }
            if (Client.AssociateClient(HdnClientIDList.Value, LstAdmin.SelectedValue))
            {
                // Splits the comma-separated IDs, e.g. "3,7" gives clients 3 and 7, and checks
                // each client for orders without a follow-up admin.
                string[] clientIdList = HdnClientIDList.Value.Split(new char[] { ',' });
                IList<OrderInfo> list;
                foreach (string str in clientIdList)
                {
                    list = Order.GetListByClientIdAndNoFunctionary(str.CLng());
                    foreach (var orderinfo in list)
                    {
                        if (orderinfo.IsNull) continue;
                        orderinfo.Functionary = LstAdmin.SelectedValue;
                        if (Order.Update(orderinfo))
                        {
                            OrderHistory.AddOrderHistory(orderinfo.OrderNum, "修改跟订员", "旧值：(空) 新值：" + orderinfo.Functionary);
                        }
                    }
                }
                WriteSuccessMsg("选择的客户已成功关联！", "ClientManage.aspx");
            }
            else
                WriteErrMsg("对选择的客户批处理失败！", "ClientManage.aspx");

        }
        #endregion
    }
}
