/*
 * Admin form for adding or editing a work category, its workflow and the custom forms bound to it
 * with their user, admin and admin-view templates. On first load Page_Load binds the custom form
 * models and workflows. It then fills the fields from the stored category when modifying, or shows
 * the parent path when adding under a parent. Each repeater row's check box and template paths
 * come either from existing bindings or from defaults. BtnSubmit_Click saves the category before
 * writing the checked rows as its bound forms.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.Work;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public class WorkCategoryUI : AdminPage
    {
        /// <summary>
        /// Set at the start of every Page_Load, which runs before BtnSubmit_Click, so the click
        /// handler sees the current action.
        /// </summary>
        string action;

        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.Framework.Controls.AlternateLiteral AltrTitle;
        protected HtmlTableRow TrParentPath;
        protected Literal LitParentPath;
        protected TextBox TxtName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrBankShortName;
        protected TextBox TxtDescription;
        protected PlaceHolder WorkFlowTips;
        protected DropDownList DropWorkFlow;
        protected Repeater RepCustomFormTemplate;
        protected DradeZo.Framework.Controls.AlternateButton BtnSubmit;

        protected void Page_Load(object sender, EventArgs e)
        {
            action = RequestStringToLower("action", "add");
            if (!Page.IsPostBack)
            {
                //绑定模型下拉
                IList<ModelInfo> modelInfoList = ModelManager.GetModelList(ModelType.CustomForm, ModelShowType.None);
                // Binding the models raises RepCustomFormTemplate_ItemDataBound for each row.
                RepCustomFormTemplate.DataSource = modelInfoList;
                RepCustomFormTemplate.DataBind();

                //绑定流程
                IList<WorkFlowsInfo> workFlowInfoList = Bll.Contents.WorkFlow.GetWorkFlowsList();
                // The workflows are bound before the modify branch below sets SelectedValue, so
                // the saved FlowId can be matched among the loaded items.
                this.DropWorkFlow.DataSource = workFlowInfoList;
                this.DropWorkFlow.DataBind();

            }
            if (action == "modify")
            {
                if (!Page.IsPostBack)
                {
                    int workCategoryId = RequestInt32("id");
                    WorkCategoryInfo workCategoryInfo = DradeZo.SiteFactory.Bll.Work.WorkCategory.GetWorkCategoryById(workCategoryId);
                    // A category whose ParentId is 0 keeps the parent path row hidden.
                    if (workCategoryInfo.ParentId != 0)
                    {
                        TrParentPath.Visible = true;
                        LitParentPath.Text = GetParentPath(workCategoryInfo);
                    }
                    this.TxtName.Text = workCategoryInfo.Name;
                    TxtDescription.Text = workCategoryInfo.Description;
                    this.DropWorkFlow.SelectedValue = workCategoryInfo.FlowId.ToString();
                }
            }
            else
            {
                int parentId = RequestInt32("pid");
                if (parentId > 0)
                {
                    WorkCategoryInfo parentWorkCategoryInfo = DradeZo.SiteFactory.Bll.Work.WorkCategory.GetWorkCategoryById(parentId);
                    TrParentPath.Visible = true;
                    if (parentWorkCategoryInfo.ParentId != 0)
                    {
                        // Example: adding under C, where C sits under B and B under top-level A,
                        // gives GetParentPath(C) = 'A>>B' and the shown path 'A>>B>>C'; adding
                        // under A alone shows just 'A'.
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
            if (e.Item.ItemType != ListItemType.Item && e.Item.ItemType != ListItemType.AlternatingItem)
                return;

            // The id query value decides the mode for each row. A positive id means an existing
            // category whose bindings are shown; otherwise every model starts checked with default
            // template paths.
            int workCategoryId = RequestInt32("id");
            if (workCategoryId > 0)
            {
                ModelInfo modelInfo = (ModelInfo)e.Item.DataItem;
                WorkCategoryCustomFormInfo boundCustomForm = DradeZo.SiteFactory.Bll.Work.WorkCategory.GetBoundCustomForm(workCategoryId, modelInfo.ModelId);
                // Rows for forms not bound to this category are left unchanged.
                if (!boundCustomForm.IsNull)
                {
                    ((CheckBox)e.Item.FindControl("ChkModel")).Checked = true;
                    ((TextBox)e.Item.FindControl("FileCUserTemplate")).Text = boundCustomForm.TemplateOfUser;
                    ((TextBox)e.Item.FindControl("FileCAdminTemplate")).Text = boundCustomForm.TemplateOfAdmin;
                    ((TextBox)e.Item.FindControl("FileCAdminViewTemplate")).Text = boundCustomForm.TemplateOfAdminView;
                }
            }
            else
            {
                ModelInfo modelInfo = (ModelInfo)e.Item.DataItem;
                ((CheckBox)e.Item.FindControl("ChkModel")).Checked = true;
                ((TextBox)e.Item.FindControl("FileCUserTemplate")).Text = "/" + modelInfo.ModelName + "/前台表单布局模板.html";
                ((TextBox)e.Item.FindControl("FileCAdminTemplate")).Text = "/" + modelInfo.ModelName + "/后台表单布局模板.html";
                ((TextBox)e.Item.FindControl("FileCAdminViewTemplate")).Text = "/" + modelInfo.ModelName + "/后台数据查看模板.html";
            }
        }

        /// <summary>
        /// 根据传入的类别信息，获取该类别上级的完整路径名称
        /// </summary>
        /// <param name="workCategoryInfo">类别</param>
        /// <returns>完整路径名称</returns>
        private string GetParentPath(WorkCategoryInfo workCategoryInfo)
        {
            // Starts at the parent, so the category's own name is never included; callers only
            // call it when ParentId is not 0.
            workCategoryInfo = DradeZo.SiteFactory.Bll.Work.WorkCategory.GetWorkCategoryById(workCategoryInfo.ParentId);
            string path = workCategoryInfo.Name;
            bool flag = true;
            // Climbs one ancestor per pass and prepends its name with '>>', stopping once the
            // current node has ParentId 0. Example: for C under B under top-level A, the first
            // fetch gives 'B', the loop adds A to give 'A>>B', then stops.
            while (true)
            {
                if (workCategoryInfo.ParentId == 0)
                {
                    flag = false;
                }
                if (!flag)
                {
                    break;
                }
                workCategoryInfo = DradeZo.SiteFactory.Bll.Work.WorkCategory.GetWorkCategoryById(workCategoryInfo.ParentId);
                path = workCategoryInfo.Name + ">>" + path;
                if (workCategoryInfo.ParentId == 0)
                {
                    flag = false;
                }
            }
            return path;
        }
        /// <summary>
        /// 获取绑定的自定义表单列表
        /// </summary>
        private IList<WorkCategoryCustomFormInfo> GetDataFromRepeater(int id)
        {
            // Returns an empty list when no row is checked.
            IList<WorkCategoryCustomFormInfo> boundCustomFormList = new List<WorkCategoryCustomFormInfo>();
            foreach (RepeaterItem r in RepCustomFormTemplate.Items)
            {
                if (r.ItemType == ListItemType.Item || r.ItemType == ListItemType.AlternatingItem)
                {
                    string templateOfUser = ((TextBox)r.FindControl("FileCUserTemplate")).Text;
                    string templateOfAdmin = ((TextBox)r.FindControl("FileCAdminTemplate")).Text;
                    string templateOfAdminView = ((TextBox)r.FindControl("FileCAdminViewTemplate")).Text;
                    // Unchecked rows are dropped, so only checked forms are saved as bindings.
                    if (((CheckBox)r.FindControl("ChkModel")).Checked)
                    {
                        WorkCategoryCustomFormInfo boundCustomForm = new WorkCategoryCustomFormInfo();
                        boundCustomForm.WorkCategoryId = id;
                        boundCustomForm.CustomFormId = DataConverter.CLng(((HiddenField)r.FindControl("HdnModelId")).Value);
                        boundCustomForm.TemplateOfUser = templateOfUser;
                        boundCustomForm.TemplateOfAdmin = templateOfAdmin;
                        boundCustomForm.TemplateOfAdminView = templateOfAdminView;
                        boundCustomFormList.Add(boundCustomForm);
                    }
                }
            }
            return boundCustomFormList;
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            if (action == "add")
            {
                WorkCategoryInfo workCategoryInfo = new WorkCategoryInfo();
                workCategoryInfo.Name = TxtName.Text;
                workCategoryInfo.Description = TxtDescription.Text;
                // A missing pid makes a top-level category with ParentId 0; new categories always
                // get OrderId 0.
                workCategoryInfo.ParentId = RequestInt32("pid", 0);
                workCategoryInfo.OrderId = 0;
                workCategoryInfo.FlowId = DataConverter.CLng(DropWorkFlow.SelectedValue);
                if (DradeZo.SiteFactory.Bll.Work.WorkCategory.Add(workCategoryInfo))
                {
                     // Id is read after Add, so the bindings use whatever Id Add left on the
                     // object.
                     DradeZo.SiteFactory.Bll.Work.WorkCategory.AddBoundCustomFormList(workCategoryInfo.Id, GetDataFromRepeater(workCategoryInfo.Id));
                    // The left frame is reloaded so the tree shows the change, then the success
                    // message links to the category's modify page.
                    Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                    this.WriteSuccessMsg("添加成功！"
                        , "WorkCategory.aspx?action=Modify&id=" + workCategoryInfo.Id.ToString());
                }
                else
                {

                    this.WriteErrMsg("添加失败！");
                }
            }
            else
            {
                // Any action other than add is treated as modify. The stored record is reloaded,
                // so fields not on this form, such as ParentId and OrderId, keep their values.
                int id = RequestInt32("id");
                DradeZo.SiteFactory.Model.Work.WorkCategoryInfo workCategoryInfo = DradeZo.SiteFactory.Bll.Work.WorkCategory.GetWorkCategoryById(id);
                workCategoryInfo.Name = TxtName.Text;
                workCategoryInfo.Description = TxtDescription.Text;

                workCategoryInfo.FlowId = DataConverter.CLng(DropWorkFlow.SelectedValue);
                if (DradeZo.SiteFactory.Bll.Work.WorkCategory.Update(workCategoryInfo))
                {

                    // As in the add branch, the checked rows are passed to AddBoundCustomFormList,
                    // but only after a successful update.
                    DradeZo.SiteFactory.Bll.Work.WorkCategory.AddBoundCustomFormList(workCategoryInfo.Id, GetDataFromRepeater(workCategoryInfo.Id));
                    Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                    this.WriteSuccessMsg("修改成功！");
                }
                else
                {

                    this.WriteErrMsg("修改失败！");
                }
            }
        }
    }
}
