/*
 * Shows one complaint record read-only and lets an admin record first its handling and then the
 * customer follow-up. Page_Load reads ItemId. ShowInfo loads the record, fills the display cells
 * and edit boxes, keeps the record in ViewState and puts its status in HdnStatus. ProcStatus then
 * chooses the visible buttons from that status. Each save handler takes the ViewState copy,
 * overwrites the fields of its own stage, sets the status to 2 or 3, and updates the record. It
 * returns to ComplainManage.aspx only when the update succeeds.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class ComplainShow : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected HtmlTableCell TdDateAndTime;
        protected HtmlTableCell TdTitle;
        protected HyperLink LnkClientName;
        protected HyperLink LnkContacterName;
        protected HtmlTableCell TdComplainType;
        protected HtmlTableCell TdComplainMode;
        protected HtmlTableCell TdMagnitudeOfExigence;
        protected HtmlTableCell TdDefendant;
        protected HtmlTableCell TdFirstReceiver;
        protected HtmlTableCell TdCurrentOwner;
        protected HtmlTableCell TdContent;
        protected HtmlTableCell TdRemark;
        protected HtmlTableCell TdEndTime;
        protected HtmlTableCell TdProcessor;
        protected HtmlTableCell TdProcess;
        protected HtmlTableCell TdResult;
        protected HtmlTableCell TdFeedback;
        protected HtmlTableCell TdConfirmTime;
        protected HtmlTableCell TdConfirmCaller;
        protected HtmlTableCell TdConfirmScore;
        protected HtmlTableCell TdConfirmFeedback;
        protected ExtendedButton BtnModify;
        protected ExtendedButton BtnDoProcess;
        protected ExtendedButton BtnFeedback;
        protected DradeZo.Framework.Controls.DatePicker DpkEnd;
        protected TextBox TxtEndTime;
        protected RegularExpressionValidator ValeEndTime;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrEndTime;
        protected TextBox TxtProcessor;
        protected TextBox TxtProcess;
        protected TextBox TxtResult;
        protected TextBox TxtFeedback;
        protected ExtendedButton BtnSaveProcess;
        protected DradeZo.Framework.Controls.DatePicker DpkFeedBack;
        protected TextBox TxtFreeBackTime;
        protected RegularExpressionValidator RegularExpressionValidator1;
        protected DradeZo.Framework.Controls.RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox TxtConfirmCaller;
        protected DropDownList DropConfirmScore;
        protected TextBox TxtFeedBack2;
        protected ExtendedButton BtnSaveFeedBack;
        /// <summary>
        /// Carries the requested ItemId across postbacks, and BtnModify_Click builds its redirect
        /// from it.
        /// </summary>
        protected HiddenField HdnItemId;
        /// <summary>
        /// Holds the loaded complaint's status as text. ShowInfo writes it and ProcStatus reads it,
        /// and it stays empty when no record was found.
        /// </summary>
        protected HiddenField HdnStatus;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // The score list is bound before ShowInfo so that ShowInfo can select the stored
                // ConfirmScore in it.
                Choiceset.DropDownListDataBind("PE_ServiceItem", "ConfirmScore", DropConfirmScore);
                int itemId = RequestInt32("ItemId");
                HdnItemId.Value = itemId.ToString();
                // An ItemId of 0 means the id was absent or unusable, so no record is loaded and
                // the three action buttons are hidden.
                if (itemId != 0)
                {
                    ShowInfo(itemId);
                    // Must run after ShowInfo, because it switches on the HdnStatus value that
                    // ShowInfo sets.
                    ProcStatus();
                }
                else
                {
                    BtnModify.Visible = false;
                    BtnDoProcess.Visible = false;
                    BtnFeedback.Visible = false;
                }
            }
        }

        /// <summary>
        /// 将投诉记录显示出来
        /// </summary>
        /// <param name="itemId">投诉的ItemId号</param>
        private void ShowInfo(int itemId)
        {
            ComplainItemInfo model = Complain.GetComplainById(itemId);

            // A missing record leaves every control at its markup value and leaves HdnStatus
            // empty.
            if (!model.IsNull)
            {
                // The whole record is kept so that the save handlers can change only their own
                // fields and send the rest back unchanged through Complain.Update.
                ViewState["info"] = model;
                HdnStatus.Value = model.Status.ToString();
                TdDateAndTime.InnerText = model.DateAndTime.ToString();
                TdTitle.InnerText = model.Title;
                LnkClientName.Text = Client.GetClientNameById(model.ClientId);
                LnkClientName.NavigateUrl = "ClientShow.aspx?ClientId=" + model.ClientId;
                ContacterInfo contacter = Contacter.GetContacterById(model.ContacterId);
                LnkContacterName.Text = contacter == null ? "" : contacter.TrueName;
                LnkContacterName.NavigateUrl = "ContacterShow.aspx?ContacterId=" + model.ContacterId;
                // Type, mode and urgency are stored as ids and shown by the name that
                // GetFiledNameById finds for each field.
                TdComplainType.InnerText = Complain.GetFiledNameById("ComplainType", model.ComplainType);
                TdComplainMode.InnerText = Complain.GetFiledNameById("ComplainMode", model.ComplainMode);
                TdMagnitudeOfExigence.InnerText = Complain.GetFiledNameById("MagnitudeOfExigence", model.MagnitudeOfExigence);
                TdFirstReceiver.InnerText = model.FirstReceiver;
                TdCurrentOwner.InnerText = model.CurrentOwner;
                TdContent.InnerText = model.Content;
                TdRemark.InnerText = model.Remark;
                TdEndTime.InnerText = model.EndTime.ToString();
                TdConfirmTime.InnerText = model.ConfirmTime.ToString();
                TdProcessor.InnerText = model.Processor;
                TdProcess.InnerText = model.Process;
                TdResult.InnerText = model.Result;
                TdFeedback.InnerText = model.Feedback;
                TxtProcess.Text = model.Process;
                TxtResult.Text = model.Result;
                TxtFeedback.Text = model.Feedback;
                TdDefendant.InnerText = model.Defendant;

                // The end-time editors split a stored value into a yyyy-MM-dd date and a long time
                // string. With no stored value they start at the current date and time.
                if (model.EndTime != null)
                {
                    DpkEnd.Text = model.EndTime.Value.ToString("yyyy-MM-dd");
                    TxtEndTime.Text = model.EndTime.Value.ToLongTimeString();
                }
                else
                {
                    DpkEnd.Text = DateTime.Today.ToString("yyyy-MM-dd");
                    TxtEndTime.Text = DateTime.Now.ToLongTimeString();
                }
                // The follow-up time is split the same way for the feedback editor.
                if (model.ConfirmTime != null)
                {
                    DpkFeedBack.Text = model.ConfirmTime.Value.ToString("yyyy-MM-dd");
                    TxtFreeBackTime.Text = model.ConfirmTime.Value.ToLongTimeString();
                }
                else
                {
                    DpkFeedBack.Text = DateTime.Today.ToString("yyyy-MM-dd");
                    TxtFreeBackTime.Text = DateTime.Now.ToLongTimeString();
                }

                // An empty processor defaults to the signed-in admin's name, so saving without
                // editing records that admin as processor.
                if (string.IsNullOrEmpty(model.Processor))
                {
                    TxtProcessor.Text = PEContext.Current.Admin.AdminName;
                }
                else
                {
                    TxtProcessor.Text = model.Processor;
                }
                // The caller gets the same default, but the display cell is filled only when a
                // caller was stored.
                if (string.IsNullOrEmpty(model.ConfirmCaller))
                {
                    TxtConfirmCaller.Text = PEContext.Current.Admin.AdminName;
                }
                else
                {
                    TxtConfirmCaller.Text = model.ConfirmCaller;
                    TdConfirmCaller.InnerText = TxtConfirmCaller.Text;
                }

                TxtFeedBack2.Text = model.ConfirmFeedback;
                TdConfirmFeedback.InnerText = TxtFeedBack2.Text;

                DropConfirmScore.SelectedValue = model.ConfirmScore.ToString();
                TdConfirmScore.InnerText = Service.GetFiledNameById("ConfirmScore", model.ConfirmScore);
            }
        }

        /// <summary>
        /// 根据处理状态确定显示的按钮
        /// </summary>
        private void ProcStatus()
        {
            // Status 0 leaves the record open to editing and processing. Status 2 relabels the
            // process button so it edits the processing record. Status 3 keeps only the feedback
            // button, relabelled so it edits the follow-up. Status 1, an empty value and any other
            // value leave button visibility as it was.
            switch (HdnStatus.Value)
            {
                case "0":
                    //未处理
                    BtnModify.Visible = true;
                    BtnDoProcess.Visible = true;
                    BtnFeedback.Visible = false;
                    BtnSaveFeedBack.Visible = false;
                    break;
                case "1":
                    //已分配给处理人
                    break;
                case "2":
                    //处理完成
                    BtnModify.Visible = false;
                    BtnDoProcess.Visible = true;
                    BtnDoProcess.Text = "修改处理记录";
                    break;
                case "3":
                    //客户已经回访，投诉关闭
                    BtnModify.Visible = false;
                    BtnDoProcess.Visible = false;
                    BtnFeedback.Visible = true;
                    BtnSaveProcess.Visible = false;
                    BtnFeedback.Text = "修改回访记录";
                    break;
            }
        }

        protected void BtnModify_Click(object sender, EventArgs e)
        {
            // Editing happens on Complain.aspx in Modify mode for the same item.
            ResponseRedirect("Complain.aspx?Action=Modify&ItemId=" + HdnItemId.Value);
        }

        /// <summary>
        /// 保存处理记录并且进入投诉等待客服回访阶段
        /// </summary>
        protected void BtnSaveProcess_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                ComplainItemInfo model = ViewState["info"] as ComplainItemInfo;
                // The date picker's date, formatted yyyy-MM-dd, and the typed time are joined with
                // a space, and DataConverter.CDate parses the result into the end time.
                model.EndTime = DataConverter.CDate(DpkEnd.Date.ToString("yyyy-MM-dd") + " " + TxtEndTime.Text);
                model.Processor = TxtProcessor.Text;

                model.Process = TxtProcess.Text;
                model.Result = TxtResult.Text;
                model.Feedback = TxtFeedback.Text;
                model.Status = 2;//进入投诉等待客服回访状态
                // The redirect happens only when Update reports success. Otherwise the page simply
                // renders again with its current values.
                if (Complain.Update(model))
                {
                    ResponseRedirect("ComplainManage.aspx");
                }                
            }
        }

        /// <summary>
        /// 保存投诉人回访信息，投诉完结
        /// </summary>
        protected void BtnSaveFeedBack_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                ComplainItemInfo model = ViewState["info"] as ComplainItemInfo;
                // The follow-up time is built the same way, from DpkFeedBack and TxtFreeBackTime.
                model.ConfirmTime = DataConverter.CDate(DpkFeedBack.Date.ToString("yyyy-MM-dd") + " " + TxtFreeBackTime.Text);
                model.ConfirmCaller = TxtConfirmCaller.Text;
                // The selected score text is converted to a number with DataConverter.CLng before
                // it is stored.
                model.ConfirmScore = DataConverter.CLng(DropConfirmScore.SelectedValue);
                model.ConfirmFeedback = TxtFeedBack2.Text;
                model.Status = 3;//投诉完结状态
                if (Complain.Update(model))
                {
                    ResponseRedirect("ComplainManage.aspx");
                }
            }
        }
    }
}
