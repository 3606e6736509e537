/*
 * Adds or edits one complaint record. Page_Load fills the option lists, then either loads an
 * existing record (Action=Modify) or prefills a new one, optionally from a ClientID. The loaded
 * record is kept in ViewState, and Update overwrites only the form fields on it. A client callback
 * (RaiseCallbackEvent, then GetCallbackResult) returns new select markup for the contact list
 * whenever the client changes. Because of that, the contact is read from the raw form post rather
 * than from the DropDownList.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    using DradeZo.Framework.Common;
    using DradeZo.Framework.Components;
    using DradeZo.SiteFactory.Bll.Accessories;
    using DradeZo.SiteFactory.Bll.Crm;
    using DradeZo.SiteFactory.Model;
    using DradeZo.SiteFactory.Model.Crm;
    using DradeZo.SiteFactory.ModelControls;
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Web.UI.WebControls;

    public class ComplainUI : AdminPage, System.Web.UI.ICallbackEventHandler
    {
        /// <summary>
        /// Holds the markup built in RaiseCallbackEvent until the callback framework asks for it
        /// through GetCallbackResult.
        /// </summary>
        private string contacter;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected Label LblTitle;
        protected TextBox TxtDateAndTime;
        protected DradeZo.Framework.Controls.DateValidator DateValidator1;
        protected TextBox TxtTitle;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrTitle;
        protected CrmSelectControl SelectClient;
        protected System.Web.UI.WebControls.RequiredFieldValidator ValrClientId;
        protected DropDownList DropContacterId;
        protected DropDownList DropComplainType;
        protected DropDownList DropComplainMode;
        protected DropDownList DropMagnitudeOfExigence;
        protected CrmSelectControl CrmSelectAgentName;
        protected TextBox TxtContent;
        protected CrmSelectControl SelectFirstReceiver;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrFirstReceiver;
        protected CrmSelectControl SelectAdminName;
        protected TextBox TxtRemark;
        protected Button BtnSave;
        protected Button BtnReturn;
        protected HiddenField HdnAction;

        /// <summary>
        /// The client function GetContacterList is registered on every request, postbacks included.
        /// It sends its argument to RaiseCallbackEvent and hands the result to the client-side
        /// BindContacterList.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string str = Page.ClientScript.GetCallbackEventReference(this, "arg", "BindContacterList", "context");
            string script = "function GetContacterList(arg,context){" + str + ";}";
            Page.ClientScript.RegisterClientScriptBlock(base.GetType(), "GetContacterList", script, true);
            if (!Page.IsPostBack)
            {
                this.InitControls();
                // Any Action other than "Modify" is treated as an add.
                switch (BasePage.RequestString("Action"))
                {
                    case "Modify":
                        this.HdnAction.Value = "Modify";
                        this.ShowModifyInfo(BasePage.RequestInt32("ItemId"));
                        this.LblTitle.Text = "修改客户投诉记录";
                        break;

                    default:
                        this.HdnAction.Value = "Add";
                        this.TxtDateAndTime.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        this.LblTitle.Text = "添加客户投诉记录";
                        // With a positive ClientID, the client and their contact list are
                        // prefilled. The current admin is always set as first receiver for new
                        // records.
                        int cLng = BasePage.RequestInt32("ClientID");
                        this.SelectFirstReceiver.Text = PEContext.Current.Admin.AdminName;
                        if (cLng > 0)
                        {
                            this.ShowAddInfo(cLng);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Must run before ShowModifyInfo, whose SelectedValue assignments need these lists already
        /// filled.
        /// </summary>
        private void InitControls()
        {
            Choiceset.DropDownListDataBind("PE_ComplainItem", "ComplainMode", this.DropComplainMode);
            Choiceset.DropDownListDataBind("PE_ComplainItem", "ComplainType", this.DropComplainType);
            Choiceset.DropDownListDataBind("PE_ComplainItem", "MagnitudeOfExigence", this.DropMagnitudeOfExigence);
        }

        private void ShowAddInfo(int clientId)
        {
            this.SelectClient.Text = Client.GetClientNameById(clientId);
            this.SelectClient.DataKey = clientId.ToString();
            this.DropContacterIdBind(clientId);
        }

        /// <summary>
        /// Binds the client's contacts (key = id, text = name). With no contacts, the list is left
        /// as it was.
        /// </summary>
        private void DropContacterIdBind(int clientId)
        {
            Dictionary<int, string> contacterListByClientId = Contacter.GetContacterListByClientId(clientId);
            if (contacterListByClientId.Count > 0)
            {
                this.DropContacterId.DataSource = contacterListByClientId;
                this.DropContacterId.DataValueField = "key";
                this.DropContacterId.DataTextField = "value";
                this.DropContacterId.DataBind();
            }
        }

        /// <summary>
        /// Loads the record and keeps it in ViewState for Update, so fields not on the form keep
        /// their stored values. A non-positive id disables saving.
        /// </summary>
        private void ShowModifyInfo(int itemId)
        {
            if (itemId > 0)
            {
                ComplainItemInfo complainById = Complain.GetComplainById(itemId);
                if (!complainById.IsNull)
                {
                    this.ViewState["Info"] = complainById;
                    this.TxtDateAndTime.Text = complainById.DateAndTime.ToString("yyyy-MM-dd HH:mm:ss");
                    this.TxtTitle.Text = complainById.Title;
                    this.DropComplainType.SelectedValue = complainById.ComplainType.ToString();
                    this.DropComplainMode.SelectedValue = complainById.ComplainMode.ToString();
                    this.DropMagnitudeOfExigence.SelectedValue = complainById.MagnitudeOfExigence.ToString();
                    this.TxtContent.Text = complainById.Content;
                    this.SelectFirstReceiver.Text = complainById.FirstReceiver;
                    this.SelectAdminName.Text = complainById.CurrentOwner;
                    this.TxtRemark.Text = complainById.Remark;
                    // Binds the contact list first, so the stored ContacterId can be selected on
                    // the next line.
                    this.ShowAddInfo(complainById.ClientId);
                    this.DropContacterId.SelectedValue = complainById.ContacterId.ToString();
                    this.CrmSelectAgentName.Text = complainById.Defendant;
                }
            }
            else
            {
                this.BtnSave.Enabled = false;
            }
        }

        /// <summary>
        /// Inserts a new record when validation passes, and returns false without a call otherwise.
        /// </summary>
        private bool SaveAdd()
        {
            bool flag = false;
            if (Page.IsValid)
            {
                flag = Complain.Add(new ComplainItemInfo
                {
                    ItemId = 0,
                    ClientId = DataConverter.CLng(this.SelectClient.DataKey),
                    ContacterId = DataConverter.CLng(Request.Form[this.DropContacterId.UniqueID]),
                    ComplainMode = DataConverter.CLng(this.DropComplainMode.SelectedValue),
                    ComplainType = DataConverter.CLng(this.DropComplainType.SelectedValue),
                    DateAndTime = DataConverter.CDate(this.TxtDateAndTime.Text),
                    Title = this.TxtTitle.Text,
                    Content = this.TxtContent.Text,
                    MagnitudeOfExigence = DataConverter.CLng(this.DropMagnitudeOfExigence.SelectedValue),
                    FirstReceiver = this.SelectFirstReceiver.Text,
                    CurrentOwner = this.SelectAdminName.Text,
                    Remark = this.TxtRemark.Text,
                    Process = string.Empty,
                    Processor = string.Empty,
                    Result = string.Empty,
                    Feedback = string.Empty,
                    ConfirmCaller = string.Empty,
                    ConfirmFeedback = string.Empty,
                    ConfirmScore = -1,
                    Status = 0,
                    Defendant = this.CrmSelectAgentName.Text
                });
            }
            return flag;
        }

        /// <summary>
        /// Applies the form values to the record stored by ShowModifyInfo and saves it. Without a
        /// stored record or with invalid input, it returns false. The object must be serializable
        /// to survive in ViewState.
        /// </summary>
        private bool Update()
        {
            if ((this.ViewState["Info"] != null) && Page.IsValid)
            {
                ComplainItemInfo info = this.ViewState["Info"] as ComplainItemInfo;
                info.DateAndTime = DataConverter.CDate(this.TxtDateAndTime.Text);
                info.Title = this.TxtTitle.Text;
                info.ClientId = DataConverter.CLng(this.SelectClient.DataKey);
                info.ContacterId = DataConverter.CLng(Request.Form[this.DropContacterId.UniqueID]);
                info.ComplainType = DataConverter.CLng(this.DropComplainType.SelectedValue);
                info.ComplainMode = DataConverter.CLng(this.DropComplainMode.SelectedValue);
                info.MagnitudeOfExigence = DataConverter.CLng(this.DropMagnitudeOfExigence.SelectedValue);
                info.Content = this.TxtContent.Text;
                info.FirstReceiver = this.SelectFirstReceiver.Text;
                info.CurrentOwner = this.SelectAdminName.Text;
                info.Remark = this.TxtRemark.Text;
                info.Defendant = this.CrmSelectAgentName.Text;
                return Complain.Update(info);
            }
            return false;
        }

        /// <summary>
        /// Saves according to HdnAction. New records return to the order page when an OrderID is
        /// given. Example: OrderID=12 leads to "../Shop/OrderManage.aspx?OrderID=12".
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                string url = "ComplainManage.aspx";
                if (this.HdnAction.Value == "Modify")
                {
                    if (this.Update())
                    {
                        base.WriteSuccessMsg("恭喜，修改投诉记录成功！", url);
                    }
                    else
                    {
                        base.WriteErrMsg("<li>修改投诉记录失败！</li>", url);
                    }
                }
                else
                {
                    int num = BasePage.RequestInt32("OrderID");
                    if (num > 0)
                    {
                        url = "../Shop/OrderManage.aspx?OrderID=" + num;
                    }
                    else
                    {
                        url = "ComplainManage.aspx";
                    }

                    if (this.SaveAdd())
                    {
                        base.WriteSuccessMsg("恭喜，添加投诉记录成功！", url);
                    }
                    else
                    {
                        base.WriteErrMsg("<li>添加投诉记录失败！</li>", url);
                    }
                }
            }
        }

        public string GetCallbackResult()
        {
            return this.contacter;
        }

        /// <summary>
        /// Converts the argument to a client id and builds a complete select element. Its name and
        /// id match DropContacterId, so the swapped-in list posts under the same key SaveAdd and
        /// Update read. Contact names are HTML-encoded, and the builder starts with room for 256
        /// characters.
        /// </summary>
        public void RaiseCallbackEvent(string eventArgument)
        {
            Dictionary<int, string> contacterListByClientId = Contacter.GetContacterListByClientId(DataConverter.CLng(eventArgument));
            StringBuilder builder = new StringBuilder(0x100);
            builder.Append("<select name='" + this.DropContacterId.UniqueID + "' id='" + this.DropContacterId.ClientID + "'>");
            foreach (KeyValuePair<int, string> pair in contacterListByClientId)
            {
                builder.Append("<option value='" + pair.Key.ToString() + "'>" + DataSecurity.HtmlEncode(pair.Value) + "</option>");
            }
            builder.Append("</select>");
            this.contacter = builder.ToString();
        }

        /// <summary>
        /// Goes back to the originating order when a positive OrderID is in the query string, and
        /// to the complaint list otherwise.
        /// </summary>
        protected void BtnReturn_Click(object sender, EventArgs e)
        {
            int num = BasePage.RequestInt32("OrderID");
            if (num > 0)
            {
                BasePage.ResponseRedirect("../Shop/OrderManage.aspx?OrderID=" + BasePage.RequestInt32("OrderID"));
            }
            else
            {
                BasePage.ResponseRedirect("ComplainManage.aspx");
            }
        }
    }
}
