/*
 * Admin page that shows one work's stored custom-form values in a repeater of field controls.
 * OnInit loads the work by the WorkID request value, keeps its form id and, if the work's category
 * has a bound form with an admin view template, hands that template to the repeater. Page_Load
 * then reads the work's form row, builds the form's field list plus a hand-made Title field, and
 * binds the repeater. RepModel_OnItemDataBound runs once per bound field to find its control and
 * fill in the value. The handler relies on workInfo from OnInit and on customFormData being loaded
 * in Page_Load before the binding starts.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Work;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public class WorkView : AdminPage
    {
        /// <summary>
        /// Set to the work's FormId and used to fetch the field definitions; stays 0 when no work
        /// is found.
        /// </summary>
        private int m_ModelId;

        // Repeater的索引位置
        protected int r_Index = -1;

        private WorkInfo workInfo;
        /// <summary>
        /// Row 0 holds this work's values, with column names matching field names, such as "Title"
        /// or "Address_City".
        /// </summary>
        private DataTable customFormData;

        protected ExtendedSiteMapPath SmpNavigator;
        protected ExtendedRepeater RepModel;

        /// <summary>
        /// The template is set here, so it is already on the repeater when Page_Load binds it.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            int WorkID = RequestInt32("WorkID");

            workInfo = WorkManage.GetWorkInfoById(WorkID);
            if (!workInfo.IsNull)
            {
                m_ModelId = workInfo.FormId;
                WorkCategoryCustomFormInfo CFormInfo = WorkCategory.GetBoundCustomForm(workInfo.WorkCategoryId, workInfo.FormId);
                if (!CFormInfo.IsNull)
                {
                    if (!string.IsNullOrEmpty(CFormInfo.TemplateOfAdminView))
                    {
                        // Template content is looked up for the current UI culture name.
                        string FieldTemplate = Bll.Templates.Template.GetTemplateContent(CFormInfo.TemplateOfAdminView, Thread.CurrentThread.CurrentUICulture.Name);
                        RepModel.FieldTemplate = FieldTemplate;
                    }
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // This must run before DataBind, because each bound item reads Rows[0] of this table.
            customFormData = WorkManage.GetCustomFormData(workInfo.FormTable
                , workInfo.WorkId);

            var fieldList = Field.GetFieldList(m_ModelId, false);
            // Title is not one of the form's fields, so a FieldInfo is built for it here; its
            // value later comes from workInfo.WorkName, not from the form row.
            var workTitleField = new FieldInfo();
            workTitleField.Id = "Title";
            workTitleField.FieldName = "Title";
            workTitleField.FieldAlias = "标题";
            workTitleField.Tips = "";
            workTitleField.OrderId = 0;
            workTitleField.FieldType = FieldType.SingleLine;
            workTitleField.Disabled = false;
            workTitleField.Description = "";
            workTitleField.DefaultValue = "";
            workTitleField.EnableNull = true;
            workTitleField.FieldLevel = 0;

            var Settings = new Collection<string>();
            Settings.Add("255");
            Settings.Add("50");
            Settings.Add("0");
            workTitleField.CopyToSettings(Settings);
            workTitleField.EnableShowOnSearchForm = true;
            workTitleField.EnableFilter = false;

            // Appended after the form's fields, so it is bound last.
            fieldList.Add(workTitleField);

            RepModel.DataSource = fieldList;
            RepModel.DataBind();
        }

        /// <summary>
        /// Header, footer and separator items are skipped. Each data item's control named "Field"
        /// is filled from the form row according to its control type.
        /// </summary>
        protected void RepModel_OnItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var editField = (FieldControl)e.Item.FindControl("Field");

                if (editField == null)    //当选择了"自定义内容模板"时该值为null，需要遍历获取
                {
                    ControlCollection ctrls = e.Item.Controls; //找到Item中的所有单控件
                    // The position of the child control that holds "Field" is found on the first
                    // item and cached, so later items assume the same layout. The loop stops
                    // at the first matching child.
                    if (r_Index < 0)
                    {
                        for (int i = 0; i < ctrls.Count; i++)
                        {
                            Control childControl = ctrls[i];
                            if (childControl != null)
                            {
                                //通过FindControl方法来查实控件
                                editField = (FieldControl)childControl.FindControl("Field");
                                if (editField != null)
                                {
                                    r_Index = i;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Later items look only inside the cached child position and do not scan
                        // again.
                        editField = (FieldControl)ctrls[r_Index].FindControl("Field");
                    }
                }

                // Items with no control found, or with a SystemField control, keep their default
                // value.
                if (editField != null && editField.ControlType != FieldType.SystemField)
                {
                    var currentItem = (FieldInfo)e.Item.DataItem;
                    FieldType type = editField.ControlType;

                    if (type == FieldType.Region)
                    {
                        // A region is stored in four columns ending in _Country, _Province, _City
                        // and _Area. They are joined with commas so InitRegionTypeValue can split
                        // them again by position.
                        string m_FieldValue = customFormData.Rows[0][currentItem.FieldName + "_Country"] + ","
                             + customFormData.Rows[0][currentItem.FieldName + "_Province"] + ","
                                              + customFormData.Rows[0][currentItem.FieldName + "_City"] + ","
                                                               + customFormData.Rows[0][currentItem.FieldName + "_Area"];
                        // The mode comes from the second setting, with 3 passed as the fallback.
                        editField.Value = InitRegionTypeValue(m_FieldValue, DataConverter.CLng(currentItem.Settings[1], 3));
                        return;
                    }

                    // Checked after the Region case; the Title field is SingleLine, so it never
                    // reaches that branch.
                    if (currentItem.FieldName == "Title")
                    {
                        editField.Value = workInfo.WorkName;
                        return;
                    }

                    // The raw cell text is converted according to the field's declared type before
                    // display.
                    editField.Value = ContentManage.ToFieldType(customFormData.Rows[0][currentItem.FieldName].ToString(), currentItem.FieldType);
                    if (editField.ControlType == FieldType.RemoteMultiFileUpload || editField.ControlType == FieldType.Image)
                    {
                        // Image and remote multi-file values also go through
                        // ParseLabelToVirtualPath.
                        editField.Value = ParseLabelToVirtualPath(editField.Value);
                    }
                }
            }
        }

        /// <summary>
        /// The mode picks a run of parts and joins them with no separator. For "A,B,C,D", mode 1
        /// gives "AB", 2 gives "ABC", 3 gives "ABCD", 4 gives "BC" and 5 gives "BCD"; any other
        /// mode gives "CD".
        /// </summary>
        private string InitRegionTypeValue(string fieldValue, int m_Mode)
        {
            string[] m_Value = fieldValue.Split(',');
            if (m_Mode == 1)
            {
                return m_Value[0] + m_Value[1];
            }
            if (m_Mode == 2)
            {
                return m_Value[0] + m_Value[1] + m_Value[2];
            }
            if (m_Mode == 3)
            {
                return m_Value[0] + m_Value[1] + m_Value[2] + m_Value[3];
            }
            if (m_Mode == 4)
            {
                return m_Value[1] + m_Value[2];
            }
            if (m_Mode == 5)
            {
                return m_Value[1] + m_Value[2] + m_Value[3];
            }
            return m_Value[2] + m_Value[3];
        }
    }
}
