/*
 * Adds or edits one customer service record. On first load it binds the choice dropdowns, then
 * either loads an existing record (Action=Modify with ItemID) into the form and keeps it in
 * ViewState, or fills defaults for a new record, optionally with a client taken from ClientID. It
 * also registers a client function, GetContacterList, that starts an async callback:
 * RaiseCallbackEvent builds a contacter select as HTML and GetCallbackResult returns it, so the
 * contact list can follow the chosen client without a postback. On save, BtnSave_Click copies the
 * form into a ServiceInfo and sends it to Service.Add or Service.Update based on HdnAction.
 * WriteMsg then reports the result and links back to the order page or to ServiceManage.aspx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ServiceUI : AdminPage, ICallbackEventHandler
    {
        /// <summary>
        /// Holds the select HTML from RaiseCallbackEvent until GetCallbackResult reads it in the
        /// same callback request; it is null before that.
        /// </summary>
        private string contacter = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                DropControlsDataBind();
                // Modify needs a non-zero ItemID; with none, only an error message is written and
                // no record is loaded.
                if (RequestString("Action") == "Modify")
                {
                    int itemId = RequestInt32("ItemID");
                    if (itemId == 0)
                    {
                        WriteErrMsg("请指定要修改的服务记录的ID！");
                    }
                    else
                    {
                        LtrTitle.Text = "修改客户服务记录";
                        HdnAction.Value = "Modify";
                        ShowModify(itemId);
                    }
                }
                else
                {
                    LtrTitle.Text = "添加客户服务记录";
                    SelectProcessor.Text = PEContext.Current.Admin.AdminName;//默认执行人为当前用户
                    HdnAction.Value = "Add";
                    TxtServiceTime.Text = DateTime.Now.ToString();
                    int clientId = RequestInt32("ClientID");
                    if (clientId > 0)
                        ShowAddInfo(clientId);
                }
                // The browser's callback result and any callback error both go to the client
                // function BindContacterList; the final true makes the call asynchronous.
                string jscript = Page.ClientScript.GetCallbackEventReference(this, "arg", "BindContacterList", "this", "BindContacterList", true);
                string clientScript = "function GetContacterList(arg,context){" + jscript + ";}";
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "GetContacterList", clientScript, true);
            }
        }

        /// <summary>
        /// 下拉框治理
        /// </summary>
        protected void DropControlsDataBind()
        {
            // Each dropdown gets its items from Choiceset, looked up by table name and field name.
            Choiceset.DropDownListDataBind("PE_ServiceItem", "ServiceType", DropServiceType);
            Choiceset.DropDownListDataBind("PE_ServiceItem", "ServiceMode", DropServiceMode);
            Choiceset.DropDownListDataBind("PE_ServiceItem", "TakeTime", DropTakeTime);
            Choiceset.DropDownListDataBind("PE_ServiceItem", "Result", DropServiceResult);
        }

        /// <summary>
        /// 给城系人下拉框绑定数据
        /// </summary>
        /// <param name="clientId">客户Id</param>
        private void DropContacterIdBind(int clientId)
        {
            Dictionary<int, string> contacterList = Contacter.GetContacterListByClientId(clientId);
            // With no contacters the dropdown is not bound at all, so it keeps whatever items it
            // had.
            if (contacterList.Count > 0)
            {
                DropContacterID.DataSource = contacterList;
                DropContacterID.DataValueField = "key";
                DropContacterID.DataTextField = "value";
                DropContacterID.DataBind();
            }
        }

        /// <summary>
        /// 显示要添加的客户信息
        /// </summary>
        private void ShowAddInfo(int clientId)
        {
            SelectClient.Text = Client.GetClientNameById(clientId);
            SelectClient.DataKey = clientId.ToString();
            DropContacterIdBind(clientId);
            //客户现有积分统计信息
            int clientID = RequestInt32("ClientID");
            if (clientID > 0)
                LblClientPoint.Text = "服务积分总数为：" + Service.GetServicePointByClientID(RequestInt32("ClientID")).ToString() + "分";
        }


        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                ServiceInfo info;
                // The ViewState record exists only after ShowModify ran, so an edit updates the
                // loaded object and keeps its fields that the form never touches, such as Inputer
                // and ConfirmScore.
                if (ViewState["serviceInfo"] == null)
                {
                    info = new ServiceInfo();
                    info.Inputer = PEContext.Current.Admin.AdminName;
                    info.ConfirmScore = -1;//如果是添加，则设置为未回访
                }
                else
                    info = ViewState["serviceInfo"] as ServiceInfo;
                info.ClientId = DataConverter.CLng(SelectClient.DataKey);
                // Reads the raw posted value rather than SelectedValue, because the browser may
                // have replaced the select with callback HTML whose options the server control
                // never bound; that HTML posts under the same UniqueID.
                info.ContacterId = DataConverter.CLng(Request.Form[DropContacterID.UniqueID]);
                info.ServiceTime = DataConverter.CDate(TxtServiceTime.Text);
                info.ServiceType = DropServiceType.SelectedValue;
                info.ServiceMode = DropServiceMode.SelectedValue;
                info.ServiceTitle = TxtServiceTitle.Text;
                info.ServiceContent = TxtServiceContent.Text;
                info.ServiceResult = DataConverter.CLng(DropServiceResult.SelectedValue);
                info.TakeTime = DataConverter.CLng(DropTakeTime.SelectedValue);
                info.ServicePoint = DataConverter.CLng(TxtPoint.Text);
                info.Processor = SelectProcessor.Text;
                info.Feedback = TxtFeedback.Text;
                info.Remark = TxtRemark.Text;

                bool ok = false;
                string strMsg = "";
                switch (HdnAction.Value)
                {
                    case "Add":
                        ok = Service.Add(info);
                        strMsg = "添加";
                        break;
                    case "Modify":
                        // If the hidden id is missing or zero, the switch leaves ok false and
                        // strMsg empty, so WriteMsg shows the failure message with no action word.
                        int itemId = DataConverter.CLng(HdnItemId.Value);
                        if (itemId == 0)
                            break;
                        info.ItemId = itemId;
                        ok = Service.Update(info);
                        strMsg = "修改";
                        break;
                }
                WriteMsg(ok, strMsg);
            }
            else
                WriteErrMsg("错误，无效操作！");
        }

        private void ShowModify(int itemId)
        {
            ServiceInfo info = Service.GetServiceById(itemId);
            // Keeps the whole loaded record for BtnSave_Click, which updates it instead of
            // building a new one.
            ViewState["serviceInfo"] = info;
            SelectClient.DataKey = info.ClientId.ToString();
            HdnItemId.Value = itemId.ToString();
            SelectClient.Text = info.ClientName;
            TxtServiceTime.Text = info.ServiceTime.ToString();
            TxtServiceTitle.Text = info.ServiceTitle;
            TxtServiceContent.Text = info.ServiceContent;
            SelectProcessor.Text = info.Processor;
            // Passes the current processor to the selector as its DefaultValue argument.
            SelectProcessor.UrlArgs = "DefaultValue=" + SelectProcessor.Text;
            TxtFeedback.Text = info.Feedback;
            TxtRemark.Text = info.Remark;
            DropServiceType.SelectedValue = info.ServiceType;
            DropServiceMode.SelectedValue = info.ServiceMode;
            DropServiceResult.SelectedValue = info.ServiceResult.ToString();
            DropTakeTime.SelectedValue = info.TakeTime.ToString();
            TxtPoint.Text = info.ServicePoint.ToString();
            // Unlike ShowAddInfo, this shows only the bare point total, with no label text.
            LblClientPoint.Text = Service.GetServicePointByClientID(info.ClientId).ToString();
            // Contacters are bound before SelectedValue is set, so the stored contacter id is
            // among the items when it is selected.
            DropContacterIdBind(info.ClientId);
            DropContacterID.SelectedValue = info.ContacterId.ToString();
        }

        private void WriteMsg(bool ok, string strMsg)
        {
            if (ok)
            {
                // An OrderID above zero means the page was opened from an order, so the success
                // link returns to that order.
                int orderId = RequestInt32("OrderID");
                string returnUrl = "";
                if (orderId > 0)
                    returnUrl = "../Shop/OrderManage.aspx?OrderID=" + orderId;
                else
                    returnUrl = "ServiceManage.aspx";
                WriteSuccessMsg("恭喜，" + strMsg + "服务成功！", returnUrl);
            }
            else
                WriteErrMsg("错误，" + strMsg + "失败！");
        }

        /// <summary>
        /// 返回
        /// </summary>
        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            int orderId = RequestInt32("OrderID");
            if (orderId > 0)
                ResponseRedirect("../Shop/OrderManage.aspx?OrderID=" + orderId);
            else
                ResponseRedirect("ServiceManage.aspx");
        }


        #region ICallbackEventHandler 成员

        /// <summary>
        /// Returns the HTML that RaiseCallbackEvent stored earlier in the same callback request.
        /// </summary>
        public string GetCallbackResult()
        {
            return contacter;
        }

        public void RaiseCallbackEvent(string eventArgument)
        {
            // The callback argument is the client id sent by the browser.
            Dictionary<int, string> contacterList = Contacter.GetContacterListByClientId(DataConverter.CLng(eventArgument));
            StringBuilder strHtml = new StringBuilder(256);
            // The name and id match the server control, so BtnSave_Click finds the chosen value
            // under the same form key.
            strHtml.Append("<select name='" + DropContacterID.UniqueID + "' id='" + DropContacterID.ClientID + "'>");
            foreach (KeyValuePair<int, string> kvp in contacterList)
            {
                // Contacter names are HTML-encoded and keys are integers; for example {5: "Li"}
                // yields <option value='5'>Li</option>.
                strHtml.Append("<option value='" + kvp.Key.ToString() + "'>" + HttpUtility.HtmlEncode(kvp.Value) + "</option>");
            }
            strHtml.Append("</select>");
            contacter = strHtml.ToString();
        }

        #endregion
    }
}
