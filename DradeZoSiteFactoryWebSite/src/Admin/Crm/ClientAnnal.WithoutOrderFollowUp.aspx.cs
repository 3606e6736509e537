/*
 * Lets an admin add a follow-up record for a client or edit an existing one, then returns to that
 * client's record list. On the first request Page_Load looks up the client from the id query
 * value. When Action is Modify, Modify loads the record and overwrites both labels from it.
 * LabClientID carries the client ID into the postback, where BtnSubmit_Click fills clientAnnalInfo
 * from the form and calls Update or Add, chosen by the same Action test.
 */
using System;
using System.Web;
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
    public class ClientAnnal : AdminPage
    {
        protected ExtendedSiteMapPath SmpNavigator;
        protected AlternateLiteral LblTitle;
        protected Label LabClientName;
        protected Label LabClientID;
        protected TextBox TxtAnnalContent;
        protected ExtendedButton EBtnSubmit;
        protected ExtendedButton EBtnCancel;

         /// <summary>
         /// This field is created again with each request, so on a postback it holds only what
         /// BtnSubmit_Click assigns; data loaded by Modify does not carry over into the submit.
         /// </summary>
         private ClientAnnalInfo clientAnnalInfo = new ClientAnnalInfo(true);
        /// <summary>
        /// 页面加载时绑定数据。
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                int clientID = RequestInt32("id");
                // An id below 1 triggers a redirect to the client list.
                if (clientID < 1)
                {
                    ResponseRedirect("ClientManage.aspx?SearchType=0");
                }

                LabClientName.Text = Client.GetClientById(clientID).ClientName;
                LabClientID.Text = clientID.ToString();

                // In Modify mode the id names a follow-up record rather than a client, so Modify
                // replaces the client labels set just above.
                if (RequestString("Action") == "Modify")
                {
                    Modify();
                }
            }
        }

        /// <summary>
        /// 提交表单时。
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            if (RequestString("Action") == "Modify")
            {
                // In Modify mode the query id is the record's own ID, and the client ID is read
                // back from the label set on the first request.
                clientAnnalInfo.ClientAnnalID = RequestInt32("id");
                clientAnnalInfo.AnnalContent = TxtAnnalContent.Text;
                // Every save resets the time to now and the inputer to the current admin, edits
                // included.
                clientAnnalInfo.AnnalTime = DateTime.Now;
                clientAnnalInfo.Inputer = PEContext.Current.Admin.AdminName;
                clientAnnalInfo.ClientID = DataConverter.CLng(LabClientID.Text);
                if (DradeZo.SiteFactory.Bll.Crm.ClientAnnal.Update(clientAnnalInfo))
                {
                    //使用 Javascript 输出成功信息
                    WriteSuccessMsg("修改客户记录成功", "ClientAnnalManage.aspx?ClientID=" + clientAnnalInfo .ClientID.ToString()+"&ClientName="+LabClientName.Text);
                }
            }
            else
            {
                clientAnnalInfo.AnnalContent = TxtAnnalContent.Text;
                clientAnnalInfo.AnnalTime = DateTime.Now;
                clientAnnalInfo.Inputer = PEContext.Current.Admin.AdminName;
                clientAnnalInfo.ClientID = DataConverter.CLng(LabClientID.Text);

                if (DradeZo.SiteFactory.Bll.Crm.ClientAnnal.Add(clientAnnalInfo))
                {
                    //使用 Javascript 输出成功信息
                    WriteSuccessMsg("添加客户记录成功", "ClientAnnalManage.aspx?ClientID=" + clientAnnalInfo .ClientID.ToString()+"&ClientName="+LabClientName.Text);
                }
            }
        }

        /// <summary>
        /// 单击返回按钮时。
        /// </summary>
        protected void BtnCancle_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ClientAnnalManage.aspx?ClientID=" + LabClientID.Text+"&ClientName="+LabClientName.Text);
        }


        /// <summary>
        /// 当操作类型为修改时绑定数据。
        /// </summary>
        private void Modify()
        {
            clientAnnalInfo=DradeZo.SiteFactory.Bll.Crm.ClientAnnal.GetClientAnnalByID(RequestInt32("id"));
            LabClientID.Text = clientAnnalInfo.ClientID.ToString();
            LabClientName.Text = Client.GetClientById(clientAnnalInfo.ClientID).ClientName;
            TxtAnnalContent.Text = clientAnnalInfo.AnnalContent;
        }
    }
}
