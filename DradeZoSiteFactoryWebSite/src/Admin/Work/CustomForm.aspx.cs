/*
 * Admin form for adding or editing a custom-form model. Page_Load fills the icon dropdown on every
 * request, and on first load it either prefills the fields from the stored model or sets a default
 * template. The chosen action is kept in ViewState for EBtnSubmit_Click, which builds a ModelInfo
 * and then inserts it after uniqueness checks or updates it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class CustomForm : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Each file in ~/Images/ModelIcon/ becomes a dropdown item whose text and value are
            // both the file name, so the value can be appended to that folder path.
            DataTable dt = FileSystemObject.GetDirectoryInfos(HttpContext.Current.Server.MapPath("~/Images/ModelIcon/"), FsoMethod.File);

            foreach (DataRow dr in dt.Rows)
            {
                DrpItemIcon.Items.Add(
                    new ListItem(dr["name"].ToString(), dr["name"].ToString()));
            }
            // On the client, choosing an icon updates both the preview image and the text box,
            // while editing the text box updates only the preview.
            DrpItemIcon.Attributes.Add("onchange", "ChangeImgItemIcon(this.value);ChangeTxtItemIcon(this.value);");
            TxtItemIcon.Attributes.Add("onchange", "ChangeImgItemIcon(this.value);");


            if (!Page.IsPostBack)
            {
                string action = RequestString("Action", "Add");
                // Stored in ViewState because EBtnSubmit_Click reads it on postback to choose
                // between insert and update.
                ViewState["action"] = action;
                if (action == "Modify")
                {
                    int modelid = RequestInt32("ModelID");
                    ModelInfo info = ModelManager.GetModelInfoById(modelid);
                    if (info.IsNull)
                        WriteErrMsg(@"<li>模型不存在！</li>");

                    this.TxtModelName.Text = info.ModelName.ToString();
                    this.TxtDescription.Text = info.Description;
                    this.TxtItemName.Text = info.ItemName;
                    this.TxtItemUnit.Text = info.ItemUnit;
                    // An empty stored icon falls back to Default.gif for the preview and dropdown,
                    // but the text box still gets the raw value, which may be empty.
                    string ItemIcon = string.IsNullOrEmpty(info.ItemIcon) ? "Default.gif" : info.ItemIcon;

                    ImgItemIcon.ImageUrl = "~/Images/ModelIcon/" + ItemIcon;
                    SetSelectedIndexByValue(DrpItemIcon, ItemIcon);
                    this.TxtItemIcon.Text = info.ItemIcon;

                    this.TxtTableName.Text = info.TableName;                   
                    FileCTemplate.Text = info.DefaultTemplateFile;

                    // The table name cannot be edited after creation. The hidden fields carry the
                    // id, original name and table name to the submit handler, and the prefix label
                    // is hidden because the stored name already includes it.
                    this.TxtTableName.Enabled = false;
                    HdnModelId.Value = info.ModelId.ToString();
                    HdnModelName.Value = info.ModelName;
                    HdnTableName.Value = info.TableName;                    
                    LblTablePrefix.Visible = false;
                }
                else
                {
                    FileCTemplate.Text = @"/其他模板/默认动态页模板.html";
                }
            }
        }

        protected void EBtnSubmit_Click(object sender, EventArgs e)
        {
            bool allowUpdate;
            string _modelName = TxtModelName.Text;

            ModelInfo info = new ModelInfo();//要传送的实体 
            info.ModelName = TxtModelName.Text;
            info.Description = TxtDescription.Text;
            info.ItemName = TxtItemName.Text;
            info.ItemUnit = TxtItemUnit.Text;
            info.ItemIcon = TxtItemIcon.Text;
            // New tables get the PE_U_ prefix; entering Order gives PE_U_Order.
            info.TableName = "PE_U_" + TxtTableName.Text; //定义表名
            info.ModelType = Enumerations.ModelType.CustomForm;
            info.DefaultTemplateFile = FileCTemplate.Text;

            if (ViewState["action"].ToString() == "Add")//插入的动作
            {
                if (ModelManager.ModelNameExists(info.ModelName))
                {
                    WriteErrMsg("<li>数据库中已经存在此模型名称！</li>");
                    return;
                }
                if (ModelManager.TableNameExists(info.TableName))
                {
                    WriteErrMsg("<li>数据库中已经存在要创建的表名请返回换一个表名！</li>");
                    return;
                }

                if (ModelManager.Add(info, 0))//插入数据库的动做
                {
                    // After a successful insert, the injected script reloads the parent's left
                    // frame before the success message is shown.
                    Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                    WriteSuccessMsg("<li>添加内容模型成功，并将模型的默认字段初始化！</li>", "CustomFormManage.aspx");
                }
                else
                    WriteErrMsg("<li>添加内容模型操作失败！</li>");
            }
            else
            {
                // For updates, the id and the stored table name come from the hidden fields and
                // replace the prefixed name built above.
                info.ModelId = DataConverter.CLng(HdnModelId.Value);
                info.TableName = HdnTableName.Value;
                // allowUpdate is true only when the name was changed to one that already exists,
                // and then the update is refused; an original name of News kept as News gives
                // false, so the update proceeds.
                if (_modelName == HdnModelName.Value)
                {
                    allowUpdate = false;
                }
                else
                {
                    allowUpdate = ModelManager.ModelNameExists(_modelName);
                }
                if (!allowUpdate)
                {
                    if (ModelManager.Update(info))
                    {
                        Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                        WriteSuccessMsg("<li>修改内容模型成功！</li>", "CustomFormManage.aspx");
                    }
                    else
                        WriteErrMsg("<li>修改内容模型操作失败！</li>");
                }
                else
                {
                    WriteErrMsg("<li>数据库中已经存在此内容模型名称！</li>");
                }
            }
        }
    }
}
