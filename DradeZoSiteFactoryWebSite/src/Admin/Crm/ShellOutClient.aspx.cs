/*
 * Hands all clients of one admin over to another and, on request, moves that admin's orders too.
 * BtnSubmit_Click rejects identical names and calls Client.ShellOutClient. Only after that call
 * succeeds does it walk the former admin's orders, setting Functionary to the new admin and
 * logging each successful update in the order history.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Crm;
using System.Collections.Generic;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Bll.Shop;


namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ShellOutClient : AdminPage 
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            string FromerAdmin = SelectFromerAdmin.Text;
            string NowadayAdmin = SelectNowadayAdmin.Text;
            // Transferring to the same admin is refused before any data changes.
            if (FromerAdmin == NowadayAdmin)
            {
                WriteErrMsg("接收客户和交接客户的管理员不能使同一个管理员", "ShellOutClient.aspx");
                return;
            }

            if (Client.ShellOutClient(FromerAdmin, NowadayAdmin) == true)
            {
                //是否一起更新跟单员信息
                if (ChkFunctionary.Checked == true)
                {
                    //获取跟单员所有订单
                    IList<DradeZo.SiteFactory.Model.Shop.OrderInfo> list = DradeZo.SiteFactory.Bll.Shop.Order.GetListByFunctionary(FromerAdmin);
                    foreach (DradeZo.SiteFactory.Model.Shop.OrderInfo item in list)
                    {
                        item.Functionary = NowadayAdmin;
                        DradeZo.SiteFactory.Model.Shop.OrderInfo _orderInfo = item;

                        //更新订单
                        if (DradeZo.SiteFactory.Bll.Shop.Order.Update(_orderInfo) == true)
                        {
                            //记录订单操作记录
                            DradeZo.SiteFactory.Bll.Shop.OrderHistory.AddOrderHistory(
                                _orderInfo.OrderNum,
                                "客户交接更新跟单员",
                                "旧值：" + FromerAdmin + " 新值：" + NowadayAdmin);
                        }
                    }
                }
                // The success link opens the client list filtered by the receiving admin's name.
                WriteSuccessMsg("接收成功!<br/><a href='ClientManage.aspx?SearchType=16&KeyWord=" + NowadayAdmin + "'>查看接收后客户的信息</a>");
            }
            else
            {
                WriteErrMsg("接受客户失败！");
            }
        }
       
        protected void CancelInput_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ClientManage.aspx");
        }
    }
}
