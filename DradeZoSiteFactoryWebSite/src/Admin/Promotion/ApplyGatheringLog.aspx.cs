/*
 * Lists withdrawal requests for administrators and lets them move each request between states: 0
 * (Apply tab), 1 (Approval), 2 (Remittances) and -1 (NoPass), with -2 selecting the unfiltered All
 * view. A tab click stores the chosen state's name in HdnState and its number in HdnKey.
 * RowDataBound then reads HdnState to decide, row by row, which action link to show and where it
 * points. Single-row commands change one state directly, batch rejection hands the selected keys
 * to DenyReasons.aspx, batch confirmation sets state 2, and the export writes approved requests as
 * an HTML table served as an Excel file.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Analytics;
using DradeZo.SiteFactory.Bll.Promotion;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Web.UI;


namespace DradeZo.SiteFactory.WebSite.Admin.Promotion
{
    /// <summary>
    /// 提现记录管理
    /// </summary>
    public partial class ApplyGatheringLog : AdminPage
    {
        /// <summary>
        /// Runs on every request, postbacks included, and puts the page back on the All tab with no
        /// checkbox column. Tab clicks are handled after Page_Load, so ShowBookmarks can override
        /// these values on the same request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {     
            LtrAll.Text = "id=\"current\"";
            HdnState.Value = "All";
            EgvApplyGathering.AutoGenerateCheckBoxColumn = false;
        }

        protected void EgvApplyGathering_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            if (e.CommandName == "Processing"|| e.CommandName=="NoPass")
            {
                // The command argument carries the request key and the target state joined by '&'.
                // For "15&1" the key is "15" and the state becomes 1. Both command names share
                // this path because the state to set travels in the argument.
                string[] str = e.CommandArgument.ToString().Split('&');
                string key = str[0].ToString();
                int state = DataConverter.CLng(str[1]);
                bool result = ApplyGathering.UpdateState(key, state);
                // The return keeps the error message from being written after a success message.
                // When UpdateState reports false, the error text says the state can no longer be
                // changed.
                if (result)
                {
                    WriteSuccessMsg("成功受理！具体信息请查看提现记录管理");
                    return;
                }
                WriteErrMsg("执行失败！已不能再更改状态！");
            }
        }

        protected void EBtnBatchApply_Click(object sender, EventArgs e)
        {
            StringBuilder strIDs = EgvApplyGathering.SelectList;
            // SelectList holds the keys of the checked rows, so an empty builder means nothing was
            // ticked.
            if (strIDs.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择任何项目！</li>");
            }
            else
            {
                // No rejection is written here. The selected keys go on the query string with
                // Action=NoPerson, and DenyReasons.aspx collects one reason and rejects them
                // together.
                BasePage.ResponseRedirect("DenyReasons.aspx?Action=NoPerson&Id=" + strIDs.ToString());
            }		
        }

        protected void ShowBookmarks(object sender, EventArgs e)
        {
            // Every tab marker is cleared first, so only the clicked tab ends up with the current
            // id.
            LtrAll.Text = string.Empty;
            LtrApply.Text = string.Empty;
            LtrRemittances.Text = string.Empty;
            LtrApproval.Text = string.Empty;
            LtrNoPass.Text = string.Empty;
            LinkButton linkButton = (LinkButton)sender;
            string strCurrent = "id=\"current\"";
            // The button's CommandArgument is the state number: -2 All, 0 Apply, 1 Approval, 2
            // Remittances, -1 NoPass. Only Apply and Approval turn on checkboxes and batch
            // rejection, and only Approval sets export and batch confirmation visible. An argument
            // outside these five leaves every marker empty and keeps the Page_Load settings.
            switch (DataConverter.CLng(linkButton.CommandArgument))
            {
                
                case -2: LtrAll.Text = strCurrent;
                    EgvApplyGathering.AutoGenerateCheckBoxColumn = false;
                    EBtnBatchApply.Visible = false;
                    HdnState.Value = "All";
                    BtnExportExcel.Visible = false;
                    break;
                case 0: LtrApply.Text = strCurrent;
                    EgvApplyGathering.AutoGenerateCheckBoxColumn = true;
                    EBtnBatchApply.Visible = true;
                    HdnState.Value = "Apply";
                    BtnExportExcel.Visible = false;
                    EBtnConfirmed.Visible = false;
                    break;
                case 1: LtrApproval.Text = strCurrent;
                    EgvApplyGathering.AutoGenerateCheckBoxColumn = true;
                    EBtnBatchApply.Visible = true;
                    HdnState.Value = "Approval";
                    BtnExportExcel.Visible = true;
                    EBtnConfirmed.Visible = true;
                    break;
                case 2: LtrRemittances.Text = strCurrent;
                    EgvApplyGathering.AutoGenerateCheckBoxColumn = false;
                    EBtnBatchApply.Visible = false;
                    EBtnConfirmed.Visible = false;
                    HdnState.Value = "Remittances";
                    BtnExportExcel.Visible = false;
                    break;
                case -1: LtrNoPass.Text = strCurrent;
                    EgvApplyGathering.AutoGenerateCheckBoxColumn = false;
                    EBtnBatchApply.Visible = false;
                    EBtnConfirmed.Visible = false;
                    HdnState.Value = "NoPass";
                    BtnExportExcel.Visible = false;
                    break;
            }
            // An empty argument leaves HdnKey unchanged; any other argument, including -2, is
            // copied as text.
            if (linkButton.CommandArgument != "")
            {
                HdnKey.Value = linkButton.CommandArgument;  
            }
        }

        /// <summary>
        /// Configures each data row's two links from the current tab in HdnState, and fills the
        /// balance label with the user's balance to two decimals. The check flag, from the access
        /// check for OperateCode.UserGrouAdd, decides whether the review link is rendered enabled.
        /// </summary>
        protected void EgvApplyGathering_RowDataBound(object sender, GridViewRowEventArgs e)
        {
           bool check= DradeZo.SiteFactory.Bll.AccessManage.RolePermissions.AccessCheck(DradeZo.SiteFactory.Enumerations.OperateCode.UserGrouAdd);
           bool check2 = DradeZo.SiteFactory.Bll.AccessManage.RolePermissions.AccessCheck(DradeZo.SiteFactory.Enumerations.OperateCode.UserGrouEdit);  
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string key = HdnState.Value;
                ExtendedAnchor anchor = (ExtendedAnchor)e.Row.FindControl("ModifyApply");
                ExtendedAnchor showInfoAnchor = (ExtendedAnchor)e.Row.FindControl("ShowInfo");
                Label lbl = (Label)e.Row.FindControl("LblBalance");
                ApplyGatheringInfo applyInfo = (ApplyGatheringInfo)e.Row.DataItem;
                string UserName = applyInfo.UserName;
                int State = applyInfo.State;
                lbl.Text = ApplyGathering.GetUserNameBalance(UserName).ToString("0.00");
                // In a filtered tab every row shares the tab's state, so the link depends only on
                // the tab. Under All it depends on each row's own State.
                switch (key)
                {
                    case "All":
                        // Disabled is set first as the default for the All view. The cases below
                        // override it, and a state not listed keeps the link disabled with its
                        // template text.
                        anchor.Disabled = true;
                        switch (State)
                        {
                            case -1:
                                anchor.Visible = false;
                                showInfoAnchor.Visible = true;
                                break;
                            case 0:
                                anchor.Disabled = !check ;
                                anchor.InnerText="审核";
                                showInfoAnchor.Visible = false;
                                break;
                            case 1:
                                anchor.Disabled = false;
                                anchor.InnerText = "确认汇款";
                                // The link opens the remittance confirmation page for this row,
                                // taking the id from the grid's data key at this row index.
                                anchor.HRef = "RemittancesConfirmed.aspx?Id=" + this.EgvApplyGathering.DataKeys[e.Row.RowIndex].Value.ToString();
                                break;
                            case 2:
                                showInfoAnchor.Visible = true;
                                anchor.Visible = false;
                                break;
                        }
                        break;
                    case "Apply":
                        anchor.Disabled = !check ; 
                        anchor.InnerText = "审核";
                        break;
                    case "Approval":
                        anchor.Disabled = false;
                        anchor.InnerText = "汇款确认";
                        anchor.HRef = "RemittancesConfirmed.aspx?Id=" + this.EgvApplyGathering.DataKeys[e.Row.RowIndex].Value.ToString();
                        break;
                    case "Remittances":
                        anchor.Disabled = true;
                        showInfoAnchor.Visible = true;
                        anchor.Visible = false;
                        break;
                    case "NoPass":
                        anchor.Visible = false;
                        showInfoAnchor.Visible = true;
                        anchor.Disabled = true;
                        break;
                }
                
            }
        }
        


        /// <summary>
        /// Rows.Count only tests that the grid shows something on its current page. The export
        /// fetches its own list, independent of the tab and paging.
        /// </summary>
        protected void BtnExportExcel_Click(object sender, EventArgs e)
        {
            if (this.EgvApplyGathering.Rows.Count > 0)
            {
                // Every approved request (state "1") from the first row on.
                IList<ApplyGatheringInfo> applyInfoList = ApplyGathering.GetApplyGatheringInfoList(0, int.MaxValue, "1", 0, "");
                StringBuilder str = new StringBuilder(); 
                // Clearing the response first drops page output already buffered, so the download
                // holds only the table written below.
                Response.Clear();
                Response.AppendHeader("content-disposition", "attachment;filename=ApplyGathering.xls");
                // GB2312 is the encoding used to write the Chinese header text and names into the
                // file.
                Response.ContentEncoding = System.Text.Encoding.GetEncoding("GB2312");
                Response.ContentType = "application/vnd.ms-excel";  
                str.Append("<table border='1' cellspacing='1' style='border-collapse: collapse;table-layout:fixed' id='AutoNumber1' height='32'>");
                str.Append("<tr>");
                NewCell(str, new string[] { "申请ID", "用户名", "申请金额", "实际支付金额", "银行", "开户行", "开户人", "银行账号", "卡号" });
                str.Append("</tr>");
       			foreach(ApplyGatheringInfo applyInfo in applyInfoList )	
			    {
                    UserAccountInfo userInfo;
                    // Bank details come from the member's account record, looked up by user name
                    // once per exported request.
                    userInfo = DradeZo.SiteFactory.Bll.Promotion.UserAccount.GetUserAccountInfoByUserName(applyInfo.UserName);
                    str.Append("<tr>");
                    NewCell(str, new string[] { 
                    applyInfo.ID.ToString(),
                    DataSecurity.HtmlEncode(applyInfo.UserName),
                    DataSecurity.HtmlEncode(applyInfo.Amount.ToString("0.00") + "元"),
                    DataSecurity.HtmlEncode(applyInfo.RealityAmount.ToString("0.00") + "元"),
                    DataSecurity.HtmlEncode(userInfo.Bank),
                    DataSecurity.HtmlEncode(userInfo.OpeningBank),
                    DataSecurity.HtmlEncode(userInfo.HolderName),
                    DataSecurity.HtmlEncode(userInfo.Account.ToString()),
                    DataSecurity.HtmlEncode(userInfo.CardNum.ToString()),});
                    str.Append("</tr>");
                }
                Response.Write(str.ToString());
                // Response.End stops the page here, so the normal page markup is not appended to
                // the file.
                Response.End();

            }
            else
            {
               WriteErrMsg("没有任何项！");
            }
        }
        /// <summary>
        /// Appends one bold, centred cell per value. The '@' number format is Excel's text format,
        /// so account and card numbers appear as written rather than being reformatted as numbers.
        /// Values are appended as given; the caller HTML-encodes the data fields.
        /// </summary>
        private void NewCell(StringBuilder sb, params string[] values)
        {
            foreach (var value in values)
            {
                sb.Append("<td align='center'  style='vnd.ms-excel.numberformat:@'><b>").Append(value).Append("</b></td>");
            }
        }
        /// <summary>
        /// Marks every checked request as state 2, the value the Remittances tab lists.
        /// ShowBookmarks makes this button visible only on the Approval tab.
        /// </summary>
        protected void EBtnConfirmed_Click(object sender, EventArgs e)
        {
            StringBuilder strIDs = EgvApplyGathering.SelectList;
            if (strIDs.Length == 0)
            {
                WriteErrMsg("<li>对不起，您还没选择任何项目！</li>");
            }
            else
            {
                if (ApplyGathering.AllUpdateState(strIDs.ToString(), 2))
                {
                    WriteSuccessMsg("成功受理！具体信息请查看提现记录管理");
                    return;
                }
                WriteErrMsg("执行失败！");
            }
        }
    }
}
