/*
 * Lists uploaded files in a paged repeater for the editor's file browser dialog. The constructor
 * sets the page language from the hl query value. Page_Load builds a link that toggles the view
 * mode. For a signed-in user with an upload directory configured, it then calls BindData, which
 * Pager_PageChanged also calls after moving the page index. GetFileContent and GetShowExtension
 * serve the repeater template, building each item's display from the upload base path.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model.Accessories;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Web;
using DradeZo.SiteFactory.ExtendedControls;

using DradeZo.SiteFactory.Bll;
using DradeZo.SiteFactory.Model;

namespace DradeZo.SiteFactory.WebSite.Editor.Editor.dialog
{
    public class fck_ShowUploadFiles : BasePage
    {
        public fck_ShowUploadFiles()
        {
            this.LanguageType = RequestString("hl");
        }
        protected string m_BasePath = string.Empty;
        protected DradeZo.Framework.Controls.AspNetPager Pager;
        protected int m_ItemIndex;
        private string fileType = string.Empty;
        /// <summary>
        /// Holds the ShowType query value. For images, the toggle link always points at the other
        /// mode, so 1 offers a switch back to the list and any other value offers thumbnails.
        /// </summary>
        protected int showType = 0;

        protected HtmlForm form1;
        protected ExtendedLiteral ElShowType;
        protected Literal Literal10;
        protected TextBox TxtSearchKeyword;
        protected Button BtnSearch;
        protected Repeater RptFiles;

        #region page event

        protected void Page_Load(object sender, EventArgs e)
        {
            m_BasePath = BasePath + SiteConfig.UploadFilesConfig.UploadDir + "/";
            showType = RequestInt32("ShowType");
            fileType = RequestString("FileType");
            // Only a FileType of exactly "Image" (case-sensitive) gets a toggle link; every other
            // type shows a fixed list-mode label.
            if (string.Compare(fileType,"Image")==0)
            {
                if (showType == 1)
                {
                    ElShowType.Text = "<a href=\"fck_ShowUploadFiles.aspx?FileType=" + fileType + "&ShowType=0\"> "+Resources.DynamicPageResources.Editor_Editor_dialog_fck_ShowUploadFiles_List+"</a>";
                }
                else
                {
                    ElShowType.Text = "<a href=\"fck_ShowUploadFiles.aspx?FileType=" + fileType + "&ShowType=1\"> " + Resources.DynamicPageResources.Editor_Editor_dialog_fck_ShowUploadFiles_Thumbnails + "</a>";
                }
            }
            else
            {
                ElShowType.Text = "列表方式";
            }
            Page.Title = Resources.DynamicPageResources.Editor_Editor_dialog_fck_ShowUploadFiles_Page;
            if (PEContext.Current.User.Identity.IsAuthenticated && !string.IsNullOrEmpty(SiteConfig.UploadFilesConfig.UploadDir))
            {
                BindData();
            }
        }
        #endregion

        #region private method
        protected void BindData()
        {
            // Super admins are queried with an empty user name and an empty file type. Other users
            // are filtered by their own user name and the requested file type. Both queries apply
            // the search keyword.
            if (PEContext.Current.Admin.IsSuperAdmin)
            {
                // The start row is (page - 1) * size, so page 3 with 20 per page skips 40 rows.
                RptFiles.DataSource = Files.GetUserFiles((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize, "", "", TxtSearchKeyword.Text);
            }
            else
            {
                RptFiles.DataSource = Files.GetUserFiles((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize, PEContext.Current.User.UserName, fileType, TxtSearchKeyword.Text);
            }
            // The record count comes from Files.GetCountNumber, which is read after the list
            // query.
            Pager.RecordCount = Files.GetCountNumber();
            RptFiles.DataBind();
        }
        #endregion

        protected void Pager_PageChanged(object src, DradeZo.Framework.Controls.PageChangedEventArgs e)
        {
            // The index must be set before rebinding so that BindData computes the new start row.
            Pager.CurrentPageIndex = e.NewPageIndex;
            BindData();
        }

        protected string GetFileContent(string fileName, string extension, string path, int showType)
        {
            // path is relative to the upload directory, and prefixing it with m_BasePath, which
            // Page_Load sets, gives the URL passed on.
            string url = m_BasePath + path;
            return WebUtility.GetFileContent(url, extension, BasePath, showType);
        }

        protected string GetShowExtension(string extension)
        {
            return WebUtility.GetShowExtension(extension, BasePath);
        }
    }
}
