/*
 * Lets an administrator create or edit a shop product model. On first load, the Action query value
 * (default "Add") is saved in ViewState. "Modify" fills the form from the stored model and locks
 * the table name and character options; any other value loads the base-template list instead. The
 * icon dropdown is rebuilt from the ModelIcon folder on every request. On submit, a ModelInfo is
 * built from the form and either added, after name and table uniqueness checks, or updated using
 * the id, original name and table name kept in hidden fields.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.AccessManage;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class ProductModel : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Lists the files in the model icon folder; each row's "name" column becomes both the
            // text and the value of a dropdown item.
            DataTable LogoDirectory = FileSystemObject.GetDirectoryInfos(HttpContext.Current.Server.MapPath("~/Images/ModelIcon/"), FsoMethod.File);
            foreach (DataRow r in LogoDirectory.Rows)
            {
                DrpItemIcon.Items.Add(new ListItem(r["name"].ToString(), r["name"].ToString()));
            }

            // Picking an icon updates both the preview image and the text box on the client, while
            // typing in the text box only updates the preview.
            DrpItemIcon.Attributes.Add("onchange", "ChangeImgItemIcon(this.value);ChangeTxtItemIcon(this.value);");
            TxtItemIcon.Attributes.Add("onchange", "ChangeImgItemIcon(this.value);");
            if (!IsPostBack)
            {
                // The submit handler reads ViewState["action"] to choose add or update. Any value
                // other than "Add" takes the update path there, while only "Modify" loads the
                // stored model here.
                string strAction = RequestString("Action", "Add");
                ViewState["action"] = strAction;

                if (strAction == "Modify")
                {
                    // A missing ModelID comes back from RequestInt32 as whatever default it uses,
                    // and that id is passed straight to GetModelInfoById.
                    int ModeId = RequestInt32("ModelID");
                    ModelInfo modelInfo = ModelManager.GetModelInfoById(ModeId);
                    TxtModelName.Text = modelInfo.ModelName.ToString();
                    TxtDescription.Text = modelInfo.Description;
                    TxtItemName.Text = modelInfo.ItemName;
                    TxtItemUnit.Text = modelInfo.ItemUnit;

                    // A blank stored icon falls back to Product.gif, so the preview, dropdown and
                    // text box always show a real icon file.
                    string itemIcon = string.IsNullOrEmpty(modelInfo.ItemIcon) ? "Product.gif" : modelInfo.ItemIcon;

                    ImgItemIcon.ImageUrl = "~/Images/ModelIcon/" + itemIcon;
                    SetSelectedIndexByValue(DrpItemIcon, itemIcon);
                    TxtItemIcon.Text = itemIcon;

                    TxtTableName.Text = modelInfo.TableName;
                    FileCTemplate.Text = modelInfo.DefaultTemplateFile;
                    TscPrintTemplate.Text = modelInfo.PrintTemplate;
                    TscSearchTemplate.Text = modelInfo.SearchTemplate;
                    TscAdvanceSearchFormTemplate.Text = modelInfo.AdvanceSearchFormTemplate;
                    TscAdvanceSearchTemplate.Text = modelInfo.AdvanceSearchTemplate;
                    TscCommentManageTemplate.Text = modelInfo.CommentManageTemplate;
                    // The table name cannot change on edit because the update path takes it from
                    // HdnTableName, not from this text box.
                    TxtTableName.Enabled = false;
                    RadioIsCountHits.SelectedValue = modelInfo.IsCountHits.ToString();
                    RadioDisabled.SelectedValue = modelInfo.Disabled.ToString();
                    // These hidden fields carry the id, the original name and the table name to
                    // the submit handler. The original name lets an unchanged name skip the
                    // uniqueness check.
                    HdnModelId.Value = modelInfo.ModelId.ToString();
                    HdnModelName.Value = modelInfo.ModelName;
                    HdnTableName.Value = modelInfo.TableName;
                    // The stored table name already carries the PE_U_ prefix that the submit
                    // handler adds, so the separate prefix label is hidden.
                    LblTablePrefix.Visible = false;

                    TxtAddInfoFilePath.Text = modelInfo.AddInfoFilePath;
                    TxtManageInfoFilePath.Text = modelInfo.ManageInfoFilePath;
                    TxtPreviewInfoFilePath.Text = modelInfo.PreviewInfoFilePath;
                    TxtBatchInfoFilePath.Text = modelInfo.BatchInfoFilePath;

                    // Each checkbox value is a ProductCharacter flag; CharacterIsExists tests it
                    // against the stored combined value to restore the ticks.
                    foreach (ListItem item in ChklCharacter.Items)
                    {
                        item.Selected = Product.CharacterIsExists(modelInfo.Character, (ProductCharacter)DataConverter.CLng(item.Value));
                    }
                    ChklCharacter.Enabled = false;

                    // The base-template row is hidden because a base template is only passed to
                    // ModelManager.Add.
                    trModelTemmpalteId.Visible = false;
                }
                else
                {
                    ShowFieldModelList();
                }
            }
        }

        /// <summary>
        /// Fills the base-template dropdown with shop model templates, led by a fixed item whose
        /// value is "0" for a blank model.
        /// </summary>
        protected void ShowFieldModelList()
        {
            IList<ModelTemplatesInfo> modellist = ModelTemplate.GetModelTemplateInfoList(0, 0, ModelType.ShopModel);

            DropModelTemplate.Items.Clear();
            ListItem li = new ListItem("空白商品模型模板", "0");
            DropModelTemplate.Items.Add(li);
            // AppendDataBoundItems keeps the "0" item ahead of the bound templates and it is
            // preselected. With no templates, DataBind runs with no source and "0" stays the only
            // choice.
            if (modellist.Count > 0)
            {
                li.Selected = true;
                DropModelTemplate.AppendDataBoundItems = true;
                DropModelTemplate.DataSource = modellist;
                DropModelTemplate.DataTextField = "TemplateName";
                DropModelTemplate.DataValueField = "TemplateId";
            }
            DropModelTemplate.DataBind();
        }

        protected void EBtnSubmit_Click(object sender, EventArgs e)
        {
            // Stops when any validator on the page failed, so nothing is saved.
            if (!IsValid)
            {
                return;
            }
            // Gives 0 when the blank template item is chosen; only the add path uses this id.
            int BaseTemplateId = DataConverter.CLng(DropModelTemplate.SelectedValue);

            ModelInfo modelInfo = new ModelInfo();
            modelInfo.ModelType = ModelType.ShopModel;
            modelInfo.ModelName = TxtModelName.Text.Trim();
            modelInfo.Description = TxtDescription.Text;
            modelInfo.ItemName = TxtItemName.Text.Trim();
            modelInfo.ItemUnit = TxtItemUnit.Text.Trim();
            modelInfo.ItemIcon = TxtItemIcon.Text;
            // The user types only the suffix; for example "Book" becomes "PE_U_Book". The update
            // path overwrites this with the stored name.
            modelInfo.TableName = "PE_U_" + TxtTableName.Text.Trim();
            modelInfo.IsCountHits = DataConverter.CBoolean(RadioIsCountHits.SelectedValue);
            modelInfo.Disabled = DataConverter.CBoolean(RadioDisabled.SelectedValue);

            modelInfo.DefaultTemplateFile = FileCTemplate.Text;
            modelInfo.PrintTemplate = TscPrintTemplate.Text;
            modelInfo.SearchTemplate = TscSearchTemplate.Text;
            modelInfo.AdvanceSearchFormTemplate = TscAdvanceSearchFormTemplate.Text;
            modelInfo.AdvanceSearchTemplate = TscAdvanceSearchTemplate.Text;
            modelInfo.CommentManageTemplate = TscCommentManageTemplate.Text;
            modelInfo.AddInfoFilePath = TxtAddInfoFilePath.Text.Trim();
            modelInfo.ManageInfoFilePath = TxtManageInfoFilePath.Text.Trim();
            modelInfo.PreviewInfoFilePath = TxtPreviewInfoFilePath.Text.Trim();
            modelInfo.BatchInfoFilePath = TxtBatchInfoFilePath.Text.Trim();

            // ORs the flag values of all ticked items; for example, items with values 1 and 4 give
            // a combined value of 5, and no ticks give 0.
            ProductCharacter pc = 0;
            foreach (ListItem item in ChklCharacter.Items)
            {
                if (item.Selected)
                {
                    pc = pc | (ProductCharacter)DataConverter.CLng(item.Value);
                }
            }
            modelInfo.Character = pc;

            if (ViewState["action"].ToString() == "Add")
            {
                // Both the model name and the prefixed table name must be new before
                // ModelManager.Add runs; either clash returns with an error message.
                if (ModelManager.ModelNameExists(modelInfo.ModelName))
                {
                    WriteErrMsg("<li>数据库中已经存在此模型名称！</li>");
                    return;
                }
                if (ModelManager.TableNameExists(modelInfo.TableName))
                {
                    WriteErrMsg("<li>数据库中已经存在要创建的表名请返回换一个表名！</li>");
                    return;
                }

                if (ModelManager.Add(modelInfo, BaseTemplateId, ModelType.ShopModel))
                {
                    // Reloads the parent's "left" frame so the navigation picks up the new model,
                    // then shows success with a link back to ProductModelManage.aspx.
                    Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                    WriteSuccessMsg("<li>添加商品模型成功，已经将字段分别保存到模型下的字段和字段表中！</li>", "ProductModelManage.aspx");
                }
                else
                {
                    WriteErrMsg("<li>添加商品模型操作失败！</li>");
                }
            }
            else
            {
                // The id and table name come from the hidden fields set on first load, not from
                // the form inputs.
                modelInfo.ModelId = DataConverter.CLng(HdnModelId.Value);
                modelInfo.TableName = HdnTableName.Value;

                string modelName = TxtModelName.Text.Trim();

                bool IsModelName = false;

                // The uniqueness check runs only for a changed name; otherwise the model's own row
                // would count as a clash.
                if (modelName == HdnModelName.Value)
                {
                    IsModelName = false;
                }
                else
                {
                    IsModelName = ModelManager.ModelNameExists(modelName);
                }

                if (!IsModelName)
                {
                    if (ModelManager.Update(modelInfo))
                    {
                        Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                        WriteSuccessMsg("<li>修改商品模型成功！</li>", "ProductModelManage.aspx");
                    }
                    else
                    {
                        WriteErrMsg("<li>修改商品模型操作失败！</li>");
                    }
                }
                else
                {
                    WriteErrMsg("<li>数据库中已经存在此商品模型名称！</li>");
                }
            }
        }
    }
}
