/*
 * Add and edit page for one custom form model. On the first load it stores the Action query value
 * in ViewState, and when that value is Modify it fills the form from the model given by ModelID.
 * The submit handler reads the value back to choose between creating and updating. Adding rejects
 * a name or table name already in use and builds the table name with the PE_U_ prefix. Editing
 * keeps the stored table name and checks the name only when it has changed, and on success the
 * left frame is reloaded.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.Work;
using System.IO;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    /// <summary>
    /// 添加自定义表单页
    /// </summary>
    public partial class CustomForm : AdminPage
    {

        #region Public Methods

        /// <summary>
        /// 页面打开
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //加载图标
            DataTable DtIcon = FileSystemObject.GetDirectoryInfos(HttpContext.Current.Server.MapPath("~/Images/ModelIcon/"), FsoMethod.File);
            // Icon choices are the file names in ~/Images/ModelIcon/, and they are added on every
            // request, before the postback check.
            foreach (DataRow dr in DtIcon.Rows)
            {
                DrpItemIcon.Items.Add(new ListItem(dr["name"].ToString(), dr["name"].ToString()));
            }
            // Choosing an icon in the list updates both the preview image and the text box through
            // client script, while typing in the box updates only the preview.
            DrpItemIcon.Attributes.Add("onchange", "ChangeImgItemIcon(this.value);ChangeTxtItemIcon(this.value);");
            TxtItemIcon.Attributes.Add("onchange", "ChangeImgItemIcon(this.value);");

            if (!IsPostBack)
            {
                string action = BasePage.RequestString("Action", "Add");
                // The action is kept in ViewState because the submit handler runs on a postback
                // and must know whether this form adds or edits.
                ViewState["action"] = action;
                if (action == "Modify")
                {
                    int modelId = BasePage.RequestInt32("ModelID");
                    ModelInfo currentInfo = ModelManager.GetModelInfoById(modelId);
                    if (currentInfo.IsNull)
                    {
                        WriteErrMsg("<li>模型不存在！</li>");
                    }

                    TxtModelName.Text = currentInfo.ModelName.ToString();
                    TxtDescription.Text = currentInfo.Description;
                    TxtItemName.Text = currentInfo.ItemName;
                    TxtItemUnit.Text = currentInfo.ItemUnit;
                    // An empty stored icon falls back to Default.gif for the preview and the list
                    // selection, but the text box keeps the stored value, which may be empty.
                    string itemIcon = string.IsNullOrEmpty(currentInfo.ItemIcon) ? "Default.gif" : currentInfo.ItemIcon;
                    ImgItemIcon.ImageUrl = "~/Images/ModelIcon/" + itemIcon;
                    SetSelectedIndexByValue(DrpItemIcon, (itemIcon));
                    TxtItemIcon.Text = currentInfo.ItemIcon;
                    TxtTableName.Text = currentInfo.TableName;
                    FileCTemplate.Text = currentInfo.DefaultTemplateFile;

                    // The table name cannot be changed on edit. The hidden fields carry the id,
                    // the original name and the table name to the submit handler.
                    TxtTableName.Enabled = false;
                    HdnModelId.Value = currentInfo.ModelId.ToString();
                    HdnModelName.Value = currentInfo.ModelName;
                    HdnTableName.Value = currentInfo.TableName;
                    // The stored table name already includes the PE_U_ prefix, so the prefix label
                    // is hidden to avoid showing the prefix twice.
                    LblTablePrefix.Visible = false;
                }
                else
                {
                    FileCTemplate.Text = "/其他模板/默认动态页模板.html";
                }
            }
        }

        /// <summary>
        /// 单击提交按钮
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        protected void EBtnSubmit_Click(object sender, EventArgs e)
        {
            // The handler stops here when any validator has failed, such as a required field or
            // the table name pattern.
            if (!Page.IsValid)
            {
                return;
            }
            string modelName = TxtModelName.Text;
            // The PE_U_ prefix is added, so entering Orders gives PE_U_Orders; in edit mode the
            // handler replaces this with the stored table name.
            ModelInfo newInfo = new ModelInfo
                                    {
                                        ModelName = TxtModelName.Text,
                                        Description = TxtDescription.Text,
                                        ItemName = TxtItemName.Text,
                                        ItemUnit = TxtItemUnit.Text,
                                        ItemIcon = TxtItemIcon.Text,
                                        TableName = "PE_U_" + TxtTableName.Text,
                                        ModelType = ModelType.CustomForm,
                                        DefaultTemplateFile = FileCTemplate.Text
                                    };//将用户提交的信息存储到newInfo中

            if (ViewState["action"].ToString() == "Add")
            {
                // Both uniqueness checks run before Add, so a duplicate form name or table name is
                // reported and nothing is created.
                if (ModelManager.ModelNameExists(newInfo.ModelName))
                {
                    WriteErrMsg("<li>数据库中已经存在此自定义表单名称！</li>");
                    return;
                }
                if (ModelManager.TableNameExists(newInfo.TableName))
                {
                    WriteErrMsg("<li>数据库中已经存在要创建的表名请返回换一个表名！</li>");
                    return;
                }

                if (ModelManager.Add(newInfo, 0))
                {
                    Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                    WriteSuccessMsg("<li>添加自定义表单成功，并将自定义表单的默认字段初始化！</li>", "CustomFormManage.aspx");
                }
                else
                {
                    WriteErrMsg("<li>添加自定义表单操作失败！</li>");
                }
            }
            else
            {
                newInfo.ModelId = DataConverter.CLng(HdnModelId.Value);
                // The disabled text box is ignored here, and the original table name from the
                // hidden field is used instead.
                newInfo.TableName = HdnTableName.Value;
                bool b;
                // The name check is skipped when the name is unchanged, because otherwise the
                // model would collide with its own record; renaming A to B still fails if B
                // already exists.
                if (modelName == HdnModelName.Value)
                {
                    b = false;
                }
                else
                {
                    b = ModelManager.ModelNameExists(modelName);
                }


                if (!b)
                {
                    if (ModelManager.Update(newInfo))
                    {
                        Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                        WriteSuccessMsg("<li>修改自定义表单成功！</li>", "CustomFormManage.aspx");
                    }
                    else
                    {
                        WriteErrMsg("<li>修改自定义表单操作失败！</li>");
                    }
                }
                else
                {
                    WriteErrMsg("<li>数据库中已经存在此自定义表单名称！</li>");
                }
            }
        }

        #endregion Public Methods
    }
}
