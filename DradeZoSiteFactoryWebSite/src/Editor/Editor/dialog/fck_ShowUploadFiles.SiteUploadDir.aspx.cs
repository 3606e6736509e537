/*
 * Editor dialog that lists files under the site upload directory, with paging and a search
 * keyword. Page_Load reads ShowType and FileType and, for images, renders a link that toggles
 * between list and thumbnail views. It binds the repeater only for authenticated users and only
 * when an upload directory is configured. BindData chooses the file query by admin role.
 * GetFileContent relies on m_BasePath, which Page_Load sets.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Editor.Editor.dialog
{
    public partial class fck_ShowUploadFiles : BasePage
    {
        protected int m_ItemIndex;
        protected string m_BasePath = string.Empty;
        protected int showType = 0;
        private string fileType = string.Empty;
        public fck_ShowUploadFiles()
        {
            // Set in the constructor so the language from hl is in place before the page lifecycle
            // starts.
            LanguageType = RequestString("hl");
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Upload root prefix: a BasePath of "/" and an UploadDir of "UploadFiles" give
            // "/UploadFiles/". GetFileContent prepends it to each file path.
            m_BasePath = this.BasePath + SiteConfig.SiteOption.UploadDir + "/";
            showType = RequestInt32("ShowType");
            fileType = RequestString("FileType");

            // Only a FileType of exactly Image (case-sensitive) gets the toggle. The link points
            // to the other view, so ShowType 1 offers the list and any other value offers
            // thumbnails.
            if (String.Compare(fileType, "Image") == 0)
            {
                if (showType == 1)
                {
                    ElShowType.Text = "<a href=\"fck_ShowUploadFiles.aspx?FileType=" + fileType + "&ShowType=0\"> " 
                        + GetGlobalDynamicPage("Editor_Editor_dialog_fck_ShowUploadFiles_List") + "</a>";
                }
                else
                {
                    ElShowType.Text = "<a href=\"fck_ShowUploadFiles.aspx?FileType=" + fileType + "&ShowType=1\"> "
                        + GetGlobalDynamicPage("Editor_Editor_dialog_fck_ShowUploadFiles_Thumbnails") + "</a>";
                }
            }
            else
            {
                ElShowType.Text = "列表方式";
            }

            Page.Title = GetGlobalDynamicPage("Editor_Editor_dialog_fck_ShowUploadFiles_Page");


            if (PEContext.Current.User.Identity.IsAuthenticated&&!string.IsNullOrEmpty(SiteConfig.SiteOption.UploadDir))
                BindData();
        }
        protected void BindData()
        {
            
            // Super admins query with an empty user name and the fixed type Admin. Other users see
            // files under their own user name, filtered by FileType.
            if (PEContext.Current.Admin.IsSuperAdmin)
            {
                // The offset is zero-based: page 3 with a page size of 20 starts at record 40.
                RptFiles.DataSource = Files.GetUserFiles((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize, "","Admin",TxtSearchKeyword.Text);
            }
            else
            {
                RptFiles.DataSource = Files.GetUserFiles((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize, PEContext.Current.User.UserName, fileType, TxtSearchKeyword.Text); 
            }
            // The total comes from a separate GetCountNumber call made after the page query.
            Pager.RecordCount = Files.GetCountNumber();
            RptFiles.DataBind();
        }
        protected void Pager_PageChanged(Object src, PageChangedEventArgs e)
        {
            // The new index is stored before rebinding because BindData computes the offset from
            // it.
            Pager.CurrentPageIndex = e.NewPageIndex;
            BindData();
        }
        protected string GetFileContent(string fileName, string extension, string path, int showType)
        {
            string physicalFileName = this.m_BasePath + path;
            return Utility.GetFileContent(physicalFileName, extension, this.BasePath, showType);
        }
        protected string GetShowExtension(string extension)
        {
            return Utility.GetShowExtension(extension, BasePath);
        }
    }
}
