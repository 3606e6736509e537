/*
 * Admin page for adding or editing one client contact record, with an optional reminder for the
 * next contact. Page_Load reads the id query value, which is a client ID when adding and a
 * contact-record ID when Action is Modify; it then binds the drop-downs and, in modify mode, calls
 * Modify to fill the form. BtnSubmit_Click checks the relation time against the current time and
 * against the client's creation time, then either updates the record or adds it. When adding, it
 * may also add a reminder, assign an unowned client and its unassigned orders to the current
 * admin, and move the client's last-contacted time forward. A client-script callback rebuilds the
 * contacter list when the chosen client changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web;
using DradeZo.SiteFactory.Web.UI;

using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Shop;

using ICallbackEventHandler = System.Web.UI.ICallbackEventHandler;
using ClientAnnalBll = DradeZo.SiteFactory.Bll.Crm.ClientAnnal;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ClientAnnal : AdminPage, ICallbackEventHandler
    {
        /// <summary>
        /// Record shared by Modify and BtnSubmit_Click within one request; each postback gets a
        /// fresh page instance, so the submit handler fills every field it saves rather than
        /// relying on what Modify loaded.
        /// </summary>
        private ClientAnnalInfo clientAnnalInfo = new ClientAnnalInfo(true);
        #region 页面载入事件
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // A positive value is a client ID in add mode and a contact-record ID in modify
                // mode.
                int id = RequestInt32("id");
                // Add mode for a known client: the client is preselected, the link back to the
                // record list is hidden and the cancel button stays visible.
                if (id > 0 && RequestString("Action") != "Modify")
                {
                    SelectClient.Text = Client.GetClientById(id).ClientName;
                    EBtnClientAnnalManange.Visible = false;
                    SelectClient.DataKey = id.ToString();
                }
                else if (id > 0)
                {
                    // Modify mode: DataKey holds the contact-record ID, not a client ID;
                    // BtnSubmit_Click relies on this to look up the record and find its client.
                    EBtnCancel.Visible = false;
                    SelectClient.DataKey = id.ToString();
                }
                else
                {
                    EBtnCancel.Visible = false;
                }
                // Both lists are filled from the same RelationType choice set: one for this
                // contact and one for the type of the next contact.
                Choiceset.DropDownListDataBind("PE_ClientAnnal", "RelationType", DropRelationType);
                Choiceset.DropDownListDataBind("PE_ClientAnnal", "RelationType", DropBookingType);
                // In modify mode the next-contact row is hidden, so no reminder can be requested
                // while editing.
                if (RequestString("Action") == "Modify")
                {
                    ddd.Visible = false;
                    Modify();
                }
                else
                {
                    // Without an id this looks up contacters for client 0 and sets LabClientID to
                    // 0; the list can later be refilled through the GetContacterList callback once
                    // a client is picked.
                    DropContacterIdBind(id);
                }
            }
            // Registered on every request, postbacks included, so the script function exists on
            // each rendered page; BindContacterList serves as both the success and the error
            // client handler, and the final true makes the call asynchronous.
            String contacterReference =
                  Page.ClientScript.GetCallbackEventReference(this, "arg", "BindContacterList", "this", "BindContacterList", true);
            // Wraps the generated callback call in a GetContacterList(arg, context) function; arg
            // reaches RaiseCallbackEvent as the client ID.
            string callbackScript = "function GetContacterList(arg,context){" + contacterReference + ";}";
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "GetContacterList", callbackScript, true);
        }
        #endregion
        #region 添加联系记录
        // 保存联系记录
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            // In modify mode DataKey is the contact-record ID set in Page_Load, so the client ID
            // is read from that stored record; in add mode DataKey is already the selected
            // client's ID.
            int nClientID = RequestString("Action") == "Modify"
                ? ClientAnnalBll.GetClientAnnalByID(DataConverter.CLng(SelectClient.DataKey)).ClientID
                : DataConverter.CLng(SelectClient.DataKey);
            ClientInfo clientInfo = Client.GetClientById(nClientID);
            // Rejects a relation time later than the current moment and leaves the user on the
            // form with the message.
            if (DataConverter.CDate(DpkRelationTime.Text).CompareTo(DateTime.Now) > 0)
            {
                LblRelationTime.Text = "联系时间不能大于当前时间！";
                return;
            }
            // Adds one day before comparing so that a date-only value on the client's creation day
            // still passes: for a client created at 15:30, a relation time of that day's 00:00
            // becomes the next day's 00:00, which is later, so it is accepted; the day before is
            // rejected.
            if (DataConverter.CDate(DpkRelationTime.Text).AddDays(1).CompareTo(clientInfo.CreateTime) < 0)
            {
                LblRelationTime.Text = "联系时间不能小于客户创建时间";
                return;
            }
            // Edit path: updates the existing record and may move the client's last-contacted
            // time, but does not touch reminders or client ownership.
            if (RequestString("Action") == "Modify")
            {
                havaNext.Visible = false;
                // DataKey here is the record ID, as set in Page_Load for modify mode.
                clientAnnalInfo.ClientAnnalID = DataConverter.CLng(SelectClient.DataKey);
                clientAnnalInfo.AnnalContent = TxtAnnalContent.Text;
                clientAnnalInfo.AnnalTime = DateTime.Now;
                clientAnnalInfo.RelationType = DropRelationType.Text;
                clientAnnalInfo.Contacter = DropContacterID.Text;
                clientAnnalInfo.RelationTime = DataConverter.CDate(DpkRelationTime.Text);
                clientAnnalInfo.Inputer = PEContext.Current.Admin.AdminName;
                // LabClientID carries the client ID that Modify set on the first load.
                clientAnnalInfo.ClientID = DataConverter.CLng(LabClientID.Text);
                if (ClientAnnalBll.Update(clientAnnalInfo))
                {
                    // Only moves the last-contacted time forward, so editing a record to an
                    // earlier date leaves the client's value unchanged; each change is logged with
                    // its old and new values.
                    if (clientInfo.LastContactedTime < clientAnnalInfo.RelationTime)
                    {
                        Client.UpdateLastContactedTime(nClientID, clientAnnalInfo.RelationTime);
                        ClientHistory.AddClientHistory(nClientID, "更新最后联系时间", "旧值：" + clientInfo.LastContactedTime.ToString("yyyy-MM-dd HH:mm:ss") + " 新值：" + clientAnnalInfo.RelationTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    WriteSuccessMsg("修改客户联系记录成功。", "ClientAnnalManage.aspx");
                }
            }
            else
            {
                clientAnnalInfo.AnnalContent = TxtAnnalContent.Text;
                clientAnnalInfo.AnnalTime = System.DateTime.Now;
                clientAnnalInfo.RelationType = DropRelationType.Text;
                // Read from the raw form post rather than from the control: the callback replaces
                // the select in the browser with new options under the same name, so the posted
                // value may not be among the items the server control knows.
                clientAnnalInfo.Contacter = Request.Form[DropContacterID.UniqueID];
                clientAnnalInfo.RelationTime = DataConverter.CDate(DpkRelationTime.Text);
                clientAnnalInfo.Inputer = PEContext.Current.Admin.AdminName;
                clientAnnalInfo.ClientID = DataConverter.CLng(SelectClient.DataKey);
                // Optional reminder for the next contact; it is added first, before the contact
                // record itself.
                if (havaNext.Checked)
                {
                    DradeZo.SiteFactory.Model.Crm.RemindItemInfo NextContact = new DradeZo.SiteFactory.Model.Crm.RemindItemInfo();
                    NextContact.ClientName = SelectClient.Text;
                    NextContact.CorrelativeClient = DataConverter.CLng(SelectClient.DataKey);
                    NextContact.CorrelativeContacter = clientAnnalInfo.Contacter;
                    NextContact.Creater = PEContext.Current.Admin.AdminName;
                    NextContact.CreateTime = System.DateTime.Now;
                    NextContact.RelationType = DropBookingType.SelectedValue;
                    NextContact.RemindByEmail = RemindByEmail.Checked;
                    NextContact.RemindBySms = RemindBySms.Checked;
                    NextContact.RemindByTips = RemindByTips.Checked;
                    NextContact.RemindContent = "联系" + SelectClient.Text + "客户!" +
                            TxtRemindContent.Text;
                    // Maps the chosen period text to a reminder time counted from now, e.g. 一周后
                    // gives now plus 7 days; 具体设置 takes the time typed into TxtServiceTime, and
                    // text matching no case leaves RemindTime as the new object had it.
                    switch (DropNextTime.SelectedItem.Text)
                    {
                        case "明天": NextContact.RemindTime = System.DateTime.Now.AddDays(1); break;
                        case "后天": NextContact.RemindTime = System.DateTime.Now.AddDays(2); break;
                        case "三天后": NextContact.RemindTime = System.DateTime.Now.AddDays(3); break;
                        case "一周后": NextContact.RemindTime = System.DateTime.Now.AddDays(7); break;
                        case "一个月后": NextContact.RemindTime = System.DateTime.Now.AddMonths(1); break;
                        case "两个月后": NextContact.RemindTime = System.DateTime.Now.AddMonths(2); break;
                        case "三个月后": NextContact.RemindTime = System.DateTime.Now.AddMonths(3); break;
                        case "具体设置": NextContact.RemindTime = DataConverter.CDate(TxtServiceTime.Text); break;
                    }
                    // New reminders are stored with Status false.
                    NextContact.Status = false;
                    Bll.Crm.RemindItem.Add(NextContact);
                }
                // Only after a successful add does the page assign ownership, update the
                // last-contacted time and redirect.
                if (ClientAnnalBll.Add(clientAnnalInfo))
                {
                    #region 处理订单的跟订员
                    // A client with no owner is assigned to the admin who recorded the contact;
                    // after that, the client's orders with no follow-up admin get the same admin,
                    // and each change is logged in the order history.
                    if (string.IsNullOrEmpty(clientInfo.Owner))
                    {
                        if (Client.AssociateClient(nClientID.ToString(), PEContext.Current.Admin.AdminName))
                        {
                            IList<OrderInfo> orderlist = Order.GetListByClientIdAndNoFunctionary(nClientID);
                            foreach (var orderinfo in orderlist)
                            {
                                // Skips entries flagged IsNull.
                                if (orderinfo.IsNull) continue;
                                orderinfo.Functionary = PEContext.Current.Admin.AdminName;
                                if (Order.Update(orderinfo))
                                {
                                    OrderHistory.AddOrderHistory(orderinfo.OrderNum, "修改跟订员", "旧值：(空) 新值：" + orderinfo.Functionary);
                                }
                            }
                        }
                    }
                    #endregion
                    // Same forward-only rule as the edit path: an earlier relation time leaves the
                    // last-contacted time unchanged.
                    if (clientInfo.LastContactedTime < clientAnnalInfo.RelationTime)
                    {
                        Client.UpdateLastContactedTime(nClientID, clientAnnalInfo.RelationTime);
                        ClientHistory.AddClientHistory(nClientID, "更新最后联系时间", "旧值：" + clientInfo.LastContactedTime.ToString("yyyy-MM-dd HH:mm:ss") + " 新值：" + clientAnnalInfo.RelationTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    }
                    // nClientID comes from DataKey here; a positive value returns to that client's
                    // detail page, otherwise to the record list.
                    if (nClientID > 0)
                    {
                        WriteSuccessMsg("添加客户联系记录成功。", "ClientShow.aspx?ClientID=" + clientAnnalInfo.ClientID.ToString() + "&ClientName=" + SelectClient.Text);
                    }
                    else
                    {
                        WriteSuccessMsg("添加客户联系记录成功。", "ClientAnnalManage.aspx");
                    }
                }
                else
                {
                    WriteErrMsg("添加联系记录失败！", "ClientAnnalManage.aspx");
                    return;
                }
            }
        }
        #endregion
        #region 返回客户详细页
        protected void BtnCancle_Click1(object sender, EventArgs e)
        {
            // Uses LabClientID, which DropContacterIdBind or Modify set, and the displayed client
            // name to return to the client's detail page.
            ResponseRedirect("ClientShow.aspx?ClientID=" + LabClientID.Text + "&ClientName=" + SelectClient.Text);
        }
        #endregion
        #region 返回客户列表
        protected void BtnCancle_Click(object sender, EventArgs e)
        {
            ResponseRedirect("ClientAnnalManage.aspx");
        }
        #endregion
        #region 修改联系记录
        /// <summary>
        /// Loads the record named by the id query value and fills the form; the client selector is
        /// disabled, so the client cannot be changed while editing.
        /// </summary>
        private void Modify()
        {
            clientAnnalInfo = ClientAnnalBll.GetClientAnnalByID(RequestInt32("id"));
            SelectClient.ButtonEnabled = false;
            // Binds the contacter list before setting DropContacterID.Text, so the stored
            // contacter can be selected among the bound items; this call also sets LabClientID,
            // which is set again below.
            DropContacterIdBind(clientAnnalInfo.ClientID);
            if (!string.IsNullOrEmpty(clientAnnalInfo.Contacter))
            {
                DropContacterID.Text = clientAnnalInfo.Contacter;
            }
            LabClientID.Text = clientAnnalInfo.ClientID.ToString();
            SelectClient.Text = Client.GetClientById(clientAnnalInfo.ClientID).ClientName;
            TxtAnnalContent.Text = clientAnnalInfo.AnnalContent;
            DropRelationType.Text = clientAnnalInfo.RelationType;
            // Only the date part is shown, so saving an edit stores the relation time at midnight
            // of that day.
            DpkRelationTime.Text = clientAnnalInfo.RelationTime.ToString("yyyy-MM-dd");
        }
        #endregion
        #region 绑定联系人
        /// <summary>
        /// 绑定联系人
        /// </summary>
        /// <param name="clientId">客户ID</param>
        private void DropContacterIdBind(int clientId)
        {
            // Returns contacter ID to name pairs for the client; the key becomes the item value
            // and the name the item text.
            Dictionary<int, string> contacterList = Contacter.GetContacterListByClientId(clientId);
            // Keeps the client ID on the page for the edit save and for the return-to-client
            // button.
            LabClientID.Text = clientId.ToString();
            // With no contacters the list is not rebound and keeps whatever items it already had.
            if (contacterList.Count > 0)
            {
                DropContacterID.DataSource = contacterList;
                DropContacterID.DataValueField = "key";
                DropContacterID.DataTextField = "value";
                DropContacterID.DataBind();
            }
        }
        #endregion
        #region 下次联系
        protected void DropNextTime_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing 具体设置 shows TxtServiceTime, prefilled with now plus one day; any other
            // choice hides it, and BtnSubmit_Click then uses the fixed period instead.
            if (DropNextTime.SelectedValue == "具体设置")
            {
                TxtServiceTime.Text = System.DateTime.Now.AddDays(1).ToString();
                TxtServiceTime.Visible = true;
            }
            else
            {
                TxtServiceTime.Visible = false;
            }
        }
        #endregion
        #region Callback
        /// <summary>
        /// Holds the HTML built in RaiseCallbackEvent until the framework reads it through
        /// GetCallbackResult in the same callback request.
        /// </summary>
        private string contacter;
        public string GetCallbackResult()
        {
            return contacter;
        }


        /// <summary>
        /// Builds a replacement select for the contacters of the client whose ID arrives as
        /// eventArgument, e.g. "12" gives client 12's contacters.
        /// </summary>
        public void RaiseCallbackEvent(string eventArgument)
        {
            Dictionary<int, string> contacterList = Contacter.GetContacterListByClientId(DataConverter.CLng(eventArgument));

            StringBuilder sbSelect = new StringBuilder(256);
            // Reuses the server control's name and id, so the new element posts under
            // DropContacterID.UniqueID, which BtnSubmit_Click reads from Request.Form.
            sbSelect.Append("<select name='" + DropContacterID.UniqueID + "' id='" + DropContacterID.ClientID + "'>");
            foreach (KeyValuePair<int, string> keyValue in contacterList)
            {
                // Contacter names are HTML-encoded; keys are integers.
                sbSelect.Append("<option value='" + keyValue.Key.ToString() + "'>" + HttpUtility.HtmlEncode(keyValue.Value) + "</option>");
            }
            sbSelect.Append("</select>");
            contacter = sbSelect.ToString();
        }

        #endregion
    }
}
