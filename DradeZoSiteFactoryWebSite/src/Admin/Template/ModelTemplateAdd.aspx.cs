/*
 * Lists the HTML template files under the application's /CommonTemplate folder in a paged grid and
 * lets an admin copy, rename and delete them. Page_Load builds a breadcrumb from the Dir query
 * value and then calls InitPage. InitPage resolves currentDirectory and, on the first request
 * only, calls BindData to fill the grid. BindData either searches by name or content or lists
 * *.htm* files, then slices out one page of rows. The command and button handlers join names onto
 * currentDirectory, check the resulting paths with IsInCurrentDirectory before changing files, and
 * report through WriteErrMsg or WriteSuccessMsg with m_UrlReferrer as the return link.
 */
using System;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.WebSite.Admin.Template
{
	/// <summary>
    /// 生成模型模板管理页
	/// </summary>
    public class ModelTemplateManage : AdminPage
	{
		/// <summary>
		/// Physical folder path with platform separators and a trailing separator, set by InitPage
		/// on every request; the file handlers join item names onto it.
		/// </summary>
		protected string currentDirectory;
        /// <summary>
        /// Application-relative root folder; BindData's search branch also appends the Dir query
        /// value to it.
        /// </summary>
        protected string templatePath = "/CommonTemplate";
		/// <summary>
		/// Return link given to every message call; it keeps the current Dir URL-encoded so the
		/// user lands back in the same folder.
		/// </summary>
		protected string m_UrlReferrer;

        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected System.Web.UI.ScriptManager SmTemplateManage;
        protected System.Web.UI.WebControls.Literal LitMessageText;
        protected DradeZo.Framework.Controls.ExtendedGridView EgvFiles;
        protected DradeZo.Framework.Controls.AspNetPager Pager;
        protected System.Web.UI.WebControls.Panel PanButton;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton EBtnCreateTemplate;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedLiteral LitParentDirButton;
        /// <summary>
        /// Holds the original file name for the rename popup; EBtnModifyName_Click resolves it
        /// against currentDirectory.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField HdnType;
        protected System.Web.UI.WebControls.HiddenField HdnName;
        protected System.Web.UI.WebControls.Panel PnlFileRename;
        protected System.Web.UI.WebControls.TextBox TxtFileName;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrTxtFileName;
        protected System.Web.UI.WebControls.RegularExpressionValidator ValeTxtFileName;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton EBtnFileReName;
        protected System.Web.UI.WebControls.Button BtnHiddenFileRename;
        protected System.Web.UI.WebControls.Panel PnlCopyFile;
        protected System.Web.UI.WebControls.Label LblCopyFile;
        protected System.Web.UI.WebControls.TextBox TxtCopyFile;
        protected DradeZo.Framework.Controls.RequiredFieldValidator ValrTxtCopyFile;
        protected System.Web.UI.WebControls.RegularExpressionValidator ValeTxtCopyFile;
        protected DradeZo.SiteFactory.ExtendedControls.ExtendedButton EBtnCopyFile;
        protected System.Web.UI.WebControls.Button BtnHiddenCopyFile;
        /// <summary>
        /// Carries the copy source name from the CopyFiles command to the copy popup's confirm
        /// click.
        /// </summary>
        protected System.Web.UI.WebControls.HiddenField HdnCopyFile;
        protected System.Web.UI.WebControls.HiddenField HdnTemplateManage;
        protected AjaxControlToolkit.ModalPopupExtender MpeFileRename;
        protected AjaxControlToolkit.ModalPopupExtender MpeCopyFile;

        protected void Page_Load(object sender, System.EventArgs e)
		{
			m_UrlReferrer="ModelTemplateManage.aspx?Dir="+Server.UrlEncode(RequestString("Dir"));
			SmpNavigator.CurrentNode = "<a href=\"ModelTemplateManage.aspx\">生成模型模板管理</a>";
            string dir = RequestString("Dir");
			if(!string.IsNullOrEmpty(dir))
			{
				StringBuilder sbr =new StringBuilder();
				// Builds one link per Dir segment, each pointing at the cumulative path; e.g.
				// "/a/b" gives links for "/a" and "/a/b" joined by " >> ". Empty segments from
				// leading, trailing or doubled slashes are dropped.
				string[] temArr=dir.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < temArr.Length; i++)
				{
					StringBuilder pathSoFar =new StringBuilder();
					for (int j = 0; j <= i; j++)
					{
						pathSoFar.Append("/"+temArr[j]);
					}
					if (sbr.Length > 0)
					{
						sbr.Append(" >> ");
					}
					sbr.Append("<a href=\"ModelTemplateManage.aspx?Dir=" + Server.UrlEncode(pathSoFar.ToString()) + "\">" + temArr[i] + "</a>");
				}
				this.SmpNavigator.AdditionalNode =sbr.ToString();
			}

			InitPage();
		}
		protected void InitPage()
		{
            // A valid name is a single part ending in .html, with no forward slash, space, colon,
            // wildcard, quote, angle bracket, pipe or dot before the extension; e.g. "index.html"
            // passes, while "a.b.html" and "sub/x.html" fail.
            ValeTxtFileName.ValidationExpression = @"^[^\/ :*?""<>|.]+\.html$";
            ValeTxtCopyFile.ValidationExpression = @"^[^\/ :*?""<>|.]+\.html$";
            string templateFolder = templatePath;
            if (!string.IsNullOrEmpty(templateFolder))
			{
				// Joins the physical root, templatePath and a slash, switches slashes to the
				// platform separator, then collapses a doubled backslash; e.g. "C:\site\" +
				// "/CommonTemplate/" becomes "C:\site\\CommonTemplate\" and then
				// "C:\site\CommonTemplate\".
				this.currentDirectory =Request.PhysicalApplicationPath + templateFolder + "/";
				this.currentDirectory = this.currentDirectory.Replace('/', Path.DirectorySeparatorChar);
				this.currentDirectory = this.currentDirectory.Replace("\\\\", "\\");
				// Binding happens here only on the first request and only if the folder exists;
				// postbacks do not rebind here, and paging rebinds through Pager_PageChanged.
				if (!this.Page.IsPostBack)
				{
					DirectoryInfo objDir = new DirectoryInfo(this.currentDirectory);
					if (objDir.Exists)
					{
						BindData();
					}
				}	
			}
		}

		/// <summary>
		/// Fills the grid with one page of file rows taken from a DataTable supplied by
		/// FileSystemObject.
		/// </summary>
		protected void BindData()
		{		
			string Action=RequestString("Action");
			System.Data.DataTable  dtbReturn;
			switch(Action)
			{
				case "TemplateSearch":
					// DropSearch 0 searches by file name; any other value searches the content of
					// *.html files.
					int type= RequestInt32("DropSearch");
					string SearchText = RequestString("TxtSearch");
					string m_Dir = RequestString("Dir");
					// Dir is appended under templatePath, e.g. Dir "/sub" searches
					// "/CommonTemplate/sub/"; the default listing uses currentDirectory and does
					// not use Dir.
					string m_TemplateDir = templatePath + m_Dir + "/";
					dtbReturn =type == 0 ? 
					FileSystemObject.SearchTemplateFiles(Request.PhysicalApplicationPath + m_TemplateDir, SearchText.Trim()) : 
					FileSystemObject.SearchFileContent(Request.PhysicalApplicationPath + m_TemplateDir, "*.html", SearchText.Trim());
					break;
				default:
					dtbReturn = FileSystemObject.SearchFiles(currentDirectory, "*.htm*");
					break;
			}

			System.Data.DataView dtvData = dtbReturn.DefaultView;			
			// Hides rows whose Name matches either label directory setting from the site options.
			dtvData.RowFilter = "Name <> '" + DradeZo.Framework.Components.SiteConfig.SiteOption.LabelDirConfig + "' AND Name<> '" + DradeZo.Framework.Components.SiteConfig.SiteOption.PagerLabelDirConfig +"'";

			Pager.RecordCount=dtvData.Count;
            // With PageSize 20 and CurrentPageIndex 3, rows 40 to 59 are taken; the bound check
            // keeps the last page short, e.g. 45 matching rows give rows 40 to 44 only.
            int startIndex = (this.Pager.CurrentPageIndex - 1) * this.Pager.PageSize;
            int endIndex = (startIndex + this.Pager.PageSize);
            System.Collections.Generic.List<System.Data.DataRowView> itemList = new System.Collections.Generic.List<System.Data.DataRowView>();
            for (int i = startIndex; i < endIndex; i++)
            {
                if (i < dtvData.Count) itemList.Add(dtvData[i]);
            }

            EgvFiles.DataSource = itemList;
			EgvFiles.DataBind();

		}
        protected void Pager_PageChanged(object src, Framework.Controls.PageChangedEventArgs e)
        {
            // The new index must be stored first because BindData reads CurrentPageIndex to choose
            // the slice.
            this.Pager.CurrentPageIndex = e.NewPageIndex;
            BindData();
        }
        /// <summary>
        /// Returns true only when the fully resolved path lies under currentDirectory, compared
        /// case-insensitively. GetFullPath resolves ".." first, so "..\web.config" fails. The
        /// separator appended to the base stops a sibling folder such as "CommonTemplateX" from
        /// matching.
        /// </summary>
        private bool IsInCurrentDirectory(string path)
        {
            string baseDir = Path.GetFullPath(this.currentDirectory);
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Confirms a copy from the popup, with HdnCopyFile as the source and the user-edited
        /// TxtCopyFile as the target; both must resolve inside currentDirectory.
        /// </summary>
        protected void EBtnCopyFile_Click(object sender, System.EventArgs e)
        {
            if (!IsInCurrentDirectory(this.currentDirectory + HdnCopyFile.Value) || !IsInCurrentDirectory(this.currentDirectory + TxtCopyFile.Text))
            {
                WriteErrMsg("<li>文件路径不正确！</li>", m_UrlReferrer);
                return;
            }
            // Writes a script that reloads the left frame so its file tree shows the new copy.
            Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
            FileSystemObject.CopyFile(this.currentDirectory + HdnCopyFile.Value, this.currentDirectory + TxtCopyFile.Text);
            WriteSuccessMsg("<li>复制文件成功。</li>", m_UrlReferrer);
        }

        protected void EBtnCreateTemplate_Click(object sender, System.EventArgs e)
        {
            // Opens the editor for a new template, keeping the current Dir.
            BasePage.ResponseRedirect("ModelTemplateEdit.aspx?Dir=" + Server.UrlEncode(Request.QueryString["Dir"]));
        }

        protected void EBtnTemplateManage_Click(object sender, System.EventArgs e)
        {
            // Opens the replace page for the current Dir.
            BasePage.ResponseRedirect("ModelTemplateReplace.aspx?Dir=" + Server.UrlEncode(Request.QueryString["Dir"]));
        }

        /// <summary>
        /// Formats a byte count bound as text; Convert.ToInt64 gives 0 for null and throws on text
        /// that is not an integer.
        /// </summary>
        protected static string GetSize(string size)
        {
            long tSize = System.Convert.ToInt64(size);
            return FileSystemObject.ConvertSizeToShow(tSize);
        }

        protected void EgvFiles_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Rows with type 1 open the editor with Dir extended by the entry name; any other
                // type opens that file in Modify mode. Double-clicking the row calls RowDblclick
                // with the link.
                int type = DataConverter.CLng(DataBinder.Eval(e.Row.DataItem, "type"));
                string link;
				if (type == 1)
				{
					link = "ModelTemplateEdit.aspx?Dir=" + Server.UrlEncode(Request.QueryString["Dir"] + "/" + DataBinder.Eval(e.Row.DataItem, "name"));
				}
				else
				{
					link = "ModelTemplateEdit.aspx?Action=Modify&Dir=" + Server.UrlEncode(Request.QueryString["Dir"] + "/" + DataBinder.Eval(e.Row.DataItem, "name"));
				}
				e.Row.Attributes.Add("ondblclick", "RowDblclick('" + link + "');");
            }
        }

        /// <summary>
        /// DelFiles deletes the named file. CopyFiles copies it to a name prefixed with 复件 in the
        /// same folder; when that name already exists, it opens the copy popup prefilled with the
        /// name so the user can pick another.
        /// </summary>
        protected void EgvFiles_RowCommand(object sender, CommandEventArgs e)
        {
            try
            {
                switch (e.CommandName)
                {
                    case "DelFiles":
                        if (!IsInCurrentDirectory(this.currentDirectory + e.CommandArgument))
                        {
                            WriteErrMsg("<li>文件路径不正确！</li>", m_UrlReferrer);
                            break;
                        }
                        FileSystemObject.Delete(this.currentDirectory + e.CommandArgument, FsoMethod.File);
                        WriteSuccessMsg("<li>删除文件成功。</li>", m_UrlReferrer);
                        break;
                    case "CopyFiles":
                        string srcItemValue = e.CommandArgument.ToString();
                        if (string.IsNullOrEmpty(srcItemValue)) break;
                        // The last backslash part is the file name; e.g. "sub\a.html" gives the
                        // target "sub\复件a.html".
                        string[] temItemArr = srcItemValue.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                        string copyItemName = "复件" + temItemArr[temItemArr.Length - 1];
                        string tarItemValue = srcItemValue.Replace(temItemArr[temItemArr.Length - 1], copyItemName);
                        if (!IsInCurrentDirectory(this.currentDirectory + srcItemValue) || !IsInCurrentDirectory(this.currentDirectory + tarItemValue))
                        {
                            WriteErrMsg("<li>文件路径不正确！</li>", m_UrlReferrer);
                            break;
                        }
                        if (!FileSystemObject.IsExist(currentDirectory + tarItemValue, FsoMethod.File))
                        {
                            FileSystemObject.CopyFile(this.currentDirectory + e.CommandArgument, this.currentDirectory + tarItemValue);
                            WriteSuccessMsg("<li>复制文件成功。</li>", m_UrlReferrer);
                            break;
                        }
                        // Stores the source for EBtnCopyFile_Click and shows the name that already
                        // exists as the default target.
                        HdnCopyFile.Value = e.CommandArgument.ToString();
                        LblCopyFile.Text = tarItemValue;
                        TxtCopyFile.Text = tarItemValue;
                        MpeCopyFile.Show();
                        break;
                }
            }
            catch (FileNotFoundException)
            {
                WriteErrMsg("<li>文件未找到！</li>", m_UrlReferrer);
            }
            catch (UnauthorizedAccessException)
            {
                WriteErrMsg("<li>访问文件时失败！检查您的服务器是否给模板文件夹写入权限。</li>", m_UrlReferrer);
            }

        }
        protected void EBtnBatchDel_Click(object sender, System.EventArgs e)
        {
            // Every selected name is checked before anything is deleted, so one bad entry stops
            // the whole batch.
            if (EgvFiles.SelectList.Length == 0)
            {
                WriteErrMsg("未选中文件", m_UrlReferrer);
                return;
            }
            string[] temItemArr = EgvFiles.SelectList.ToString().Split(new char[] { ',' });
            foreach (string itemValue in temItemArr)
            {
                if (!string.IsNullOrEmpty(itemValue) && !IsInCurrentDirectory(this.currentDirectory + itemValue))
                {
                    WriteErrMsg("<li>文件路径不正确！</li>", m_UrlReferrer);
                    return;
                }
            }
            try
            {

                foreach (string itemValue in temItemArr)
                {
                    if (!string.IsNullOrEmpty(itemValue))
                    {
                        // Entries without an extension are deleted as folders and the rest as
                        // files; e.g. "old" removes a folder, "a.html" a file.
                        if (string.IsNullOrEmpty(Path.GetExtension(itemValue)))
                        {
                            FileSystemObject.Delete(this.currentDirectory + itemValue, FsoMethod.Folder);
                        }
                        else
                        {
                            FileSystemObject.Delete(this.currentDirectory + itemValue, FsoMethod.File);
                        }
                    }
                }
                Response.Write("<script type='text/javascript'>parent.frames[\"left\"].location.reload();</script>");
                WriteSuccessMsg("删除成功", m_UrlReferrer);
            }
            catch (FileNotFoundException)
            {
                WriteErrMsg("<li>文件未找到</li>", m_UrlReferrer);
            }
            catch (UnauthorizedAccessException)
            {
                WriteErrMsg("<li>删除文件时失败！检查您的服务器是否给模板文件夹写入权限。</li>", m_UrlReferrer);
            }
        }

        /// <summary>
        /// Runs only after the validators pass. It renames HdnName to TxtFileName inside
        /// currentDirectory, and only when no file already has the target name; both paths are
        /// checked with IsInCurrentDirectory first.
        /// </summary>
        protected void EBtnModifyName_Click(object sender, System.EventArgs e)
        {
            if (this.Page.IsValid)
            {
                string vLocalDir = this.currentDirectory + "\\";
                string sourcefile = vLocalDir + HdnName.Value;
                string disfile, msg = "";
                try
                {
                    disfile = vLocalDir + TxtFileName.Text;
                    if (!IsInCurrentDirectory(sourcefile) || !IsInCurrentDirectory(disfile))
                    {
                        WriteErrMsg("<li>文件路径不正确！</li>", m_UrlReferrer);
                        return;
                    }
                    if (sourcefile == disfile)
                    {
                        WriteErrMsg("重命名文件名不能和原来文件名一样！", m_UrlReferrer);
                    }
                    if (!DradeZo.Framework.Common.FileSystemObject.IsExist(disfile, DradeZo.Framework.Common.FsoMethod.File))
                    {
                        DradeZo.Framework.Common.FileSystemObject.Move(sourcefile, disfile, DradeZo.Framework.Common.FsoMethod.File);
                        msg = "重命名文件成功！";
                    }
                    else
                    {
                        WriteErrMsg("<li>重命目标文件名已经存在。</li>", m_UrlReferrer);
                    }
                    WriteSuccessMsg(msg, m_UrlReferrer);
                }
                catch (FileNotFoundException)
                {
                    WriteErrMsg("文件未找到", m_UrlReferrer);
                }
                catch (UnauthorizedAccessException)
                {
                    WriteErrMsg("<li>重命名文件夹或文件失败！检查您的服务器是否给模板文件夹写入权限。</li>", m_UrlReferrer);
                }
            }
        }
	}
}
