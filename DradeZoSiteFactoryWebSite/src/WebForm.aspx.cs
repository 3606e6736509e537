/*
 * Front-end page where a user fills in a custom form bound to a work category and submits it as a
 * new work item. OnInit reads the action (default "add"), fixes the model id and may load the
 * bound form's user template into the repeater; InitializeTemplate renders the page template;
 * Page_Load binds the model's fields plus an extra Title field on first load. Each bound row gets
 * its FieldControl through RepModel_OnItemDataBound, and on submit the captcha is checked, the
 * Title row is pulled out of the form data into m_Title, and the rest is saved. The fields action,
 * m_ModelId and m_Title carry state between these steps.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Work;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.TemplateEngine;
using DradeZo.TemplateEngine.Model;

namespace DradeZo.SiteFactory.WebSite
{
    public partial class WebForm : DynamicPage
    {
        /// <summary>
        /// -1 means the child position has not been found yet; it lives only for this page
        /// instance.
        /// </summary>
        protected int r_Index = -1;
        int m_ModelId = 0;
        string action;
        string m_Title;
        WorkInfo workInfo;

        protected override void InitializeTemplate()
        {
            var templateInfo = new TemplateInfo();
            templateInfo.IsDynamicPage = true;
            templateInfo.QueryList = Request.QueryString;
            templateInfo.PageName = RebuildPageName(Request.Url.LocalPath, Request.QueryString);
            // An explicit TemplatePath wins; only when it is empty does the page fall back to the
            // default template file of the model given by customformid.
            if (string.IsNullOrEmpty(TemplatePath))
            {
                //如果没有设置模板，则取频道模型绑定的默认模块
                int formid = RequestInt32("customformid");
                ModelInfo modelInfo = ModelManager.GetCacheModelById(formid);
                // If the model is not found, TemplatePath stays empty and is passed on as it is.
                if (!modelInfo.IsNull)
                {
                    TemplatePath = modelInfo.DefaultTemplateFile;
                }
            }

            templateInfo.TemplateContent = Template.GetTemplateContent(TemplatePath, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            templateInfo.RootPath = HttpContext.Current.Request.PhysicalApplicationPath;
            // The page number falls back to 1 when "page" is missing or not convertible.
            templateInfo.CurrentPage = DataConverter.CLng(Request.QueryString["page"], 1);
            // GetHtml works on templateInfo itself; the rendered content is read back from
            // TemplateContent afterwards.
            TemplateTransform.GetHtml(templateInfo);
            TemplateContent = templateInfo.TemplateContent;
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Lower-cased with "add" as default, so any value other than "modify" takes the add
            // path below.
            action = RequestStringToLower("action", "add");
            int formId = RequestInt32("customformid");
            int workCategoryId = RequestInt32("workcategoryid");
            if (action == "modify")
            {
                // In modify mode the model id comes from the stored work item, not from the query
                // string.
                int workId = RequestInt32("WorkID");
                workInfo = WorkManage.GetWorkInfoById(workId);
                if (!workInfo.IsNull)
                {
                    m_ModelId = workInfo.FormId;
                    var info = WorkCategory.GetBoundCustomForm(workInfo.WorkCategoryId, workInfo.FormId);
                    if (!info.IsNull && !string.IsNullOrEmpty(info.TemplateOfUser))
                    {
                        string ctent = Template.GetTemplateContent(info.TemplateOfUser, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);

                        RepModel.FieldTemplate = ctent;
                    }
                }
            }
            else
            {
                m_ModelId = RequestInt32("customformid");
                var customForm = WorkCategory.GetBoundCustomForm(workCategoryId, formId);
                // Missing binding reports an error; the next check tests IsNull again so a null
                // form is never dereferenced.
                if (customForm.IsNull)
                {
                    this.WriteErrMsg("该类没有绑定相应的表单", "default.aspx");
                }
                if (!customForm.IsNull && !string.IsNullOrEmpty(customForm.TemplateOfUser))
                {
                    string ctent = Template.GetTemplateContent(customForm.TemplateOfUser, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);

                    RepModel.FieldTemplate = ctent;
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Shares the model id with the field controls for this request; Items.Add would
                // throw if the key were already present.
                HttpContext.Current.Items.Add("IndependentModelID", m_ModelId);
                var fieldlist = Field.GetFieldList(m_ModelId, false);

                // The model has no Title field of its own, so one is built here and appended last;
                // GetDataTableFromRepeater later removes its row and uses the value as the work
                // name.
                var info = new FieldInfo();
                info.Id = "Title";
                info.FieldName = "Title";
                info.FieldAlias = "标题";
                info.Tips = "";
                info.OrderId = 0;
                info.FieldType = FieldType.Char;
                info.Disabled = false;
                info.Description = "";
                info.DefaultValue = "";
                info.EnableNull = true;
                info.FieldLevel = 0;
                var collection = new Collection<string>();
                collection.Add("255");
                collection.Add("50");
                collection.Add("0");
                info.CopyToSettings(collection);
                info.EnableShowOnSearchForm = true;
                fieldlist.Add(info);

                RepModel.DataSource = fieldlist;
                RepModel.DataBind();
            }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            if (Page.IsValid == false)
                return;
            #region 验证

            // Case-insensitive comparison against the code stored in session, so "Ab3x" matches
            // "AB3X".
            if (String.Compare(TxtValCode.Text, (string)Session["ValidateCodeSession"], true) != 0)
            {
                this.WriteErrMsg("验证码错误");
            }

            #endregion

            // Modify requests stop here after validation, so nothing is saved for them.
            if (action == "modify")
            {
                return;
            }
            // Must run before the WorkInfo is built, because it sets m_Title, which WorkName
            // reads.
            DataTable dt = GetDataTableFromRepeater();

            // FormId uses m_ModelId while FormTable is looked up from customformid; on this add
            // path both come from the same query value.
            bool result = WorkManage.Add(new WorkInfo()
                                             {
                                                 WorkName = m_Title,
                                                 UserName = PEContext.Current.User.UserName,
                                                 WorkCategoryId = RequestInt32("workcategoryid"),
                                                 IP = PEContext.Current.UserHostAddress,
                                                 InputTime = DateTime.Now,
                                                 FormId = m_ModelId,
                                                 FormTable = ModelManager.GetCacheModelById(RequestInt32("customformid")).TableName,
                                                 Status = (int)WorkStatus.New,
                                             }, dt);

            // Success and failure both report a message with default.aspx as the target page.
            if (result == true)
            {
                this.WriteSuccessMsg("提交表单信息成功，请耐心等待审核。", "default.aspx");
            }
            else
            {
                this.WriteErrMsg("提交表单信息失败", "default.aspx");
            }
        }

        /// <summary>
        /// Finds the FieldControl of each data row, either directly or inside one of the row's
        /// child controls. The child position found on the first row is cached in r_Index and
        /// reused for later rows. The scan stops at the first child that holds one. The control found is
        /// then bound to the row's field.
        /// </summary>
        protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var fieldControl = (FieldControl)e.Item.FindControl("Field");
                if (fieldControl == null)
                {
                    ControlCollection controls = e.Item.Controls;
                    if (r_Index < 0)
                    {
                        for (int i = 0; i < controls.Count; i++)
                        {
                            var childControl = controls[i];
                            if (childControl != null)
                            {
                                fieldControl = (FieldControl)childControl.FindControl("Field");
                                if (fieldControl != null)
                                {
                                    r_Index = i;
                                    break;
                                }
                            }
                        }
                    }
                    else
                        fieldControl = (FieldControl)controls[r_Index].FindControl("Field");
                }
                // The action is passed through so the binding can act on add versus modify.
                RepeatItemUtility.ItemDataBind(action, null, fieldControl, (FieldInfo)e.Item.DataItem);
            }
        }

        /// <summary>
        /// Reads the submitted fields into a table of FieldName/FieldValue rows, then takes the
        /// Title value into m_Title and removes that row; the PinyinTitle row is removed only when
        /// a Title row was found. Example: rows Title="News", PinyinTitle="...", Body="x" leave
        /// only Body, with m_Title "News".
        /// </summary>
        DataTable GetDataTableFromRepeater()
        {
            var utility = new ModelUtility();
            var dt = utility.GetDataTableFromContentForm(RepModel);
            var rows = dt.Select("FieldName='Title'");
            if (rows.Length > 0)
            {
                // Only the first matching row is used if several rows are named Title.
                m_Title = rows[0]["FieldValue"].ToString();
                dt.Rows.Remove(rows[0]);
                //删除拼音字段行
                rows = dt.Select("FieldName='PinyinTitle'");
                if (rows.Length > 0)
                {
                    dt.Rows.Remove(rows[0]);
                }
            }
            return dt;
        }
    }
}
