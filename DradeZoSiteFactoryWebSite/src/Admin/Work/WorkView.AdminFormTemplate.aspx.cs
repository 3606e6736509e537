/*
 * Shows one work item read-only through its custom form's fields. OnInit loads the item from
 * WorkID and, when the category gives the bound form an admin template, installs that template on
 * the repeater before data binding. Page_Load reads the item's row from its form table and binds
 * the form's field list plus an added Title field. Each bound repeater item then finds its field
 * control and fills it from the first data row, or from the work name for Title.
 */
using System;
using System.Data;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Work;
using Field = DradeZo.SiteFactory.Bll.CommonModel.Field;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Templates;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    /// <summary>
    /// 事务查看类
    /// </summary>
    public partial class WorkView : AdminPage
    {
        /// <summary>
        /// Form id of the loaded work item. It stays 0 when the item is not found.
        /// </summary>
        private int m_ModelId;
        private WorkInfo workInfo;
        /// <summary>
        /// Holds the item's row from the form table. Only row 0 is read when filling fields.
        /// </summary>
        private DataTable customFormData;
        /// <summary>
        /// The template must be assigned during Init so it applies when the repeater binds in
        /// Page_Load.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            int workId = RequestInt32("WorkID");
            workInfo = WorkManage.GetWorkInfoById(workId);
            if (!workInfo.IsNull)
            {
                m_ModelId = workInfo.FormId;
                WorkCategoryCustomFormInfo customFormInfo = WorkCategory.GetBoundCustomForm(workInfo.WorkCategoryId, workInfo.FormId);
                // The custom admin template is used only when the form binding exists and names a
                // template. Otherwise the repeater keeps its default field template.
                if (!customFormInfo.IsNull && !string.IsNullOrEmpty(customFormInfo.TemplateOfAdmin))
                {
                    string templateContent = Template.GetTemplateContent(customFormInfo.TemplateOfAdmin, System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
                    RepModel.FieldTemplate = templateContent;
                }
            }
        }
        protected void Page_Load(object sender, System.EventArgs e)
        {            
            // Depends on workInfo having been loaded in OnInit.
            customFormData = WorkManage.GetCustomFormData(workInfo.FormTable, workInfo.WorkId);
            var infos = Field.GetFieldList(m_ModelId, false);
            // The Title field is not part of the form's field list. It is appended last, and
            // RepModel_OnItemDataBound fills it from the work name instead of the form table.
            var extField = new FieldInfo();
            extField.Id = "Title";
            extField.FieldName = "Title";
            extField.FieldAlias = "标题";
            extField.Tips = "";
            extField.OrderId = 0;
            extField.FieldType = Enumerations.FieldType.EnumWithText;
            extField.Disabled = false;
            extField.Description = "";
            extField.DefaultValue = "";
            extField.EnableNull = true;
            extField.FieldLevel = 0;//0:提示级别
            // The settings are positional: maximum length, control width, then input type.
            var settings = new System.Collections.ObjectModel.Collection<string>();
            settings.Add("255");//最大长度
            settings.Add("50");//控件宽度
            settings.Add("0");//输入类型
            extField.CopyToSettings(settings);
            extField.EnableShowOnSearchForm = true;
            infos.Add(extField);
            RepModel.DataSource = infos;
            RepModel.DataBind();

        }

        /// <summary>
        /// Index of the child control that holds the "Field" control when a template nests it. It
        /// is -1 until found, then reused for later items in the same request.
        /// </summary>
        protected int r_Index = -1;
        protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {

                // The lookup tries the item directly first. If the template wraps the control, the
                // item's children are searched once, and the found position is cached.
                var field = (FieldControl)e.Item.FindControl("Field");
                if (field == null)
                {
                    var itemControls = e.Item.Controls;
                    if (r_Index < 0)
                    {
                        for (int i = 0; i < itemControls.Count; i++)
                        {
                            var item = itemControls[i];
                            if (item != null)
                            {
                                field = (FieldControl)item.FindControl("Field");
                                if (field != null) { r_Index = i; break; }
                            }
                        }
                    }
                    else
                    {
                        // Later items assume the same layout and look only at the cached child
                        // position.
                        field = (FieldControl)itemControls[r_Index].FindControl("Field");
                    }
                }
                if (field != null)
                {
                    // Fields of type System are not filled from the form data.
                    if (field.ControlType != Enumerations.FieldType.System)
                    {
                        var fieldInfo = (FieldInfo)e.Item.DataItem;
                        switch (field.ControlType)
                        {
                            case Enumerations.FieldType.RegionAgent:
                                // A region is stored in four columns named after the field with
                                // suffixes _Country, _Province, _City and _Area. They are joined
                                // with commas, and Settings[1] selects the display mode,
                                // defaulting to 3.
                                var evalue = customFormData.Rows[0][fieldInfo.FieldName + "_Country"] + "," + customFormData.Rows[0][fieldInfo.FieldName + "_Province"] + "," + customFormData.Rows[0][fieldInfo.FieldName + "_City"] + "," + customFormData.Rows[0][fieldInfo.FieldName + "_Area"];
                                field.Value = InitRegionTypeValue(evalue, DataConverter.CLng(fieldInfo.Settings[1], 3));
                                break;
                            default:
                                if (fieldInfo.FieldName == "Title")
                                {
                                    field.Value = workInfo.WorkName;
                                }
                                else
                                {
                                    // Other fields convert the raw column text for their field
                                    // type.
                                    field.Value = ContentManage.ToFieldType(customFormData.Rows[0][fieldInfo.FieldName].ToString(), fieldInfo.FieldType);
                                }
                                break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 初始化区域
        /// </summary>
        private string InitRegionTypeValue(string fieldValue, int m_Mode)
        {

            // Concatenates region parts by mode. With parts A,B,C,D: mode 1 gives AB, 2 gives ABC,
            // 3 gives ABCD, 4 gives BC, 5 gives BCD, and any other mode gives CD. At least four
            // comma-separated parts are required.
            string[] ss = fieldValue.Split(',');
            if (m_Mode == 1) return (ss[0] + ss[1]);
            if (m_Mode == 2) return (ss[0] + ss[1] + ss[2]);
            if (m_Mode == 3) return (ss[0] + ss[1] + ss[2] + ss[3]);
            if (m_Mode == 4) return (ss[1] + ss[2]);
            if (m_Mode == 5) return (ss[1] + ss[2] + ss[3]);
            return (ss[2] + ss[3]);

        }


    }
}
