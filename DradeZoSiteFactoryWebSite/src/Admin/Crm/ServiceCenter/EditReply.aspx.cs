/*
 * Edits the text of one reply to a customer question. The question and reply IDs from the query
 * are held in hidden fields so they survive postback. The reply model is loaded once and kept in
 * ViewState; saving writes the edited content back and returns to that question's reply page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Crm;
using DradeZo.SiteFactory.Model.Crm;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm.ServiceCenter
{
    public class EditReply : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.Framework.Controls.Editor.PEeditor EditQuestionContent;
        protected CheckBox ChkIsReplace;
        protected Button BtnSave;
        protected Button btnReturn;
        protected DradeZo.Framework.Controls.FckEditorValidator FckEditorValidator1;
        protected HiddenField HdnQuestionId;
        protected HiddenField HdnReplyId;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                HdnQuestionId.Value = RequestString("QuestionID");
                HdnReplyId.Value = RequestString("ReplyId");
                // Both IDs are needed: the reply ID to load the reply, and the question ID for the
                // return link after saving.
                if (string.IsNullOrEmpty(HdnQuestionId.Value) || string.IsNullOrEmpty(HdnReplyId.Value))
                    WriteErrMsg("请选择要修改的回复！", "ServiceCenterManage.aspx");
                var model = Reply.GetReplyById(DataConverter.CLng(HdnReplyId.Value));
                if (model.IsNull)
                {
                    WriteErrMsg("没有此回复！", "ServiceCenterManage.aspx");
                    return;
                }
                // The model is stored only after the IsNull check passes, and BtnSave_Click reads
                // it back from here.
                ViewState["info"] = model;
                EditQuestionContent.Value = model.ReplyContent;
            }
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            var model = (ReplyInfo)ViewState["info"];
            model.ReplyContent = EditQuestionContent.Value;
            // With the replace box checked, the reply is credited to the admin who is signed in
            // now; when it is unchecked, the original creator is kept.
            if (ChkIsReplace.Checked)
                model.ReplyCreator = PEContext.Current.Admin.AdminName;
            if (Reply.Update(model))
                WriteSuccessMsg("回复修改成功！", "ReplyQuestion.aspx?ID=" + HdnQuestionId.Value);
            else
                WriteErrMsg("修改失败！");
        }
    }
}
