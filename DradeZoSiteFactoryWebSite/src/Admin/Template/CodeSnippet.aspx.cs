/*
 * Admin page for adding or editing one code snippet. Page_Load stores the FullName and Action
 * request values in fields, fills the form on first load and binds the category list.
 * BtnSave_Click then reads those fields to choose between an update under the old key and an
 * existence check followed by an add.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Templates;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    public partial class CodeSnippet : AdminPage
    {
        /// <summary>
        /// A case-insensitive match on "modify" switches both the title and the save path to
        /// editing.
        /// </summary>
        private string _action;
        /// <summary>
        /// Key of the snippet being edited. It is read on every request so that BtnSave_Click,
        /// which runs after Page_Load, still has it.
        /// </summary>
        private string _fullName;
        protected void Page_Load(object sender, EventArgs e)
        {
            _fullName = RequestString("FullName").Trim();
            _action = RequestString("Action").Trim();
            // The form is filled only when the request is not a postback, so the user's edits are
            // not overwritten by stored values.
            if(!Page.IsPostBack&&!string.IsNullOrEmpty(_fullName))
            {
                var content = CodeSnippetManage.GetCodeSnippetContent(_fullName);
                TxtName.Text = content.Name;
                TxtCategory.Text = content.Category;
                TxtDescription.Text = content.Description;
                TxtContent.Text = content.Content;
            }
            if(string.Compare(_action,"Modify",true)==0)
            {
                SpanTitle.InnerText = "修改代码段";
            }
            InitDropCategory();
            DropCategory.Attributes.Add("onchange","changeText()");
        }

        /// <summary>
        /// 初始化类型下拉列表
        /// </summary>
        private void InitDropCategory()
        {
            DropCategory.DataSource = CodeSnippetManage.GetCodeSnippetCategoryList();
            var item = new ListItem();
            item.Text = "选择分类";
            item.Value = "noneType";
            // The placeholder is inserted before DataBind, with AppendDataBoundItems set, so the
            // bound categories follow it instead of replacing it.
            DropCategory.Items.Insert(0, item);
            DropCategory.AppendDataBoundItems = true;
            DropCategory.DataBind();
        }

        protected void BtnSave_Click(object sender, EventArgs e)
        {
            var model = new CodeSnippetInfo
                            {
                                Name = TxtName.Text.Trim(),
                                Category= TxtCategory.Text.Trim(),
                                FullName = TxtName.Text.Trim() + "$$$" + TxtCategory.Text.Trim(),
                                Description = TxtDescription.Text.Trim(),
                                Content = TxtContent.Text.Trim(),
                                UpdateTime = DateTime.Now
                           };
            if (string.Compare(_action, "modify", true)==0)
            {
                // The old key _fullName finds the entry. The model's FullName may differ if the
                // name or category changed.
                if(CodeSnippetManage.Update(_fullName,model))
                {
                    WriteSuccessMsg("修改代码段成功！","CodeSnippetManage.aspx");
                }else
                {
                    WriteErrMsg("修改代码段失败！");
                }
            }else
            {
                // An existing key stops the add. The return keeps Add from running after the error
                // is written.
                if (CodeSnippetManage.CodeSnippetExists(model.FullName))
                {
                    WriteErrMsg("添加代码段失败，目标分类中已经存在！");
                    return;
                }
                if (CodeSnippetManage.Add(model))
                {
                    WriteSuccessMsg("添加代码段成功！","CodeSnippetManage.aspx");
                }else
                {
                    WriteErrMsg("添加代码段失败！");
                }

            }
        }
    }
}
