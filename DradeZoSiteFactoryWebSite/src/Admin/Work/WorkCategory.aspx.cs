/*
 * Serves an admin form that creates or edits a work category, depending on the lowercased "action"
 * query value, which defaults to "add". On first load it binds the custom form models into a
 * repeater and the workflows into a drop-down. It then either fills the form from an existing
 * category ("modify", found by "id") or shows the path of the parent ("pid") that a new child will
 * go under. Ancestor paths come from GetParentPath, which follows ParentId links up to a root
 * (ParentId 0). On submit the category is added or updated first. Only if that succeeds are the
 * checked repeater rows gathered by GetDataFromRepeater and saved as the category's bound custom
 * forms.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.WorkFlow;
using DradeZo.SiteFactory.Model.Work;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.Framework.Controls;

namespace DradeZo.SiteFactory.WebSite.Admin.Work 
{
    public partial class WorkCategoryUI : AdminPage 
    {
        /// <summary>
        /// Read on every request, postbacks included, so BtnSubmit_Click sees the same mode the
        /// page was opened with.
        /// </summary>
        private string action;

        protected void Page_Load(object sender, EventArgs e)
        {
            action = RequestStringToLower("action", "add");

            if (!Page.IsPostBack)
            {
                // Both lists are bound only on first load, so on postback their rows and items
                // come from view state. Binding the repeater raises
                // RepCustomFormTemplate_ItemDataBound once for each row.
                IList<ModelInfo> customFormList = ModelManager.GetModelList(ModelType.CustomForm, ModelShowType.Work);
                RepCustomFormTemplate.DataSource = customFormList;
                RepCustomFormTemplate.DataBind();

                IList<WorkFlowsInfo> workFlowsList = DradeZo.SiteFactory.Bll.Contents.WorkFlow.GetWorkFlowsList();
                DropWorkFlow.DataSource = workFlowsList;
                DropWorkFlow.DataBind();
            }

            if (action == "modify")
            {
                if (!Page.IsPostBack)
                {
                    int id = RequestInt32("id");
                    WorkCategoryInfo workCategoryInfo = WorkCategory.GetWorkCategoryById(id);
                    // A top-level category (ParentId 0) has no ancestors, so the parent path row
                    // stays hidden.
                    if (workCategoryInfo.ParentId != 0)
                    {
                        TrParentPath.Visible = true;
                        LitParentPath.Text = GetParentPath(workCategoryInfo);
                    }
                    TxtName.Text = workCategoryInfo.Name;
                    TxtDescription.Text = workCategoryInfo.Description;
                    
                    // The drop-down was bound above, so this selects the category's workflow among
                    // the loaded items.
                    DropWorkFlow.SelectedValue = workCategoryInfo.FlowId.ToString();
                }
            }
            else
            {
                // When pid is missing or not positive, the new category is shown with no parent
                // path.
                int pid = RequestInt32("pid");
                if (pid > 0)
                {
                    WorkCategoryInfo parentWorkCategoryInfo = WorkCategory.GetWorkCategoryById(pid);
                    TrParentPath.Visible = true;
                    // The path shown must end at the parent itself, because GetParentPath stops
                    // one level above the category it is given. For example, adding under C, whose
                    // parent is B under root A, gives "A>>B" + ">>" + "C".
                    if (parentWorkCategoryInfo.ParentId != 0)
                    {
                        LitParentPath.Text = GetParentPath(parentWorkCategoryInfo) + ">>" + parentWorkCategoryInfo.Name;
                    }
                    else
                    {
                        LitParentPath.Text = parentWorkCategoryInfo.Name;
                    }

                }
            }
        }

        protected void RepCustomFormTemplate_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator rows carry no model, so only data rows are filled.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // The id comes from the query string, so rows are pre-checked only when a positive
                // id is present, as in modify mode.
                int id = RequestInt32("id");
                if (id > 0)
                {
                    ModelInfo customForm = (ModelInfo)e.Item.DataItem;
                    WorkCategoryCustomFormInfo workCategoryCustomFormInfo = WorkCategory.GetBoundCustomForm(id, customForm.ModelId);
                    // A non-null result means this model is already bound to the category, so its
                    // row is checked and its stored user and admin template names are shown.
                    if (!workCategoryCustomFormInfo.IsNull)
                    {
                        ((CheckBox)e.Item.FindControl("ChkModel")).Checked = true;
                        ((TextBox)e.Item.FindControl("FileCUserTemplate")).Text = workCategoryCustomFormInfo.TemplateOfUser;
                        ((TextBox)e.Item.FindControl("FileCAdminTemplate")).Text = workCategoryCustomFormInfo.TemplateOfAdmin;
                    }
                }
            }
        }

        /// <summary>
        /// 获得父级路径
        /// </summary>
        private string GetParentPath(WorkCategoryInfo workCategoryInfo)
        {
            // Walks up from the given category's parent, putting each ancestor's name in front
            // with ">>", until it reaches a category with ParentId 0. The given category's own
            // name is left out. Example: for C under B under root A, it loads B giving "B", then A
            // giving "A>>B", and stops. Both callers pass only categories whose ParentId is not 0.
            WorkCategoryInfo parentWorkCategoryInfo = WorkCategory.GetWorkCategoryById(workCategoryInfo.ParentId);
            string parentPath = parentWorkCategoryInfo.Name;
            bool flag = (parentWorkCategoryInfo.ParentId == 0) ? false : true;
            while (flag)
            {
                parentWorkCategoryInfo = WorkCategory.GetWorkCategoryById(parentWorkCategoryInfo.ParentId);
                parentPath = parentWorkCategoryInfo.Name + ">>" + parentPath;
                if (parentWorkCategoryInfo.ParentId == 0)
                {
                    flag = false;
                }
            }
            return parentPath;
        }

        /// <summary>
        /// 获取已绑定的模型表单
        /// </summary>
        private IList<WorkCategoryCustomFormInfo> GetDataFromRepeater(int id)
        {
            // Only checked rows are returned. Each is tied to the given category id, with its
            // model id parsed from the row's hidden field by DataConverter.CLng. Unchecked rows
            // are left out even if their template boxes hold text.
            IList<WorkCategoryCustomFormInfo> workCategoryCustomFormList = new List<WorkCategoryCustomFormInfo>();
            foreach (RepeaterItem item in RepCustomFormTemplate.Items)
            {
                if (item.ItemType == ListItemType.Item || item.ItemType == ListItemType.AlternatingItem)
                {
                    string userFileName = ((TextBox)item.FindControl("FileCUserTemplate")).Text;
                    string adminFileName = ((TextBox)item.FindControl("FileCAdminTemplate")).Text;

                    if (((CheckBox)item.FindControl("ChkModel")).Checked)
                    {
                        WorkCategoryCustomFormInfo workCategoryCustomFormInfo = new WorkCategoryCustomFormInfo();
                        workCategoryCustomFormInfo.WorkCategoryId = id;
                        workCategoryCustomFormInfo.CustomFormId = DataConverter.CLng(((HiddenField)item.FindControl("HdnModelId")).Value);
                        workCategoryCustomFormInfo.TemplateOfUser = userFileName;
                        workCategoryCustomFormInfo.TemplateOfAdmin = adminFileName;

                        workCategoryCustomFormList.Add(workCategoryCustomFormInfo);

                    }

                }
            }
            return workCategoryCustomFormList;
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            
            // Any action other than "add" takes the update path, which reads the category id from
            // the query string.
            if (action == "add")
            {
                WorkCategoryInfo workCategoryNewInfo = new WorkCategoryInfo();
                workCategoryNewInfo.Name = TxtName.Text;
                workCategoryNewInfo.Description = TxtDescription.Text;
                // A missing pid defaults to 0, which makes the new category top-level.
                workCategoryNewInfo.ParentId = RequestInt32("pid", 0);
                workCategoryNewInfo.OrderId = 0;
                
                workCategoryNewInfo.FlowId = DataConverter.CLng(DropWorkFlow.SelectedValue);
                
                
                // Bound forms are saved only after Add succeeds, using the Id read back from the
                // info object.
                if (WorkCategory.Add(workCategoryNewInfo))
                {
                    WorkCategory.AddBoundCustomFormList(workCategoryNewInfo.Id, GetDataFromRepeater(workCategoryNewInfo.Id));

                    // The script reloads the left frame, which holds the category tree, so the
                    // change shows there.
                    Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                    // The success message points to the modify view of the new category.
                    WriteSuccessMsg("添加成功！", "WorkCategory.aspx?action=Modify&id=" + workCategoryNewInfo.Id);
                }
                else
                {
                    WriteErrMsg("添加失败！");
                }
            }
            else
            {
                int id = RequestInt32("id");
                // Starting from the stored record keeps ParentId and OrderId, which this form does
                // not edit; only name, description and workflow are replaced.
                WorkCategoryInfo workCategoryEditInfo = WorkCategory.GetWorkCategoryById(id);
                workCategoryEditInfo.Name = TxtName.Text;
                workCategoryEditInfo.Description = TxtDescription.Text;
                workCategoryEditInfo.FlowId = DataConverter.CLng(DropWorkFlow.SelectedValue);
                
                if (WorkCategory.Update(workCategoryEditInfo))
                {
                    WorkCategory.AddBoundCustomFormList(workCategoryEditInfo.Id, GetDataFromRepeater(workCategoryEditInfo.Id));

                    Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                    WriteSuccessMsg("修改成功！");
                }
                else
                {
                    WriteErrMsg("修改失败！");
                }
            }
        }
}
}
