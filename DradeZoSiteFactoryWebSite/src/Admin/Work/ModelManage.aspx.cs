/*
 * Admin page for custom form models. On a first request with Action=Delete, it deletes the model
 * named by ModelID and reports success, remaining data or failure. Grid row commands do three
 * kinds of work: they switch a model's disabled, charge or sign-in flags, or they write a form
 * layout template file for the model. After any command, the page rebinds EgvModel so the grid
 * shows the result.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class CustomFormManage : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The delete runs only on the initial request, so a postback that keeps the same query
            // string does not run it again.
            if (!Page.IsPostBack)
            {
                #region 删除自定义模型
                int modelid = RequestInt32("ModelID");
                // Any Action other than Delete, including none, leaves the page to render
                // normally.
                switch (RequestString("Action"))
                {
                    case "Delete":
                        int Flag = ModelManager.Delete(modelid);
                        // The codes are 0 for deleted, 1 when the model still holds data, and
                        // anything else for failure.
                        switch (Flag)
                        {
                            case 0:
                                // Reloads the parent's frame named left so that its tree no longer
                                // shows the deleted model.
                                Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");//刷新左边栏目目录树
                                WriteSuccessMsg("<li>删除指定的表单成功！</li>", "CustomFormManage.aspx");
                                break;
                            case 1:
                                // The error offers two links: one requests ModelManage.aspx with
                                // Action=DeleteContent and the same ModelID, and one returns to
                                // the list.
                                WriteErrMsg("<li>删除的模型中包含有数据！</li>",
                                    new[]
                                        {
                                            @"删除模型中的数据", @"ModelManage.aspx?Action=DeleteContent&ModelID=" + modelid,
                                            @"返回上一页", @"ModelManage.aspx"
                                        });
                                break;
                            default:
                                WriteErrMsg("<li>删除指定的表单失败！</li>");
                                break;
                        }
                        break;
                }
                #endregion
            }
        }

        protected void EgvModel_RowCommand(object sender, CommandEventArgs e)
        {

            // CommandArgument carries the model ID, converted with DataConverter.CLng. An
            // unmatched command name goes straight to the rebind.
            switch (e.CommandName)
            {
                case "Disabled": //禁用模型
                    // Disable receives true here and false for Enabled.
                    ModelManager.Disable(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "Enabled"://启用模型
                    ModelManager.Disable(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "DisabledCharge": //禁用扣费
                    // As with Disable, the disabling command passes true and the enabling one
                    // passes false; the sign-in pair below follows the same pattern.
                    ModelManager.EnableCharge(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "EnableCharge": //启用扣费
                    ModelManager.EnableCharge(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "DisabledSignin": //禁用会员添加
                    ModelManager.EnableSignIn(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "EnabledSignin": //启用会员添加
                    ModelManager.EnableSignIn(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "CreateTemplate":
                    string BasePath = HttpContext.Current.Server.MapPath("~/");
                    ModelInfo modelinfo = ModelManager.GetCacheModelById(DataConverter.CLng(e.CommandArgument));
                    // Joins the site root, the configured template directory and the model name
                    // into the folder that receives the template file.
                    string DirPath = VirtualPathUtility.AppendTrailingSlash(BasePath) +
                                     VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.TemplateDir) +
                                     modelinfo.ModelName;
                    IList<FieldInfo> listfielditem = ModelManager.GetFieldListByModelId(modelinfo.ModelId);

                    System.Text.StringBuilder strClass = new System.Text.StringBuilder();
                    // The Title row always comes first, whatever fields the model has.
                    strClass.Append(@"
                               <!-- Title -->
                               <tr class=""tdbg"">
                                    <td class=""tdbgleft"">
                                        <strong>{PE.ContentForm.Labelfor.Title/}：</strong><br />
                                        {PE.ContentForm.Tips.Title/}
                                    </td>
                                    <td>
                                        {PE.ContentForm.Control.Title/}
                                    </td>
                                </tr>");
                    foreach (FieldInfo item in listfielditem)
                    {
                        // Only enabled fields of level FixField.Other get a row; all other fields
                        // are skipped.
                        if (item.FieldLevel ==(int)FixField.Other && item.Disabled == false)
                        {
                            // Replace swaps every {0} for the field name, so a field named Phone
                            // yields {PE.ContentForm.Control.Phone/}. string.Format would reject
                            // the literal braces of the tags.
                            strClass.Append(@"
                               <!-- " + item.FieldAlias + @" -->
                               <tr class=""tdbg"">
                                    <td class=""tdbgleft"">
                                        <strong>{PE.ContentForm.Labelfor.{0}/}：</strong><br />
                                        {PE.ContentForm.Tips.{0}/}
                                    </td>
                                    <td>
                                        {PE.ContentForm.Control.{0}/}
                                    </td>
                                </tr>".Replace("{0}", item.FieldName));
                        }
                    }
                    // The file name is fixed, so every model's folder holds a template under the
                    // same name.
                    FileSystemObject.WriteFile(DirPath + "/表单布局模板.html", strClass.ToString());
                    // The link opens the template editor on the new file, with its path
                    // URL-encoded relative to the template directory.
                    this.WriteSuccessMsg("已成功生成表单布局模板，您可以点击 <a href='" + base.BasePath + SiteConfig.SiteOption.ManageDir + "/Template/Template.aspx?Action=Modify&Type=UrlReferrer&Dir=" + Server.UrlEncode("/" + modelinfo.ModelName + "/表单布局模板.html") + "'><span style='color:red'>编辑表单布局模板</span></a> 来对模板进行修改，并将模板指定到表单类别的提交页表单布局模板中。");
                    break;
            }
            // Rebinds after every command so that changed flags appear in the grid.
            EgvModel.DataBind(); //重新绑定模型列表
        }



    }
}
