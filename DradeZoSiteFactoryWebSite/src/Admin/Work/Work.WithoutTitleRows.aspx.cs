/*
 * Adds or modifies a work item whose extra fields come from a custom form bound to a work
 * category. OnInit reads the action, which defaults to "add", and resolves the form id. When the
 * category-form binding has an admin template, OnInit loads it for the current UI culture as the
 * repeater's field template. On the first request Page_Load loads stored field values when
 * modifying and binds one repeater item per form field through RepModel_OnItemDataBound.
 * BtnSubmit_Click gathers the posted field values, minus the title rows, and passes them with the
 * work record to WorkManage.Update or Add.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Threading;
using DradeZo.SiteFactory.Bll.AccessManage;
using System.Collections.Generic;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Work;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls.FieldControl;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class Work : AdminPage
    {
        /// <summary>
        /// This is the form id used to list fields: the stored work's FormId when modifying,
        /// otherwise the customformid query value.
        /// </summary>
        int m_ModelId;
        string action;
        WorkInfo workInfo;
        DataTable customFormData;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            action = RequestStringToLower("action", "add");
            int customFormId = RequestInt32("customformid");
            int workCategoryId = RequestInt32("workcategoryid");

            if (action == "modify")
            {
                int WorkId = RequestInt32("WorkID");
                workInfo = WorkManage.GetWorkInfoById(WorkId);
                // If the loaded work is a null object, m_ModelId stays 0 and no template is
                // applied.
                if (!workInfo.IsNull)
                {
                    m_ModelId = workInfo.FormId;
                    WorkCategoryCustomFormInfo workCategoryCustomFormInfo = WorkCategory.GetBoundCustomForm(workInfo.WorkCategoryId, workInfo.FormId);
                    if (!workCategoryCustomFormInfo.IsNull)
                    {
                        if (!string.IsNullOrEmpty(workCategoryCustomFormInfo.TemplateOfAdmin))
                        {
                            // The template is set here so it is in place before Page_Load binds
                            // the repeater.
                            string html = Template.GetTemplateContent(workCategoryCustomFormInfo.TemplateOfAdmin, Thread.CurrentThread.CurrentUICulture.Name);
                            RepModel.FieldTemplate = html;
                        }
                    }
                }
            }
            else
            {
                m_ModelId = RequestInt32("customformid");
                WorkCategoryCustomFormInfo workCategoryCustomFormInfo = WorkCategory.GetBoundCustomForm(workCategoryId, customFormId);
                if (!workCategoryCustomFormInfo.IsNull)
                {
                    if (!string.IsNullOrEmpty(workCategoryCustomFormInfo.TemplateOfAdmin))
                    {
                        string html = Template.GetTemplateContent(workCategoryCustomFormInfo.TemplateOfAdmin, Thread.CurrentThread.CurrentUICulture.Name);
                        RepModel.FieldTemplate = html;
                    }
                }
            }
        }
        
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (action == "modify")
                {
                    // Stored values are loaded only on the first request, so customFormData stays
                    // null on postbacks and in add mode.
                    customFormData = Bll.Work.WorkManage.GetCustomFormData(workInfo.FormTable, workInfo.WorkId);
                    TxtWorkName.Text = workInfo.WorkName;
                    WorkStatus.FieldValue = workInfo.Status.ToString();
                }

                IList<FieldInfo> fieldList = Bll.CommonModel.Field.GetFieldList(m_ModelId, false);
                RepModel.DataSource = fieldList;
                RepModel.DataBind();
            }
        }

        /// <summary>
        /// Nothing is saved when page validation fails, and both paths end with a message that
        /// points back to WorkManage.aspx.
        /// </summary>
        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                if (action == "modify")
                {
                    int WorkId = RequestInt32("WorkID");
                    // The work is reloaded by WorkID instead of reusing the copy from OnInit, and
                    // only its name and status change before the update.
                    WorkInfo workInfo = WorkManage.GetWorkInfoById(WorkId);
                    workInfo.WorkName = TxtWorkName.Text;
                    workInfo.Status = DataConverter.CLng(WorkStatus.FieldValue);
                    bool Result = WorkManage.Update(workInfo, GetDataTableFromRepeater());
                    if (Result == true)
                    {
                        WriteSuccessMsg("修改成功", "WorkManage.aspx");
                    }
                    else
                    {
                        WriteErrMsg("修改失败", "WorkManage.aspx");
                    }
                }
                else
                {
                    WorkInfo workInfo = new WorkInfo()
                        {
                            WorkName = TxtWorkName.Text,
                            UserName = PEContext.Current.Admin.UserName,
                            WorkCategoryId = RequestInt32("workcategoryid"),
                            IP = PEContext.Current.UserHostAddress,
                            InputTime = DateTime.Now,
                            FormId = m_ModelId,
                            FormTable = Bll.CommonModel.ModelManager.GetCacheModelById(RequestInt32("customformid")).TableName,
                            Status = DataConverter.CLng(WorkStatus.FieldValue)
                        };
                    bool Result = WorkManage.Add(workInfo, GetDataTableFromRepeater());
                    if (Result == true)
                    {
                        WriteSuccessMsg("添加成功", "WorkManage.aspx");
                    }
                    else
                    {
                        WriteErrMsg("添加失败", "WorkManage.aspx");
                    }
                }
            }
        }

        private DataTable GetDataTableFromRepeater()
        {
            ModelUtility modelUtility = new ModelUtility();
            DataTable dtResult = modelUtility.GetDataTableFromContentForm(RepModel);
            // Only the first Title row is removed, and PinyinTitle is removed only when Title was
            // found. For example, rows Title, PinyinTitle and Content leave just Content, while
            // PinyinTitle and Content stay as they are.
            DataRow[] rows = dtResult.Select("FieldName='Title'");
            if (rows.Length > 0)
            {
                dtResult.Rows.Remove(rows[0]);
                rows = dtResult.Select("FieldName='PinyinTitle'");
                if (rows.Length > 0)
                {
                    dtResult.Rows.Remove(rows[0]);
                }
            }
            return dtResult;
        }

        /// <summary>
        /// This value is passed unchanged to RepeatItemUtility.ItemDataBind for every item.
        /// </summary>
        protected int r_Index = -1;
        protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items carry no field and are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                FieldControl customControl;
                FieldInfo fieldInfo;
                ControlCollection ctrls = null;
                customControl = (FieldControl)e.Item.FindControl("Field");
                fieldInfo = (FieldInfo)e.Item.DataItem;
                // When the item has no control named "Field", the item's whole control collection
                // is passed in its place.
                if (customControl == null)
                {
                    ctrls = e.Item.Controls;
                }
                RepeatItemUtility.
                    ItemDataBind(action
                    , customFormData
                    , customControl
                    , fieldInfo
                    , null
                    , ctrls
                    , r_Index);
            }
        }
    }
}
