/*
 * Renders a dynamic form page where a user submits a work record for a custom form bound to a work
 * category. InitializeTemplate picks and transforms the page template. OnInit reads the action,
 * which defaults to "add", and sets the form id either from an existing work ("modify") or from
 * the query string; it also swaps in the bound form's user template for the repeater's fields.
 * Page_Load binds the form's fields plus a built-in Title field on the first request.
 * BtnSubmit_Click checks the validation code, reads the values back from the repeater and saves a
 * new WorkInfo with status 0.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Work;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.TemplateEngine;
using DradeZo.TemplateEngine.Model;

namespace DradeZo.SiteFactory.WebSite
{
    public class WebForm : DynamicPage
    {
        private string action;
        /// <summary>
        /// Set in OnInit on every request, postbacks included, so Page_Load and BtnSubmit_Click
        /// both see the current form id.
        /// </summary>
        private int m_ModelId;
        /// <summary>
        /// Filled only by GetDataTableFromRepeater, so it is empty until that method has run during
        /// submit.
        /// </summary>
        private string m_Title;
        /// <summary>
        /// Assigned only in modify mode; BtnSubmit_Click declares a local with the same name that
        /// hides this field.
        /// </summary>
        private WorkInfo workInfo;
        protected HtmlForm form1;
        protected ScriptManager SmContent;
        protected ExtendedRepeater RepModel;
        protected TextBox TxtValCode;
        protected AlternateButton BtnSubmit;
        /// <summary>
        /// -1 means no data item has yet revealed which child control holds "Field"; once set,
        /// later items skip the search.
        /// </summary>
        protected int r_Index = -1;

        protected override void InitializeTemplate()
        {
            var model = new TemplateInfo
            {
                IsDynamicPage = true,
                QueryList = Request.QueryString,
                PageName = RebuildPageName(Request.Url.LocalPath, Request.QueryString)
            };

            //查找动态模板列表页面
            if (string.IsNullOrEmpty(TemplatePath))
            {
                var modelId = RequestInt32("customformid");
                var customForm = ModelManager.GetCacheModelById(modelId);
                if (!customForm.IsNull)
                {
                    TemplatePath = customForm.DefaultTemplateFile;
                }
            }

            model.TemplateContent = Template.GetTemplateContent(TemplatePath, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            model.RootPath = System.Web.HttpContext.Current.Request.PhysicalApplicationPath;
            // The "page" query value is converted with 1 passed as the fallback value.
            model.CurrentPage = DataConverter.CLng(Request.QueryString["page"], 1);
            TemplateTransform.GetHtml(model);

            // The transformed output is read back from the same model object that
            // TemplateTransform.GetHtml received.
            TemplateContent = model.TemplateContent;

        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            action = RequestStringToLower("action", "add");
            int customFormId = RequestInt32("customformid");
            int workCategoryId = RequestInt32("workcategoryid");

            //反填数据
            if (action == "modify")
            {
                int workId = RequestInt32("WorkID");
                workInfo = WorkManage.GetWorkInfoById(workId);
                if (!workInfo.IsNull)
                {
                    m_ModelId = workInfo.FormId;
                    var boundCustomForm = WorkCategory.GetBoundCustomForm(workInfo.WorkCategoryId, workInfo.FormId);
                    // The user template replaces the repeater's field template only when a bound
                    // form exists and names one; otherwise the repeater keeps its own template.
                    if (!boundCustomForm.IsNull &&
                        !string.IsNullOrEmpty(boundCustomForm.TemplateOfUser))
                    {
                        string fromTemplate = Template.GetTemplateContent(boundCustomForm.TemplateOfUser,
                                                                           System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
                        RepModel.FieldTemplate = fromTemplate;
                    }
                }
            }
            else
            {
                m_ModelId = RequestInt32("customformid");
                var boundCustomForm = WorkCategory.GetBoundCustomForm(workCategoryId, customFormId);
                // In add mode a category/form pair with no binding produces an error message
                // pointing back to default.aspx.
                if (boundCustomForm.IsNull)
                    WriteErrMsg("该类没有绑定相应的表单", "default.aspx");
                if (!boundCustomForm.IsNull &&
                    !string.IsNullOrEmpty(boundCustomForm.TemplateOfUser))
                {
                    string fromTemplate = Template.GetTemplateContent(boundCustomForm.TemplateOfUser,
                                                                       System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
                    RepModel.FieldTemplate = fromTemplate;
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {

                // HttpContext.Items lives for one request, so controls bound later in this request
                // can read the form id; Add throws if the key is already present.
                HttpContext.Current.Items.Add("IndependentModelID", m_ModelId);

                var list = Field.GetFieldList(m_ModelId, false);

                //增加标题字段
                var titleField = new FieldInfo
                {
                    Id = "Title",
                    FieldName = "Title",
                    FieldAlias = "标题",
                    Tips = "",
                    OrderId = 0,
                    FieldType = Enumerations.FieldType.TitleField,
                    Disabled = false,
                    Description = "",
                    DefaultValue = "",
                    EnableNull = true,
                    FieldLevel = 0
                };
                // These settings values are copied onto the title field as given.
                var settings = new Collection<string> { "255", "50", "0" };
                titleField.CopyToSettings(settings);
                titleField.EnableShowOnSearchForm = true;
                titleField.EnableFilter = false;
                list.Add(titleField);


                RepModel.DataSource = list;
                RepModel.DataBind();
            }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid) return;
            //验证码判断
            if (string.Compare(TxtValCode.Text, (string)Session["ValidateCodeSession"], true) != 0)
            {
                WriteErrMsg("验证码错误");
            }
            // Modify mode stops here, so only add mode builds and saves a work record.
            if (action == "modify") return;

            // This must run before WorkInfo is built, because it sets m_Title, which becomes
            // WorkName.
            var dt = GetDataTableFromRepeater();

            var workInfo = new WorkInfo
            {
                WorkName = m_Title,
                UserName = PEContext.Current.User.UserName,
                WorkCategoryId = RequestInt32("workcategoryid"),
                IP = PEContext.Current.UserHostAddress,
                InputTime = DateTime.Now,
                FormId = m_ModelId,
                FormTable = ModelManager.GetCacheModelById(RequestInt32("customformid")).TableName,
                Status = 0
            };
            if (WorkManage.Add(workInfo, dt))
            {
                WriteSuccessMsg("提交表单信息成功，请耐心等待审核。", "default.aspx");
            }
            else
            {
                WriteErrMsg("提交表单信息失败", "default.aspx");
            }
        }

        protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows are inspected; header, footer and separator items are ignored.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var field = (FieldControl)e.Item.FindControl("Field");
                if (field == null)
                {
                    ControlCollection ccontrols = e.Item.Controls;
                    // The whole child list is scanned, so r_Index ends at the last matching child.
                    // For example, if children 1 and 3 both contain "Field", it becomes 3.
                    if (r_Index < 0)
                        for (int i = 0; i < ccontrols.Count; i++)
                        {
                            System.Web.UI.Control fieldCtrl = ccontrols[i];
                            if (fieldCtrl != null)
                            {
                                field = (FieldControl)fieldCtrl.FindControl("Field");
                                if (field != null)
                                {
                                    r_Index = i;
                                }
                            }
                        }
                }
            }
        }

        /// <summary>
        /// 字段GateWay,从表单输入区控件中获取数据
        /// </summary>
        private DataTable GetDataTableFromRepeater()
        {
            var modelUtility = new ModelUtility();
            DataTable dt = modelUtility.GetDataTableFromContentForm(RepModel);
            // The title row is removed from the table so its value goes only into WorkName and is
            // not also stored with the field data.
            var result = dt.Select("FieldName='Title'");
            if (result.Length > 0)
            {
                m_Title = result[0]["FieldValue"].ToString();
                dt.Rows.Remove(result[0]);
            }
            // A PinyinTitle row, if present, is dropped as well; only the first match of each name
            // is removed.
            result = dt.Select("FieldName='PinyinTitle'");
            if (result.Length > 0)
            {
                dt.Rows.Remove(result[0]);
            }
            return dt;
        }
    }
}
