/*
 * Admin page for creating or editing a CRM reminder tied to a client and one of its contacts. On
 * first load it fills the relation-type list, preselects the client from the query string if one
 * is given, defaults the reminder time to one day ahead, loads an existing reminder when Action is
 * Modify, and registers a client-side GetContacterList function. That function triggers an ASP.NET
 * client callback: RaiseCallbackEvent builds a select element of the chosen client's contacts into
 * the contacter field, and GetCallbackResult hands that HTML back to the browser. On submit, the
 * form values are copied into a reminder model that is either updated or added.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;

using System.Text;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.ExtendedControls;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using System.Web.UI.WebControls.Adapters;


namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class RemindItem : AdminPage, ICallbackEventHandler
    {
        /// <summary>
        /// Carries the HTML built in RaiseCallbackEvent to GetCallbackResult; ASP.NET calls the two
        /// in that order within one callback request.
        /// </summary>
        private string contacter;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager ScriptManager1;
        protected DradeZo.Framework.Controls.AlternateLiteral LblTitle;
        protected CrmSelectControl SelectClient;
        protected Label LabClientID;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrClientName;
        protected DropDownList DropContacterID;
        protected DropDownList DropBookingType;
        protected CheckBox RemindByEmail;
        protected CheckBox RemindBySms;
        protected CheckBox RemindByTips;
        protected TextBox TxtServiceTime;
        protected DradeZo.Framework.Controls.RegexValidator DateValidator1;
        protected TextBox TxtRemindContent;
        protected ExtendedButton EBtnSubmit;
        protected ExtendedButton EBtnCancel;
        protected ExtendedButton EBtnReturnManage;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                //绑定联系活动类型
                Choiceset.DropDownListDataBind("PE_ClientAnnal", "RelationType", DropBookingType);


                // A positive clientid means the page was opened from a client's page, so the
                // client and its contacts are preset and the cancel button leads back there.
                int clientid = RequestInt32("clientid");
                if (clientid > 0)
                {

                    //从客户页面进入时隐藏返回管理按钮
                    EBtnReturnManage.Visible = false;
                    LabClientID.Text = clientid.ToString();
                    SelectClient.Text = Client.GetClientById(clientid).ClientName;
                    SelectClient.DataKey = clientid.ToString();
                    DropContacterIdBind(clientid);
                }
                else
                {
                    //显示管理页面提醒
                    EBtnCancel.Visible = false;
                }

                //设置默认时间
                TxtServiceTime.Text = DateTime.Now.AddDays(1).ToString();

                //修改
                if (RequestString("Action") == "Modify")
                {
                    // Runs after the defaults above, so in Modify mode the stored client, contact
                    // and time replace them.
                    showModify();
                }

                //获取CallBack客户端调用函数
                String cbReference = Page.ClientScript.GetCallbackEventReference(this, "arg", "BindContacterList", "this",
                "BindContacterList", true);
                //将客户端调用函数返回给js脚本
                String callBackScript = "function GetContacterList(arg,context){" + cbReference + ";}";

                // The browser passes the selected client id as "arg"; BindContacterList handles
                // both the success and the error result, and the final true in the reference makes
                // the call asynchronous.
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "GetContacterList", callBackScript, true);
            }
        }

        /// <summary>
        /// Contacts come keyed by id; binding happens only when at least one exists, so an empty
        /// result leaves the list untouched. "key" and "value" resolve to the Key and Value of each
        /// pair.
        /// </summary>
        private void DropContacterIdBind(int clientId)
        {
            Dictionary<int, string> c = Contacter.GetContacterListByClientId(clientId);
            LabClientID.Text = clientId.ToString();
            if (c.Count > 0)
            {
                DropContacterID.DataSource = c;
                DropContacterID.DataValueField = "key";
                DropContacterID.DataTextField = "value";
                DropContacterID.DataBind();
            }
        }

        private void showModify()
        {
            RemindItemInfo model = new RemindItemInfo();
            // The instance created on the line above is replaced by the loaded record.
            model = DradeZo.SiteFactory.Bll.Crm.RemindItem.GetInfoByRemindId(RequestInt32("remindid"));

            SelectClient.ButtonEnabled = false;
            int clientid = model.CorrelativeClient;
            LabClientID.Text = clientid.ToString();
            SelectClient.Text = Client.GetClientById(clientid).ClientName;
            DropContacterIdBind(clientid);

            RemindByTips.Checked = model.RemindByTips;
            DropBookingType.SelectedValue = model.RelationType;
            // Stored content has the form "联系<name>客户!<text>", so everything through the first '!'
            // is dropped. For example, "联系Acme客户!call back" yields "call back". With no '!',
            // IndexOf gives -1 and the whole string is kept.
            TxtRemindContent.Text = model.RemindContent.Substring(model.RemindContent.IndexOf('!') + 1);

            try
            {
                // Assigning a value absent from the bound items throws, so the catch leaves no
                // contact selected instead of failing the page.
                DropContacterID.SelectedValue = model.CorrelativeContacter;
            }
            catch
            {
                //没有绑定过的联系人
            }

            // Written in a fixed format so DataConverter.CDate can parse it back on submit.
            TxtServiceTime.Text = model.RemindTime.ToString("yyyy-MM-dd HH:mm:ss");
            RemindByEmail.Checked = model.RemindByEmail;
            RemindBySms.Checked = model.RemindBySms;
        }

        protected void EBtnSubmit_Click(object sender, EventArgs e)
        {
            //修改预约提醒
            if (RequestString("Action") == "Modify")
            {
                RemindItemInfo model = DradeZo.SiteFactory.Bll.Crm.RemindItem.GetInfoByRemindId(RequestInt32("remindid"));
                // Read from the raw post, not SelectedValue, because the callback may have
                // replaced the select in the browser with options the server never bound; the new
                // element keeps the same name, so its choice still arrives under this key.
                model.CorrelativeContacter = Request.Form[DropContacterID.UniqueID];
                model.RelationType = DropBookingType.SelectedValue;
                model.RemindByEmail = RemindByEmail.Checked;
                model.RemindByTips = RemindByTips.Checked;
                model.RemindBySms = RemindBySms.Checked;

                //联系'客户名称'客户!客户留言 

                model.RemindContent = "联系" + SelectClient.Text + "客户!" + TxtRemindContent.Text;
                model.RemindTime = DataConverter.CDate(TxtServiceTime.Text);
                // The success message and redirect happen only when Update returns true; otherwise
                // the page simply re-renders.
                if (DradeZo.SiteFactory.Bll.Crm.RemindItem.Update(model))
                {
                    WriteSuccessMsg("修改提醒记录成功！", "RemindItemManage.aspx");
                }
            }
            else  //添加预约提醒
            {
                RemindItemInfo model = new RemindItemInfo();
                model.ClientName = SelectClient.Text;
                // DataKey holds the client id, set on load or by the client selector.
                model.CorrelativeClient = DataConverter.CLng(SelectClient.DataKey);
                model.CorrelativeContacter = Request.Form[DropContacterID.UniqueID];
                model.Creater = PEContext.Current.Admin.AdminName;
                model.CreateTime = DateTime.Now;
                model.RelationType = DropBookingType.SelectedValue;
                model.RemindByEmail = RemindByEmail.Checked;
                model.RemindBySms = RemindBySms.Checked;
                model.RemindByTips = RemindByTips.Checked;

                //联系'客户名称'客户!客户留言 
                model.RemindContent = "联系" + SelectClient.Text + "客户!" + TxtRemindContent.Text;
                model.RemindTime = DataConverter.CDate(TxtServiceTime.Text);
                // New reminders start with Status false.
                model.Status = false;

                if (DradeZo.SiteFactory.Bll.Crm.RemindItem.Add(model))
                {
                    WriteSuccessMsg("添加提醒记录成功！", "RemindItemManage.aspx");
                }
            }
        }

        protected void EBtnCancel_Click(object sender, EventArgs e)
        {
            // Returns to the client's page with the id and name from the selector.
            ResponseRedirect("ClientShow.aspx?ClientID=" + SelectClient.DataKey + "&ClientName=" + SelectClient.Text);
        }
        protected void EBtnReturnManage_Click(object sender, EventArgs e)
        {
            ResponseRedirect("RemindItemManage.aspx");
        }


        public string GetCallbackResult()
        {
            return contacter;
        }

        /// <summary>
        /// eventArgument is the client id, converted with CLng. The select gets DropContacterID's
        /// UniqueID as name and ClientID as id, so it replaces the server list and posts as the
        /// field read on submit. Names are HTML-encoded, and a client with no contacts yields an
        /// empty select.
        /// </summary>
        public void RaiseCallbackEvent(string eventArgument)
        {

            Dictionary<int, string> contacterList = DradeZo.SiteFactory.Bll.Crm.Contacter.GetContacterListByClientId(DataConverter.CLng(eventArgument));
            StringBuilder sb = new StringBuilder(256);

            sb.Append("<select name='" + DropContacterID.UniqueID + "' id='" + DropContacterID.ClientID + "'>");
            foreach (KeyValuePair<int, string> item in contacterList)
            {
                sb.Append("<option value='" + item.Key.ToString() + "'>" + HttpUtility.HtmlEncode(item.Value) + "</option>");
            }
            sb.Append("</select>");
            contacter = sb.ToString();
        }
    }
}
