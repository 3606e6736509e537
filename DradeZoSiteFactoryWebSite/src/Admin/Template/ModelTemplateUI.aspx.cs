/*
 * An editor page that creates or changes one template file under /CommonTemplate. On every request
 * InitPage reads Action, which defaults to Add, and builds the physical path from Dir. On the
 * first request it also stores a back link in view state and, for Modify, loads the file into the
 * text box. BtnSubmit_Click depends on those per-request values. It overwrites the file for
 * Modify, and for Add it writes a new file under the folder unless that file already exists.
 */
using System;
using System.IO;
using DradeZo.Framework.Common;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.WebSite.Controls;
using DradeZo.SiteFactory.Web.UI;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
    public class ModelTemplateUI : AdminPage
    {
        protected string currentPath;
        /// <summary>
        /// This is rebuilt from the query string on each request and is not kept in view state, so
        /// InitPage must run before the submit handler reads it.
        /// </summary>
        private string m_action;
        protected ExtendedSiteMapPath SmpNavigator;
        protected ScriptManager ScriptManager1;
        protected AlternateLiteral AlternateLiteral1;
        protected Label LblFileName;
        protected TextBox TxtFileName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrTxtFileName;
        protected RegularExpressionValidator ValeTxtFileName;
        protected Label savefilename;
        protected CodeSnippetPanel CodeSnippetPanel1;
        protected TextBox TxtTemplate;
        protected UpdatePanel UpdatePanel3;
        protected Button BtnSubmit;
        protected string templatePath = "/CommonTemplate";

        #region 自定义模型模板编辑页

        protected void Page_Load(object sender, EventArgs e)
        {
            // InitPage runs from Page_Load, which ASP.NET calls before postback event handlers, so
            // currentPath and m_action are set when BtnSubmit_Click runs.
            InitPage();

            // These attributes call client-side functions by name on mouse and click events in the
            // template box.
            TxtTemplate.Attributes.Add("onmouseup", "dragend(this)");
            TxtTemplate.Attributes.Add("onClick", "savePos(this)");
            TxtTemplate.Attributes.Add("onmousemove", "DragPos(this)");
            // The snippet panel gets the mode and the text box's client id so it can target that
            // box.
            CodeSnippetPanel1.Action = m_action;
            CodeSnippetPanel1.PanelType = "Template";
            CodeSnippetPanel1.TxtTemplateClientID = TxtTemplate.ClientID;
        }

        protected void InitPage()
        {
            m_action = RequestString("Action", "Add");
            string pagetype = RequestString("Type");
            // Only a name with no slash, space, colon, *, ?, quote, angle bracket, pipe or dot,
            // followed by .html, is accepted. For example, "list.html" passes, while "a.b.html"
            // and "list.htm" fail.
            ValeTxtFileName.ValidationExpression = @"^[^\/ :*?""<>|.]+\.html$";

            string dir = RequestString("Dir");
            if (!string.IsNullOrEmpty(dir))
            {
                // Every ".." sequence is removed from Dir before it is joined to the template
                // root. For example, "/a/../b" becomes "/a//b".
                dir = dir.Replace("..", "");
            }
            currentPath = Request.PhysicalApplicationPath + templatePath + dir;
            currentPath = currentPath.Replace("/", "\\");


            if (!Page.IsPostBack)
            {
                string urlReferrer = "ModelTemplateManage.aspx";
                if (pagetype == "UrlReferrer" && Request.UrlReferrer != null)
                {
                    urlReferrer = Request.UrlReferrer.ToString();
                }
                else
                {
                    if (!string.IsNullOrEmpty(dir))
                    {
                        // A dot after the first character marks Dir as a file path, so the back
                        // link uses its folder. For example, "/News/list.html" gives
                        // "?Dir=%2fNews".
                        if (dir.IndexOf('.') > 0)
                        {
                            urlReferrer += "?Dir=" + Server.UrlEncode(dir.Substring(0, dir.LastIndexOf('/')));
                        }
                        else
                        {
                            urlReferrer += "?Dir=" + Server.UrlEncode(dir);
                        }
                    }
                }
                // The back link is worked out only on the first request, so it is kept in view
                // state for the success and error messages shown after postback.
                ViewState["UrlReferrer"] = urlReferrer;

                // In Modify mode Dir names the file itself, so the name input and its validators
                // are turned off; otherwise the hidden box would still be validated.
                if (m_action == "Modify")
                {
                    LblFileName.Text = dir;
                    TxtFileName.Visible = false;
                    ValrTxtFileName.Visible = false;
                    ValeTxtFileName.Enabled = false;

                    try
                    {
                        TxtTemplate.Text = FileSystemObject.ReadFile(currentPath);
                    }
                    catch (FileNotFoundException)
                    {
                        WriteErrMsg("文件未找到", ViewState["UrlReferrer"].ToString());
                    }
                    catch (UnauthorizedAccessException)
                    {
                        WriteErrMsg("<li>读取文件失败！检查您的服务器是否给模型模板文件夹写入权限。</li>",
                                    ViewState["UrlReferrer"].ToString());
                    }
                }

                if (m_action == "Add")
                {
                    // In Add mode Dir is the target folder, and the user types the file name after
                    // it.
                    LblFileName.Text = dir + "/";
                }
            }
        }

        protected void BtnSubmit_Click(object sender, EventArgs e)
        {
            // Nothing is written unless the file-name validators pass; in Modify mode those
            // validators are disabled.
            if (Page.IsValid)
            {
                try
                {
                    if (m_action == "Modify")
                    {
                        FileSystemObject.WriteFile(currentPath, TxtTemplate.Text);
                        WriteSuccessMsg("<li>保存模型模板数据成功！</li>", ViewState["UrlReferrer"].ToString());
                    }
                    if (m_action == "Add")
                    {
                        // The typed name is joined to the folder path only here, so currentPath
                        // names the folder until this point.
                        currentPath = currentPath + "\\" + TxtFileName.Text;
                        var fi = new FileInfo(currentPath);

                        // An existing file is never overwritten in Add mode; the message is shown
                        // and the page stays open for a new name.
                        if (fi.Exists)
                        {
                            savefilename.Text = "文件已存在，请更改文件名";
                        }
                        else
                        {
                            FileSystemObject.WriteFile(currentPath, TxtTemplate.Text);
                            WriteSuccessMsg("<li>保存模型模板数据成功！</li>", ViewState["UrlReferrer"].ToString());
                        }
                    }
                }
                catch (FileNotFoundException)
                {
                    WriteErrMsg("文件未找到");
                }
                catch (UnauthorizedAccessException)
                {
                    WriteErrMsg("<li>访问文件失败！检查您的服务器是否给模型模板文件夹写入权限。</li>");
                }
            }
        }

        #endregion
    }
}
