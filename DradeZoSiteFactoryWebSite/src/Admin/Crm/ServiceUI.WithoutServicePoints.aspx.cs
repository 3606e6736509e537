/*
 * Admin page that adds or edits one customer service record. On first load it fills the four
 * dictionary drop-downs, then takes one of two paths. For Modify it loads the record named by
 * ItemID into the form and view state. For Add it prepares a blank form stamped with the current
 * admin and time, optionally preselecting a client from ClientID. HdnAction carries that choice to
 * the save handler. A registered script function, GetContacterList, calls back to the server,
 * where RaiseCallbackEvent builds a contact select for the chosen client and GetCallbackResult
 * returns it through the contacter field.
 */
using System;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    /// <summary>
    /// 客户服务页面
    /// </summary>
    public partial class ServiceUI : AdminPage, System.Web.UI.ICallbackEventHandler
    {
        /// <summary>
        /// Holds the select markup built by RaiseCallbackEvent until GetCallbackResult hands it to
        /// the browser within the same callback request.
        /// </summary>
        private string contacter;

        #region 页面生命周期事件

        /// <summary>
        /// 页面加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Setup runs only on the first request; on postback the controls get their state back
            // from view state and the posted form.
            if (!IsPostBack)
            {
                // The drop-downs are bound before ShowModify sets their SelectedValue, so the
                // stored values have items to match.
                DropControlsDataBind();
                string strAction = RequestString("Action");
                if (strAction == "Modify")
                {
                    int serviceId = RequestInt32("ItemID");
                    // An ItemID that yields 0 leaves no record to load, so an error message is
                    // written instead of the edit form.
                    if (serviceId == 0)
                    {
                        WriteErrMsg("请指定要修改的服务记录的ID！", "");
                    }
                    else
                    {
                        LtrTitle.Text = "修改客户服务记录";
                        HdnAction.Value = "Modify";
                        ShowModify(serviceId);
                    }
                }
                else
                {
                    LtrTitle.Text = "添加客户服务记录";

                    // New records default the processor to the signed-in admin.
                    SelectProcessor.Text = PEContext.Current.Admin.AdminName;

                    HdnAction.Value = "Add";
                    TxtServiceTime.Text = DateTime.Now.ToString();
                    
                    int clientId = RequestInt32("ClientID");
                    // Only a positive ClientID preselects a client and loads its contacts;
                    // otherwise the contact list stays empty until the client-side callback fills
                    // it.
                    if (clientId>0)
                    {
                        ShowAddInfo(clientId); 
                    }
                }
                // Builds the script call that sends arg to RaiseCallbackEvent and passes the
                // result to BindContacterList, which also serves as the error handler; the final
                // true makes the call asynchronous.
                string callbackCmd = Page.ClientScript.GetCallbackEventReference(this, "arg", "BindContacterList", "this", "BindContacterList", true);
                string callbackScript = "function GetContacterList(arg,context){" + callbackCmd + ";}";
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "GetContacterList", callbackScript, true);
            }

        }

        #endregion

        #region 私有方法
        /// <summary>
        /// 数据字典绑定
        /// </summary>
        protected void DropControlsDataBind()
        {
            Choiceset.DropDownListDataBind("PE_ServiceItem", "ServiceType", DropServiceType);
            Choiceset.DropDownListDataBind("PE_ServiceItem", "ServiceMode", DropServiceMode);
            Choiceset.DropDownListDataBind("PE_ServiceItem", "TakeTime", DropTakeTime);
            Choiceset.DropDownListDataBind("PE_ServiceItem", "Result", DropServiceResult);

        }

        /// <summary>
        /// 绑定指定客户的联系人下拉列表
        /// </summary>
        /// <param name="clientId"></param>
        private void DropContacterIdBind(int clientId)
        {
            // Pairs of contact id and name; an empty result leaves the list unbound.
            var contactorDic = Contacter.GetContacterListByClientId(clientId);
            if (contactorDic.Count>0)
            {
                DropContacterID.DataSource = contactorDic;
                DropContacterID.DataValueField = "key";
                DropContacterID.DataTextField = "value";
                DropContacterID.DataBind();
            }
        }

        /// <summary>
        /// 初始化打开页面的方式
        /// （已知客户id）
        /// </summary>
        /// <param name="clientId"></param>
        private void ShowAddInfo(int clientId)
        {

            // DataKey holds the client id that BtnSave_Click reads back, while Text only shows the
            // name.
            SelectClient.Text = Client.GetClientNameById(clientId);
            SelectClient.DataKey = clientId.ToString();
            DropContacterIdBind(clientId);
        }

        #endregion

        #region 添加、修改、返回按钮事件

        protected void BtnSave_Click(object sender, System.EventArgs e)
        {
            // IsValid reflects the page validators for title, client and date; an invalid submit
            // falls through to the error message at the end.
            if (IsValid)
            {
                ServiceInfo serviceInfo;
                // The record loaded by ShowModify is kept in view state so its fields not shown on
                // the form survive the round trip; no entry means a new record.
                if (ViewState["serviceInfo"] == null)
                {
                    serviceInfo = new ServiceInfo();
                    serviceInfo.Inputer = PEContext.Current.Admin.AdminName;//添加初始化
                    serviceInfo.ConfirmScore = -1;//初始化客户确认值为-1
                }
                else
                {
                    serviceInfo = ViewState["serviceInfo"] as ServiceInfo;//修改初始化
                }
                serviceInfo.ClientId = DataConverter.CLng(SelectClient.DataKey);
                // The contact is read from the raw posted form because the callback replaces the
                // select in the browser with options the server control never bound; the new
                // element keeps the same name, so its value still posts under this key.
                serviceInfo.ContacterId = DataConverter.CLng(Request.Form[DropContacterID.UniqueID]);
                serviceInfo.ServiceTime =  DataConverter.CDate(TxtServiceTime.Text);
                serviceInfo.ServiceType = DropServiceType.SelectedValue;
                serviceInfo.ServiceMode = DropServiceMode.SelectedValue;
                serviceInfo.ServiceTitle = TxtServiceTitle.Text;
                serviceInfo.ServiceContent = TxtServiceContent.Text;
                // The result and take-time lists carry numeric values, so they are converted with
                // CLng before being stored.
                serviceInfo.ServiceResult = DataConverter.CLng(DropServiceResult.SelectedValue);
                serviceInfo.TakeTime = DataConverter.CLng(DropTakeTime.SelectedValue);
                serviceInfo.Processor = SelectProcessor.Text;
                serviceInfo.Feedback = TxtFeedback.Text;
                serviceInfo.Remark = TxtRemark.Text;
                bool blIsOk = false;
                string strMsg = "";
                // HdnAction was fixed on first load, so how the page was opened decides Add or
                // Update. With Modify and an item id of 0 nothing is saved, blIsOk stays false and
                // the failure message is shown; any other action also reports failure with an
                // empty strMsg.
                switch (HdnAction.Value)
                {
                    case "Modify":
                        {
                            int itemId = DataConverter.CLng(HdnItemId.Value);
                            if (itemId != 0)
                            {
                                serviceInfo.ItemId = itemId;
                                blIsOk = Service.Update(serviceInfo);
                                strMsg = "修改";
                            }
                        }
                        break;
                    case "Add":
                        {
                            blIsOk = Service.Add(serviceInfo);
                            strMsg = "添加";
                        }
                        break;
                }
                WriteMsg(blIsOk, strMsg);
                // Returning here skips the invalid-operation message below.
                return;
            }

            WriteErrMsg("错误，无效操作！", "");
        }

        private void ShowModify(int itemId)
        {
            ServiceInfo serviceInfo = Service.GetServiceById(itemId);
            // Storing the record in view state requires ServiceInfo to be serializable.
            ViewState["serviceInfo"] = serviceInfo;
            SelectClient.DataKey = serviceInfo.ClientId.ToString();
            HdnItemId.Value = itemId.ToString();
            SelectClient.Text = serviceInfo.ClientName;
            TxtServiceTime.Text = serviceInfo.ServiceTime.ToString();
            TxtServiceTitle.Text = serviceInfo.ServiceTitle;
            TxtServiceContent.Text = serviceInfo.ServiceContent;//如果是修改操作。这三个在页面装载时先设置好，点保存后再进行修改
            SelectProcessor.Text = serviceInfo.Processor;
            // The current processor is also passed to the selector as its DefaultValue URL
            // argument.
            SelectProcessor.UrlArgs = "DefaultValue=" + SelectProcessor.Text;
            TxtFeedback.Text = serviceInfo.Feedback;
            TxtRemark.Text = serviceInfo.Remark;
            DropServiceType.SelectedValue = serviceInfo.ServiceType;
            DropServiceMode.SelectedValue = serviceInfo.ServiceMode;
            DropServiceResult.SelectedValue = serviceInfo.ServiceResult.ToString();
            DropTakeTime.SelectedValue = serviceInfo.TakeTime.ToString();
            // Contacts for the record's client are bound first so the stored ContacterId can match
            // an item.
            DropContacterIdBind(serviceInfo.ClientId);
            DropContacterID.SelectedValue = serviceInfo.ContacterId.ToString();
        }

        /// <summary>
        /// 添加或修改后用来显示的消息
        /// </summary>
        /// <param name="ok"></param>
        /// <param name="strMsg"></param>
        private void WriteMsg(bool ok, string strMsg)
        {
            if (ok)
            {
                // When the page was opened from an order, success links back to it: OrderID=25
                // gives ../Shop/OrderManage.aspx?OrderID=25; otherwise it links to the service
                // list.
                int orderId = RequestInt32("OrderID");
                string url = "";
                if (orderId > 0)
                {
                    url = "../Shop/OrderManage.aspx?OrderID=" + orderId;
                }
                else
                {
                    url = "ServiceManage.aspx";
                }
                WriteSuccessMsg("恭喜，" + strMsg + "服务成功！", url);
            }
            else
            {
                WriteErrMsg("错误，" + strMsg + "失败！", "");
            }
        }


        /// <summary>
        /// 返回
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            // Same target rule as WriteMsg, applied without saving anything.
            int orderId = RequestInt32("OrderID");
            if (orderId > 0)
            {
                ResponseRedirect("../Shop/OrderManage.aspx?OrderID=" + orderId);
            }
            else
            {
                ResponseRedirect("ServiceManage.aspx");
            }


        }

        #endregion

        #region CallBack处理联系人列表，类似于AJAX
        /// <summary>
        /// Called by the callback framework after RaiseCallbackEvent; the returned markup goes to
        /// BindContacterList in the browser.
        /// </summary>
        public string GetCallbackResult()
        {
            return contacter;
        }

        public void RaiseCallbackEvent(string eventArgument)
        {
            // eventArgument is the client id sent from script, converted to a number with CLng.
            var strContacter = Contacter.GetContacterListByClientId(DataConverter.CLng(eventArgument));
            var strBuilder = new StringBuilder(256);
            // The drop-down's UniqueID and ClientID are reused as name and id so the new element
            // replaces the server control's one and posts under the key BtnSave_Click reads.
            strBuilder.Append("<select name='" + DropContacterID.UniqueID + "' id='" + DropContacterID.ClientID + "'>");
            foreach (var ni in strContacter)
            {
                // Contact names are HTML-encoded before being written as option text.
                strBuilder.Append("<option value='" + ni.Key.ToString() + "'>" + Server.HtmlEncode(Convert.ToString(ni.Value)) + "</option>");
            }
            strBuilder.Append("</select>");

            contacter = strBuilder.ToString();
        }
        #endregion
    }
}
