/*
 * Adds a new question type or renames an existing one. The Action query value chooses the mode:
 * Modify means edit, and anything else means add. In edit mode the type ID from the query is kept
 * in a hidden field on first load and read again on save. Either outcome returns to
 * QuestionTypeManage.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Crm;

namespace DradeZo.SiteFactory.WebSite.Admin.Crm
{
    public class QuestionType : AdminPage
    {
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected Label LblTitle;
        protected TextBox TxtCategoryName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrName;
        protected HiddenField HdnCategoryId;
        protected Button BtnSave;
        protected Button BtnCancel;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the Modify action loads existing data; when adding, the form starts empty and
            // the title label keeps its markup text.
            if (!IsPostBack && RequestString("Action") == "Modify")
            {
                LblTitle.Text = "修改";
                int typeId = RequestInt32("ID");
                if (typeId <= 0)
                {
                    WriteErrMsg("请选择要修改的问题类型！");
                    return;
                }
                // The ID goes into a hidden field so that BtnSave_Click reads it from the posted
                // form. A non-positive ID returns earlier and leaves the field unset.
                HdnCategoryId.Value = typeId.ToString();
                TxtCategoryName.Text = DradeZo.SiteFactory.Bll.Crm.QuestionType.GetTypeName(typeId);
            }
        }

        protected void BtnCancel_Click(object sender, EventArgs e)
        {
            ResponseRedirect("QuestionTypeManage.aspx");
        }
        
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (IsValid)
            {
                if (RequestString("Action") == "Modify")
                {
                    if (DradeZo.SiteFactory.Bll.Crm.QuestionType.Update(DataConverter.CLng(HdnCategoryId.Value), TxtCategoryName.Text))
                        WriteSuccessMsg("成功修改问题类型！", "QuestionTypeManage.aspx");
                    else
                        WriteErrMsg("修改失败！");
                }
                else
                {
                    // New names are trimmed before they reach the business layer.
                    if (DradeZo.SiteFactory.Bll.Crm.QuestionType.Add(TxtCategoryName.Text.Trim()))
                        WriteSuccessMsg("成功添加问题类型！", "QuestionTypeManage.aspx");
                    else
                        WriteErrMsg("添加失败！");
                }
            }
        }
    }
}
