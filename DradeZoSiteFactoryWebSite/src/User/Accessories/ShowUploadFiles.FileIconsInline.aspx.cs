/*
 * Lists the signed-in user's uploaded files one page at a time and supplies the helpers the
 * repeater template calls for each row. Page_Load and Pager_PageChanged both go through BindData.
 * BindData turns the pager's 1-based page index into a skip count, fetches that slice for the
 * current user name and sets the pager's total from the files layer. GetFileContent,
 * GetShowExtension and GetSize turn a file's extension, relative path and byte count into preview
 * markup, a type icon and a readable size.
 */
using System;
using System.Collections.Generic;
using System.Text;

using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Common;


namespace DradeZo.SiteFactory.WebSite.User.Accessories
{
    public partial class ShowUploadFiles : BasePage
    {
        public ShowUploadFiles()
        {
            // The hl query value sets the page language in the constructor, so it is in place
            // before Page_Load looks up localized text.
            LanguageType = RequestString("hl");
        }

        #region Page_Load

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                Page.Title = GetGlobalDynamicPage("User_Accessories_ProducerList_Page"); ;
            }
            // This also runs on postbacks, so the list is rebound on every request; anonymous
            // visitors, or a site with no upload directory set, get an unbound repeater.
            if (PEContext.Current.User.Identity.IsAuthenticated && !string.IsNullOrEmpty(SiteConfig.SiteOption.UploadDir))
            {
                BindData();
            }
        }
        protected void BindData()
        {
            // Pages are 1-based: page 3 with a page size of 20 skips 40 rows and takes the next
            // 20.
            RptFiles.DataSource = Files.GetUserFiles((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize, PEContext.Current.User.UserName);
            // The pager total comes from a separate count call made after the page is fetched, not
            // from the returned slice.
            Pager.RecordCount = Files.GetCountNumber();
            RptFiles.DataBind();
        }

        #endregion

        #region event

        protected void Pager_PageChanged(object src, PageChangedEventArgs e)
        {
            // Page_Load has already bound with the old index on this postback; setting the new
            // index and binding again is what shows the requested page.
            Pager.CurrentPageIndex = e.NewPageIndex;
            BindData();
        }

        #endregion

        #region Function

        protected string GetFileContent(string fileName, string extension,string path)
        {
            // Builds the URL of the stored file under the configured upload directory: BasePath
            // "/", UploadDir "Files" and path "a/b.png" give "/Files/a/b.png".
            string filePath = BasePath + SiteConfig.SiteOption.UploadDir + "/" + path;
            var sbFileContent = new StringBuilder();
            // Extensions match exactly as given, in lowercase and without a leading dot, so "JPG"
            // or ".jpg" falls through to the default message.
            switch (extension)
            {
                case "jpeg":
                case "jpe":
                case "bmp":
                case "png":
                case "jpg":
                case "gif":
                    // Images preview at a fixed 200 by 120. Each \\' here puts a backslash before
                    // the quote in the output, unlike the plain quotes in GetShowExtension.
                    sbFileContent.Append("<img src=\\'" + filePath + "\\'");
                    sbFileContent.Append(" width=\\'200\\'");
                    sbFileContent.Append(" height=\\'120\\'");
                    sbFileContent.Append(" border=\\'0\\' />");
                    break;
                case "wmv":
                case "avi":
                case "asf":
                case "mpg":
                case "rm":
                case "ra":
                case "ram":
                case "swf":
                    // All the listed audio and video types, not only swf, get the same object and
                    // embed player markup pointing at the file, sized 200 by 120 like images.
                    sbFileContent.Append("<object classid=\\'clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\\' codebase=\\'http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,0,0\\'");
                    sbFileContent.Append(" width=\\'200\\'");
                    sbFileContent.Append(" height=\\'120\\'");
                    sbFileContent.Append("><param name=\\'movie\\' value=\\'" + filePath + "\\'>");
                    sbFileContent.Append("<param name=\\'wmode\\' value=\\'transparent\\'>");
                    sbFileContent.Append("<param name=\\'quality\\' value=\\'autohigh\\'>");
                    sbFileContent.Append("<embed src=\\'" + filePath + "\\' quality=\\'autohigh\\'");
                    sbFileContent.Append(" pluginspage=\\'http://www.macromedia.com/shockwave/download/index.cgi?P1_Prod_Version=ShockwaveFlash\\' type=\\'application/x-shockwave-flash\\'");
                    sbFileContent.Append(" wmode=\\'transparent\\'");
                    sbFileContent.Append(" width=\\'200\\'");
                    sbFileContent.Append(" height=\\'120\\'");
                    sbFileContent.Append("></embed></object>");
                    break;
                default:
                    // Any other extension shows a localized message instead of a preview.
                    sbFileContent.Append(GetGlobalDynamicPage("User_Accessories_ShowUploadFiles_JS"));
                    break;
            }
            return sbFileContent.ToString();
        }
        protected string GetShowExtension(string extension)
        {
            // The map is rebuilt on every call, and Add throws on a repeated key, so each
            // extension may appear only once. Lookup uses the default case-sensitive comparer.
            Dictionary<string, string> imageDict = new Dictionary<string, string>();
            imageDict.Add("jpeg", "<img src='" + BasePath + "images/Folder/img.gif'>");
            imageDict.Add("jpe", "<img src='" + BasePath + "images/Folder/img.gif'>");
            imageDict.Add("bmp", "<img src='" + BasePath + "images/Folder/img.gif'>");
            imageDict.Add("png", "<img src='" + BasePath + "images/Folder/img.gif'>");
            imageDict.Add("swf", "<img src='" + BasePath + "images/Folder/Filetype_flash.gif'>");
            imageDict.Add("dll", "<img src='" + BasePath + "images/Folder/img.gif'>");
            imageDict.Add("vbp", "<img src='" + BasePath + "images/Folder/sys.gif'>");
            imageDict.Add("wmv", "<img src='" + BasePath + "images/Folder/Filetype_media.gif'>");
            imageDict.Add("avi", "<img src='" + BasePath + "images/Folder/Filetype_media.gif'>");
            imageDict.Add("asf", "<img src='" + BasePath + "images/Folder/Filetype_media.gif'>");
            imageDict.Add("mpg", "<img src='" + BasePath + "images/Folder/Filetype_media.gif'>");
            imageDict.Add("rm", "<img src='" + BasePath + "images/Folder/Filetype_rm.gif'>");
            imageDict.Add("ra", "<img src='" + BasePath + "images/Folder/Filetype_rm.gif'>");
            imageDict.Add("ram", "<img src='" + BasePath + "images/Folder/Filetype_rm.gif'>");
            imageDict.Add("rar", "<img src='" + BasePath + "images/Folder/zip.gif'>");
            imageDict.Add("zip", "<img src='" + BasePath + "images/Folder/zip.gif'>");
            imageDict.Add("xml", "<img src='" + BasePath + "images/Folder/xml.gif'>");
            imageDict.Add("txt", "<img src='" + BasePath + "images/Folder/txt.gif'>");
            imageDict.Add("exe", "<img src='" + BasePath + "images/Folder/exe.gif'>");
            imageDict.Add("doc", "<img src='" + BasePath + "images/Folder/doc.gif'>");
            imageDict.Add("html", "<img src='" + BasePath + "images/Folder/html.gif'>");
            imageDict.Add("htm", "<img src='" + BasePath + "images/Folder/htm.gif'>");
            imageDict.Add("jpg", "<img src='" + BasePath + "images/Folder/jpg.gif'>");
            imageDict.Add("gif", "<img src='" + BasePath + "images/Folder/gif.gif'>");
            imageDict.Add("xls", "<img src='" + BasePath + "images/Folder/xls.gif'>");
            imageDict.Add("asp", "<img src='" + BasePath + "images/Folder/asp.gif'>");
            string content = "";
            // Unknown, empty or differently cased extensions get the generic other.gif icon; a
            // null extension makes ContainsKey throw.
            if (imageDict.ContainsKey(extension))
            {
                content = imageDict[extension];
            }
            else
            {
                content = "<img src='" + BasePath + "images/Folder/other.gif'>";
            }
            return content;
        }
        protected string GetSize(string size)
        {
            // Null or empty input yields an empty string. Otherwise the byte count is converted
            // and divided down by 1024 with integer division, which truncates.
            if (!string.IsNullOrEmpty(size))
            {
                var file = DataConverter.CLng(size);
                // For example, 2,500,000 bytes gives kb 2441, which is at least 1024, so mb is 2
                // and the result is "2MB"; 1535 bytes gives "1KB" and 500 bytes gives "500B".
                int kb = file/1024;
                if (kb >= 1)
                {
                    if (kb >= 1024)
                    {
                        int mb = kb/1024;
                        if (mb >= 1)
                        {
                            if (mb >= 1024)
                            {
                                // A third division by 1024 gives whole gigabytes, so 1023 MB still
                                // shows as "1023MB".
                                mb = mb/1024;
                                return mb.ToString() + "GB";
                            }
                            return mb.ToString() + "MB";
                        }
                        return kb.ToString() + "KB";
                    }
                    return kb.ToString() + "KB";
                }
                return file.ToString() + "B";
            }
            return string.Empty;

        }
        #endregion

    }
}
