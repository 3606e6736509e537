/*
 * Lists the signed-in user's uploaded files one page at a time and gives the repeater's template
 * helpers for a preview, a shown extension and a readable size. The constructor takes the language
 * from the hl request value. Page_Load binds on every request when a user is authenticated and an
 * upload directory is set. The pager's change event stores the new index before binding again,
 * because BindData reads that index to pick the slice.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Accessories;
using Resources;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Web;

namespace DradeZo.SiteFactory.WebSite.User.Accessories
{
    public class ShowUploadFiles : BasePage
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Repeater RptFiles;
        protected AspNetPager Pager;

        public ShowUploadFiles()
        {
            // Set in the constructor so the language is known before any page lifecycle event
            // runs.
            this.LanguageType = DradeZo.SiteFactory.Web.UI.BasePage.RequestString("hl");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                Page.Title = DynamicPageResources.User_Accessories_ProducerList_Page;
            }

            // Binding runs on postbacks too, not only on first load; with no signed-in user or an
            // empty UploadDir the repeater stays unbound.
            if (PEContext.Current.User.Identity.IsAuthenticated && !string.IsNullOrEmpty(SiteConfig.UploadFilesConfig.UploadDir))
            {
                BindData();
            }
        }


        protected void BindData()
        {
            // The pager index is one-based, so page 3 with a PageSize of 10 skips 20 rows and
            // takes 10.
            RptFiles.DataSource = Files.GetUserFiles((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize, PEContext.Current.User.UserName);
            // The total is fetched separately so the pager can work out how many pages to offer.
            Pager.RecordCount = Files.GetCountNumber();
            RptFiles.DataBind();
        }

        protected void Pager_PageChanged(object src, PageChangedEventArgs e)
        {
            Pager.CurrentPageIndex = e.NewPageIndex;
            BindData();
        }

        protected string GetFileContent(string fileName, string extension, string path)
        {
            // With UploadDir "Uploads" and path "u/a.jpg" this gives BasePath + "Uploads/u/a.jpg";
            // path is appended as given.
            string fileURL = BasePath + SiteConfig.UploadFilesConfig.UploadDir + "/" + path;
            StringBuilder fileContent = new StringBuilder();
            // Quotes are written as backslash-apostrophe, so the markup is meant to sit inside a
            // single-quoted JavaScript string; matching is exact, so "JPG" or ".jpg" falls to the
            // default branch.
            switch (extension)
            {
                case "jpeg":
                case "jpe":
                case "bmp":
                case "png":
                case "jpg":
                case "gif":
                    fileContent.Append("<img src=\\'" + fileURL + "\\'");
                    fileContent.Append(" width=\\'200\\'");
                    fileContent.Append(" height=\\'120\\'");
                    fileContent.Append(" border=\\'0\\' />");
                    break;
                case "wmv":
                case "avi":
                case "asf":
                case "mpg":
                case "rm":
                case "ra":
                case "ram":
                case "swf":
                    // Video and audio extensions get the same Flash object and embed markup as
                    // swf, sized 200 by 120 like the image preview.
                    fileContent.Append("<object classid=\\'clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\\' codebase=\\'http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,0,0\\'");
                    fileContent.Append(" width=\\'200\\'");
                    fileContent.Append(" height=\\'120\\'");
                    fileContent.Append("><param name=\\'movie\\' value=\\'" + fileURL + "\\'>");
                    fileContent.Append("<param name=\\'wmode\\' value=\\'transparent\\'>");
                    fileContent.Append("<param name=\\'quality\\' value=\\'autohigh\\'>");
                    fileContent.Append("<embed src=\\'" + fileURL + "\\' quality=\\'autohigh\\'");
                    fileContent.Append(" pluginspage=\\'http://www.macromedia.com/shockwave/download/index.cgi?P1_Prod_Version=ShockwaveFlash\\' type=\\'application/x-shockwave-flash\\'");
                    fileContent.Append(" wmode=\\'transparent\\'");
                    fileContent.Append(" width=\\'200\\'");
                    fileContent.Append(" height=\\'120\\'");
                    fileContent.Append("></embed></object>");
                    break;
                default:
                    // Any other extension gets a fixed resource text instead of a preview.
                    fileContent.Append(DynamicPageResources.User_Accessories_ShowUploadFiles_JS);
                    break;
            }
            return fileContent.ToString();
        }


        protected string GetShowExtension(string extension)
        {
            return WebUtility.GetShowExtension(extension, this.BasePath);
        }

        protected string GetSize(string size)
        {
            // The size arrives as a string from the bound data and is converted to a long before
            // formatting.
            return FileSystemObject.ConvertSizeToShow(DataConverter.CLng(size));
        }

    }
}
