/*
 * Shows one complaint record read-only and lets an admin add or edit its processing record and
 * then its follow-up record. Page_Load binds the score list, then ShowInfo loads the record by
 * ItemId, fills the display cells and edit fields, keeps the record in ViewState and calls
 * ProcStatus, which picks the buttons from the status code and the admin's permissions. On
 * postback the two save handlers take the record back out of ViewState and copy the edited fields
 * onto it. They then move the status forward (2 after processing, 3 after follow-up) and write the
 * record with Complain.Update.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public partial class ComplainShow : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                // The score list must be bound before ShowInfo runs, so that setting
                // DropConfirmScore.SelectedValue can match one of its items.
                DradeZo.SiteFactory.Bll.Accessories.Choiceset.DropDownListDataBind("PE_ServiceItem","ConfirmScore", DropConfirmScore);
                int itemId = RequestInt32("ItemId");
                HdnItemId.Value = itemId.ToString();
                // An ItemId of 0 is treated as no record: nothing is loaded and the modify,
                // process and feedback buttons are hidden.
                if (itemId != 0)
                {
                    ShowInfo(itemId);
                }
                else
                {
                    BtnModify.Visible = false;
                    BtnDoProcess.Visible = false;
                    BtnFeedback.Visible = false;

                }
            
            }
        }
        private void ShowInfo(int itemId)
        {
          ComplainItemInfo info= Complain.GetComplainById(itemId);
          if (!info.IsNull)
          {
              // The save handlers read this copy back on postback and update it, so they depend on
              // the page having first been opened with an ItemId that loaded a record.
              ViewState["info"] = info;
              // ProcStatus switches on HdnStatus, so the status has to be written here before it
              // is called.
              HdnStatus.Value = info.Status.ToString();
              ProcStatus(info);
              TdDateAndTime.InnerText = info.DateAndTime.ToString();
              TdTitle.InnerText = info.Title;
              LnkClientName.Text = Client.GetClientNameById(info.ClientId);
              LnkClientName.NavigateUrl="ClientShow.aspx?ClientId=" +info.ClientId.ToString();
            ContacterInfo con=   Contacter.GetContacterById(info.ContacterId);
              LnkContacterName.Text =  con== null ? "" : con.TrueName;
              LnkContacterName.NavigateUrl = "ContacterShow.aspx?ContacterId=" +info.ContacterId.ToString();
              TdComplainType.InnerText = Complain.GetFiledNameById("ComplainType", info.ComplainType);
              TdComplainMode.InnerText = Complain.GetFiledNameById("ComplainMode", info.ComplainMode);
              TdMagnitudeOfExigence.InnerText = Complain.GetFiledNameById("MagnitudeOfExigence",info.MagnitudeOfExigence);
              TdFirstReceiver.InnerText = info.FirstReceiver;
              TdCurrentOwner.InnerText = info.CurrentOwner;
              TdContent.InnerText = info.Content;
              TdRemark.InnerText = info.Remark;
              TdEndTime.InnerText = info.EndTime.ToString();
              TdConfirmTime.InnerText = info.ConfirmTime.ToString();
              TdProcessor.InnerText = info.Processor;
              TdProcess.InnerText = info.Process;
              TdResult.InnerText = info.Result;
              TdFeedback.InnerText = info.Feedback;
              TxtProcess.Text = info.Process;
              TxtResult.Text = info.Result;
              TxtFeedback.Text = info.Feedback;
              TdDefendant.InnerText = info.Defendant;
              
              // The end time is split into a date picker (yyyy-MM-dd) and a time text box, which
              // BtnSaveProcess_Click joins again with a space; with no stored value both default
              // to now.
              if (info.EndTime.HasValue)
              {
                  DpkEnd.Text = info.EndTime.Value.ToString("yyyy-MM-dd");
                  TxtEndTime.Text = info.EndTime.Value.ToLongTimeString();


              }
              else
              {
                  DpkEnd.Text = DateTime.Today.ToString("yyyy-MM-dd");
                  TxtEndTime.Text = DateTime.Now.ToLongTimeString();
              }
              if (info.ConfirmTime.HasValue)
              {
                  DpkFeedBack.Text = info.ConfirmTime.Value.ToString("yyyy-MM-dd");
                  TxtFreeBackTime.Text = info.ConfirmTime.Value.ToLongTimeString();


              }
              else
              {
                  DpkFeedBack.Text = DateTime.Today.ToString("yyyy-MM-dd");
                  TxtFreeBackTime.Text = DateTime.Now.ToLongTimeString();
              }
              // A record with no processor yet proposes the logged-in admin's name; the follow-up
              // caller below is defaulted the same way.
              if (string.IsNullOrEmpty(info.Processor))
              {
                  TxtProcessor.Text = PEContext.Current.Admin.AdminName;
              }
              else
              {
                   TxtProcessor.Text = info.Processor;
              }

              if (string.IsNullOrEmpty(info.ConfirmCaller))
              {
                  TxtConfirmCaller.Text = PEContext.Current.Admin.AdminName;
              }
              else
              {
                  TxtConfirmCaller.Text = info.ConfirmCaller;
                  // The read-only caller cell is filled only when a caller is stored, so it stays
                  // blank on a record not yet followed up.
                  TdConfirmCaller.InnerText = TxtConfirmCaller.Text;
              }
              TxtFeedBack2.Text = info.ConfirmFeedback;
              TdConfirmFeedback.InnerText = TxtFeedBack2.Text;
              DropConfirmScore.SelectedValue = info.ConfirmScore.ToString();
              TdConfirmScore.InnerText = Service.GetFiledNameById("ConfirmScore", info.ConfirmScore);
                
                
           
          }
        }
        /// <summary>
        /// 判断这条回访状态
        /// </summary>
        private void ProcStatus(ComplainItemInfo info)
        {
            // True when the logged-in admin is the record's first receiver, compared
            // case-insensitively after trimming; the "Own" permissions apply only in that case.
            bool isProc = string.Compare(PEContext.Current.Admin.AdminName, info.FirstReceiver.Trim(), true) == 0;
            // Status 0 allows editing and processing, 2 allows re-editing the process record and
            // adding a follow-up, and 3 allows only re-editing the follow-up; any other value
            // matches no case and leaves the buttons as the markup sets them.
            switch (HdnStatus.Value)
            {
                case "0":
                    {
                        BtnModify.Visible = true;
                        BtnDoProcess.Visible = true;
                        BtnFeedback.Visible = false;
                        BtnSaveFeedBack.Visible = false;
                        // && binds tighter than ||, so this is ModifyAll || (ModifyOwn && isProc):
                        // an admin holding only ModifyOwn gets the button enabled only on records
                        // they first received.
                        BtnModify.Enabled = RolePermissions.AccessCheck(OperateCode.ComplainModifyAll) || RolePermissions.AccessCheck(OperateCode.ComplainModifyOwn) && isProc;
                        // The chained assignment gives the process save button and the do-process
                        // button the same enabled state.
                        BtnSaveProcess.Enabled= BtnDoProcess.Enabled = RolePermissions.AccessCheck(OperateCode.ComplainProcess);

                        break;
                    }
                case "2":
                    {
                        BtnModify.Visible = false;
                        BtnDoProcess.Visible = true;
                        BtnDoProcess.Text = "修改处理记录";
                        BtnSaveProcess.Enabled = BtnDoProcess.Enabled = RolePermissions.AccessCheck(OperateCode.ComplainProcessModifyOwn) && isProc || RolePermissions.AccessCheck(OperateCode.ComplainProcessModifyAll);
                        BtnFeedback.Enabled = BtnSaveFeedBack.Enabled = RolePermissions.AccessCheck(OperateCode.ComplainFeedback);

                        break;
                    }
                case "3":
                    {
                        BtnModify.Visible = false;
                        BtnDoProcess.Visible = false;
                        BtnSaveProcess.Visible = false;
                        BtnFeedback.Text = "修改回访记录";
                        BtnFeedback.Enabled =BtnSaveFeedBack.Enabled=RolePermissions.AccessCheck(OperateCode.ComplainFeedbackModifyAll) || RolePermissions.AccessCheck(OperateCode.ComplainFeedbackModifyOwn) && isProc;
                        break;
                    }
            }
        }

        protected void BtnModify_Click(object sender, EventArgs e)
        {
            // The complaint itself is edited on Complain.aspx in Modify mode, keyed by the ItemId
            // kept in the hidden field.
            ResponseRedirect("Complain.aspx?Action=Modify&ItemId=" + HdnItemId.Value);
        }
        protected void BtnSaveProcess_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                ComplainItemInfo info = ViewState["info"] as ComplainItemInfo;
                // Rebuilds the end time as the picker's yyyy-MM-dd date, a space and the time text
                // such as "14:30:00", then parses it with DataConverter.CDate.
                info.EndTime = DataConverter.CDate(DpkEnd.Date.ToString("yyyy-MM-dd") + " " + TxtEndTime.Text);
                info.Processor = TxtProcessor.Text;
                info.Process = TxtProcess.Text;
                info.Result = TxtResult.Text;
                info.Feedback = TxtFeedback.Text;
                // Saving a process record moves the complaint to status 2, which ProcStatus then
                // treats as processed.
                info.Status = 2;
                bool sucess = Complain.Update(info);
                if (sucess)
                {
                    WriteSuccessMsg("恭喜，添加处理记录成功！", "ComplainManage.aspx");
                }
                else
                {
                    // On failure the admin returns to this same URL, ItemId included, so the page
                    // reloads the stored record.
                    WriteErrMsg("添加处理记录失败！", HttpContext.Current.Request.RawUrl);
                }
            }
        }
        protected void BtnSaveFeedBack_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                ComplainItemInfo info = ViewState["info"] as ComplainItemInfo;
                // Same date-plus-time join as the end time, using the follow-up picker and time
                // box.
                info.ConfirmTime = DataConverter.CDate(DpkFeedBack.Date.ToString("yyyy-MM-dd") + " " + TxtFreeBackTime.Text);
                info.ConfirmCaller = TxtConfirmCaller.Text;
                info.ConfirmScore = DataConverter.CLng(DropConfirmScore.SelectedValue);
                info.ConfirmFeedback = TxtFeedBack2.Text;
                // Status 3 marks the follow-up as done; from then on ProcStatus offers only the
                // follow-up edit.
                info.Status = 3;
                bool sucess = Complain.Update(info);
                if (sucess)
                {
                    WriteSuccessMsg("恭喜，添加回访记录成功！", "ComplainManage.aspx");
                }
                else
                {
                    WriteErrMsg("添加回访记录失败！", HttpContext.Current.Request.RawUrl);
                }
            }

        }
    }
}
