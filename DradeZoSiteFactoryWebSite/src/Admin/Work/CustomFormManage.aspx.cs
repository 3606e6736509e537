/*
 * Admin list page for custom form models. A first-time request with Action=Delete removes the
 * model named by ModelID. Grid row commands switch a model's enabled, charge and sign-in flags, or
 * write layout templates for it. Every row command takes the model id from its command argument
 * and ends by rebinding EgvModel. Template generation reads the model's fields, writes three HTML
 * files into a folder named after the model under the configured template directory, and then
 * links each file to the template editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    /// <summary>
    /// 自定义表单管理页
    /// </summary>
    public partial class CustomFormManage : AdminPage
    {
         #region Public Methods

        protected void Page_Load(object sender, EventArgs e)
        {
            // Deletion runs only when the page is not a postback, so a grid postback on a URL that
            // still carries Action=Delete does not delete again.
            if (!Page.IsPostBack)
            {
                int modelId = RequestInt32("ModelID");

                #region 自定义表单操作
                switch (RequestString("Action"))
                {
                    case "Delete": //删除自定义表单
                        // Delete returns a status code: 0 means the model was deleted, 1 means it
                        // still holds data and was kept, and any other value is reported as a
                        // failure.
                        int rt = ModelManager.Delete(modelId);
                        switch (rt)
                        {
                            case 0:
                                // The script is written before the success message so that the
                                // left navigation frame reloads and no longer lists the deleted
                                // form.
                                Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                                WriteSuccessMsg("<li>删除指定的表单成功！</li>", "CustomFormManage.aspx");
                                break;
                            case 1:
                                WriteErrMsg("<li>删除的模型中包含有数据！</li>", new string[] { "删除模型中的数据", "ModelManage.aspx?Action=DeleteContent&ModelID=" + modelId, "返回上一页", "ModelManage.aspx" });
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


        /// <summary>
        /// 更改表单信息 字段数据信息
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">参数</param>
        protected void EgvModel_RowCommand(object sender, CommandEventArgs e)
        {
            // The command argument carries the model id and is converted with DataConverter.CLng;
            // a command name not listed here changes nothing and only leads to the rebind below.
            switch (e.CommandName)
            {
                case "Disabled": //表示停用
                    // Disabled and Enabled call the same method and differ only in the flag
                    // passed.
                    ModelManager.Disable(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "Enabled": //表示启动
                    ModelManager.Disable(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "DisabledCharge": //表示开启收费
                    ModelManager.EnableCharge(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "EnableCharge": //表示取消收费
                    ModelManager.EnableCharge(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "DisabledSignin": //表示停用签到
                    ModelManager.EnableSignIn(DataConverter.CLng(e.CommandArgument), true);
                    break;
                case "EnabledSignin": //表示启用签到
                    ModelManager.EnableSignIn(DataConverter.CLng(e.CommandArgument), false);
                    break;
                case "CreateTemplate": //表示生成表单布局模板
                    // This is the physical site root. The folder path below appends the template
                    // directory and the model name, each with a trailing slash added. For example,
                    // TemplateDir "Template" and model "Survey" give root + "Template/" +
                    // "Survey".
                    string sitePath = HttpContext.Current.Server.MapPath("~/");
                    ModelInfo currModelInfo = ModelManager.GetCacheModelById(DataConverter.CLng(e.CommandArgument));
                    string path = VirtualPathUtility.AppendTrailingSlash(sitePath) + VirtualPathUtility.AppendTrailingSlash(SiteConfig.SiteOption.TemplateDir) + currModelInfo.ModelName;

                    // Fields are looked up by the id of the model just loaded, and only enabled
                    // fields with FieldLevel 1 are written into the templates below.
                    IList<FieldInfo> currFieldList = Field.GetFieldList(currModelInfo.ModelId, false);
                    StringBuilder sbParamForUser = new StringBuilder();
                    StringBuilder sbParamForAdmin = new StringBuilder();
                    StringBuilder sbParamForView = new StringBuilder();

                    // The front-end template starts with a fixed Title row and has no surrounding
                    // table, while the admin and view templates are each wrapped in a bordered
                    // table.
                    sbParamForUser.Append(@"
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


                    sbParamForAdmin.Append("<table style=\"width: 100%; margin: 0 auto;\" cellpadding=\"2\" cellspacing=\"1\" class=\"border\">");
                    sbParamForView.Append("<table style=\"width: 100%; margin: 0 auto;\" cellpadding=\"2\" cellspacing=\"1\" class=\"border\">");
                    foreach (FieldInfo f in currFieldList)
                    {
                        if (f.FieldLevel == 1 && !f.Disabled)
                        {
                            // Each row puts FieldAlias in an HTML comment and uses FieldName in
                            // the Labelfor, Tips and Control placeholders. A field named Phone
                            // therefore yields {PE.ContentForm.Control.Phone/}.
                            string str =@"
                               <!-- "+f.FieldAlias+@" -->
                               <tr class=""tdbg"">
                                    <td class=""tdbgleft"">
                                        <strong>{PE.ContentForm.Labelfor."+f.FieldName+@"/}：</strong><br />
                                        {PE.ContentForm.Tips."+f.FieldName+@"/}
                                    </td>
                                    <td>
                                        {PE.ContentForm.Control."+f.FieldName+@"/}
                                    </td>
                                </tr>";
                            // The same row text goes into all three templates, so they differ only
                            // in the Title row and the table wrapper.
                            sbParamForUser.Append(str);
                            sbParamForAdmin.Append(str);
                            sbParamForView.Append(str);
                       }
                    }
                    // Only the admin and view builders opened a table, so only they get a closing
                    // tag.
                    sbParamForAdmin.Append("</table>");
                    sbParamForView.Append("</table>");

                    // The three file names are fixed, so generating again for the same model
                    // targets the same three paths in its folder.
                    FileSystemObject.WriteFile(path + "/前台表单布局模板.html", sbParamForUser.ToString());
                    FileSystemObject.WriteFile(path + "/后台表单布局模板.html", sbParamForAdmin.ToString());
                    FileSystemObject.WriteFile(path + "/后台数据查看模板.html", sbParamForView.ToString());

                    // Each link passes the file's path relative to the template directory,
                    // /ModelName/FileName, URL-encoded as the Dir parameter of the template
                    // editor.
                    WriteSuccessMsg("已成功生成表单布局模板，您可以点击 "
                        + "<br/><a href='" + this.BasePath + SiteConfig.SiteOption.ManageDir + "/Template/Template.aspx?Action=Modify&Type=UrlReferrer&Dir=" + Server.UrlEncode("/" + currModelInfo.ModelName + "/" + "前台表单布局模板.html") + "'><span style='color:red'>编辑前台表单布局模板</span></a> "
                        + "<br/><a href='" + this.BasePath + SiteConfig.SiteOption.ManageDir + "/Template/Template.aspx?Action=Modify&Type=UrlReferrer&Dir=" + Server.UrlEncode("/" + currModelInfo.ModelName + "/" + "后台表单布局模板.html") + "'><span style='color:red'>编辑后台表单布局模板</span></a>"
                        + "<br/><a href='" + this.BasePath + SiteConfig.SiteOption.ManageDir + "/Template/Template.aspx?Action=Modify&Type=UrlReferrer&Dir=" + Server.UrlEncode("/" + currModelInfo.ModelName + "/" + "后台数据查看模板.html") + "'><span style='color:red'>编辑后台数据查看模板</span></a>"
                        + "<br/>来对模板进行修改，并将模板指定到表单类别的提交页表单布局模板中。");

                    break;
                 }
         
            // Rebinding after every command makes the grid show the flags just changed.
            EgvModel.DataBind();
        }

        #endregion Public Methods
    }
}
