/*
 * Admin page for adding or editing a work item whose extra fields come from a custom form model.
 * OnInit reads the action and, when modifying, loads the existing item. It then works out the
 * model id and, if the category binds that form to an admin template, gives the repeater that
 * template. On first load Page_Load binds the model's field list to the repeater, prefilling the
 * values from the stored form row when modifying. BtnSubmit_Click collects the repeater fields
 * into a DataTable and saves it with the item through WorkManage.Add or Update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.WebSite.Controls.FieldControl;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public class Work : AdminPage
    {
        /// <summary>
        /// Passed unchanged as the index argument of every RepeatItemUtility.ItemDataBind call.
        /// </summary>
        protected int r_Index = -1;

        /// <summary>
        /// Id of the custom form model whose fields are shown; it stays 0 when the item to modify
        /// is not found.
        /// </summary>
        int _modelId;

        string _action;

        /// <summary>
        /// Set only in OnInit on the modify path.
        /// </summary>
        DradeZo.SiteFactory.Model.Work.WorkInfo _workInfo;

        /// <summary>
        /// Stored form values of the item being modified; it stays null for adds and on postbacks,
        /// when Page_Load does not load it.
        /// </summary>
        DataTable _customFormData;

        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLabel LblNodeName;
        protected ScriptManager SmContent;
        protected DradeZo.Framework.Controls.AlternateLiteral LblTitle;
        protected TextBox TxtWorkName;
        protected DradeZo.SiteFactory.WebSite.Controls.FieldControl.WorkStatus WorkStatus;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedRepeater RepModel;
        protected DradeZo.Framework.Controls.AlternateButton BtnSubmit;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Lower-cased action from the query, defaulting to add; any value other than modify is
            // handled as an add.
            _action = RequestStringToLower("action", "add");
            int customFormId = RequestInt32("customformid");
            int workCategoryId = RequestInt32("workcategoryid");
            if (_action == "modify")
            {
                int workId = RequestInt32("WorkID");
                _workInfo = DradeZo.SiteFactory.Bll.Work.WorkManage.GetWorkInfoById(workId);
                // If no item is found, the model id stays 0 and FieldTemplate is not changed.
                if (!_workInfo.IsNull)
                {
                    _modelId = _workInfo.FormId;
                    var boundCustomForm = DradeZo.SiteFactory.Bll.Work.WorkCategory.GetBoundCustomForm(_workInfo.WorkCategoryId, _workInfo.FormId);
                    if (!boundCustomForm.IsNull && !string.IsNullOrEmpty(boundCustomForm.TemplateOfAdmin))
                    {
                        // Template content is read for the current thread's UI culture name. This
                        // runs in OnInit on every request, so the template is in place before
                        // Page_Load binds the fields or submitted values are read.
                        string content = DradeZo.SiteFactory.Bll.Templates.Template.GetTemplateContent(boundCustomForm.TemplateOfAdmin
                            , Thread.CurrentThread.CurrentUICulture.Name);
                        RepModel.FieldTemplate = content;
                    }
                }
            }
            else
            {
                // For adds, the model and category come from the customformid and workcategoryid
                // query values.
                _modelId = RequestInt32("customformid");
                var boundCustomForm = DradeZo.SiteFactory.Bll.Work.WorkCategory.GetBoundCustomForm(workCategoryId, customFormId);
                if (!boundCustomForm.IsNull && !string.IsNullOrEmpty(boundCustomForm.TemplateOfAdmin))
                {
                    string content = DradeZo.SiteFactory.Bll.Templates.Template.GetTemplateContent(boundCustomForm.TemplateOfAdmin
                        , Thread.CurrentThread.CurrentUICulture.Name);
                    RepModel.FieldTemplate = content;
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                if (_action == "modify")
                {
                    // Loaded before binding because RepModel_OnItemDataBound reads it to prefill
                    // each field.
                    _customFormData = WorkManage.GetCustomFormData(this._workInfo.FormTable, this._workInfo.WorkId);
                    this.TxtWorkName.Text = _workInfo.WorkName;
                    this.WorkStatus.FieldValue = _workInfo.Status.ToString();
                }
                // Binding the field list raises RepModel_OnItemDataBound once per field.
                IList<FieldInfo> adminFieldInfo = Field.GetFieldList(_modelId, false);
                RepModel.DataSource = adminFieldInfo;
                RepModel.DataBind();
            }
        }


        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid) return;
            if (_action == "modify")
            {
                int workId = RequestInt32("WorkID");
                // The item is reloaded by WorkID, so only the name and status of the stored record
                // are replaced before Update.
                DradeZo.SiteFactory.Model.Work.WorkInfo tmpWorkInfo = DradeZo.SiteFactory.Bll.Work.WorkManage.GetWorkInfoById(workId);
                tmpWorkInfo.WorkName = TxtWorkName.Text;
                tmpWorkInfo.Status = DataConverter.CLng(WorkStatus.FieldValue);
                //调用Bll层方法更新至数据库
                if (DradeZo.SiteFactory.Bll.Work.WorkManage.Update(tmpWorkInfo, GetDataTableFromRepeater()))
                    WriteSuccessMsg("修改成功", "WorkManage.aspx");
                else
                    WriteErrMsg("修改失败", "WorkManage.aspx");
            }
            else
            {
                DradeZo.SiteFactory.Model.Work.WorkInfo tmpWorkInfo = new DradeZo.SiteFactory.Model.Work.WorkInfo()
                {
                    WorkName = this.TxtWorkName.Text,
                    UserName = PEContext.Current.Admin.UserName,
                    WorkCategoryId = RequestInt32("workcategoryid"),
                    IP = PEContext.Current.UserHostAddress,
                    InputTime = System.DateTime.Now,
                    FormId = _modelId,
                    FormTable = ModelManager.GetCacheModelById(RequestInt32("customformid")).TableName
                    ,
                    Status = DataConverter.CLng(WorkStatus.FieldValue)
                };
                //调用Bll层方法更新至数据库
                if (DradeZo.SiteFactory.Bll.Work.WorkManage.Add(tmpWorkInfo, GetDataTableFromRepeater()))
                    WriteSuccessMsg("添加成功", "WorkManage.aspx");
                else
                    WriteErrMsg("添加失败", "WorkManage.aspx");
            }
        }

        private DataTable GetDataTableFromRepeater()
        {
            ModelUtility modelUtility = new ModelUtility();
            // ModelUtility reads the repeater's field controls into a DataTable, which Add and
            // Update store as the form data.
            return modelUtility.GetDataTableFromContentForm(RepModel);
        }

        protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data items hold a field control; header, footer and separator items are
            // skipped.
            if (e.Item.ItemType != ListItemType.Item && e.Item.ItemType != ListItemType.AlternatingItem)
                return;

            DradeZo.SiteFactory.ExtendedControls.FieldControl fieldControl = (DradeZo.SiteFactory.ExtendedControls.FieldControl)e.Item.FindControl("Field");
            FieldInfo fieldInfo = (FieldInfo)e.Item.DataItem;
            //不知道为什么不能从Field中拿到Htmlcontrol(为null)。改为从Item中拿。
            ControlCollection coll = null;
            if (fieldControl == null)
                coll = e.Item.Controls;

            // RepeatItemUtility receives the action and, for modify, the stored data to fill the
            // control; coll is non-null only when the Field lookup failed.
            RepeatItemUtility.ItemDataBind(_action, this._customFormData, fieldControl, fieldInfo, null, coll, r_Index);
        }


    }
}
