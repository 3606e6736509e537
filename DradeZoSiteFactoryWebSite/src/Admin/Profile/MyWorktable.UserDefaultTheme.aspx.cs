/*
 * Runs an admin worktable page that shows or hides a widget-settings panel, offers a widget picker
 * and a list of theme folders, and stores the chosen theme's widget layout in the signed-in
 * admin's profile. Page_Load builds the picker and theme list once per visit. Choosing a theme
 * loads that theme's widgets.xml into the profile's WebPartSetting and redirects back. Saving
 * writes the profile's current WebPartSetting out as the UserDefaultTheme file. The session keys
 * "widgetstyle" and "Worktable_Theme" carry the panel state and the selected theme across
 * requests, and BasePage.IsPririFen switches every theme path to the EShop theme folder.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Profile
{
    using DradeZo.Framework.Components;
    using DradeZo.SiteFactory.Bll.UserManage;
    using DradeZo.SiteFactory.ExtendedControls;
    using DradeZo.SiteFactory.Model.UserManage;
    using DradeZo.SiteFactory.Web.UI;
    using DradeZo.SiteFactory.WebSite.Controls.Widgets;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Xml;

    public class MyWorktable : AdminPage
    {
        protected Button Button1;
        protected Button SaveWorktable;
        protected HtmlForm form1;
        /// <summary>
        /// Receives the generated HTML for the widget picker and the left/right position selector.
        /// </summary>
        protected ExtendedLiteral ELtr;
        protected RadioButtonList Worktable_themes;
        /// <summary>
        /// Holds a CSS display value, either "display:none" or "display:block", which sets whether
        /// the widget-settings panel is visible.
        /// </summary>
        protected ExtendedLiteral widgetstyleTxt;
        protected HtmlHead Head1;
        protected ScriptManager ScriptMyWorktable;
        protected WidgetZone WidgetZone1;

        /// <summary>
        /// Flips the session flag and the panel together. A missing flag counts as "true", so the
        /// first click sets it to "false", shows the panel and relabels the button; the next click
        /// reverses all three.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            string str = (Session["widgetstyle"] == null) ? "true" : Session["widgetstyle"].ToString();
            if (str == "true")
            {
                Button1.Text = "取消";
                Session["widgetstyle"] = "false";
                widgetstyleTxt.Text = "display:block";
            }
            else
            {
                Button1.Text = "设置";
                Session["widgetstyle"] = "true";
                widgetstyleTxt.Text = "display:none";
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                // Uses the same null-means-"true" default as Button1_Click, so the panel state
                // shown on first load matches what the next click will toggle.
                string str = (Session["widgetstyle"] == null) ? "true" : Session["widgetstyle"].ToString();
                if (str == "true")
                {
                    widgetstyleTxt.Text = "display:none";
                }
                else
                {
                    Button1.Text = "取消";
                    widgetstyleTxt.Text = "display:block";
                }
                StringBuilder builder = new StringBuilder();
                builder.Append("<select id=\"widgetselector\">");
                // Each subfolder of Controls/Widgets under BasePath is a candidate widget, named
                // after its folder.
                DirectoryInfo info = new DirectoryInfo(base.Page.Server.MapPath(base.BasePath + "Controls/Widgets"));
                foreach (DirectoryInfo info2 in info.GetDirectories())
                {
                    // Only folders that contain a widget.ascx become options, so other folders are
                    // skipped.
                    if (File.Exists(Path.Combine(info2.FullName, "widget.ascx")))
                    {
                        builder.Append("<option value=\"" + info2.Name + "\">" + info2.Name + "</option>");
                    }
                }
                builder.Append("</select>&nbsp;&nbsp;");
                builder.Append("->");
                builder.Append("<select id=\"prosion\" >");
                builder.Append("<option value=\"left\">左边</option>");
                builder.Append("<option value=\"right\">右边</option>");
                builder.Append("</select>");
                // The client-side addwidget function gets the selected widget's folder name and
                // the chosen side, "left" or "right".
                builder.Append("<input type=\"button\" value=\"添加模块\" onclick=\"addwidget(jQuery('#widgetselector option:selected').text(),jQuery('#prosion option:selected').val())\" />");
                ELtr.Text = builder.ToString();
                ListItem item = null;
                string str2 = "Worktable_Themes";
                // When IsPririFen is true, themes come from Worktable_EShop_Themes instead of
                // Worktable_Themes, the same switch used by both handlers below.
                if (BasePage.IsPririFen)
                {
                    str2 = "Worktable_EShop_Themes";
                }
                DirectoryInfo info3 = new DirectoryInfo(HttpContext.Current.Server.MapPath("~/Admin/Common/" + str2));
                DirectoryInfo[] directories = info3.GetDirectories();
                List<ListItem> list = new List<ListItem>();
                foreach (DirectoryInfo info4 in directories)
                {
                    // A folder needs a widgets.xml to be listed. UserDefaultTheme is excluded here
                    // because it is appended separately under its own label.
                    if (File.Exists(Path.Combine(info4.FullName, "widgets.xml")) && (info4.Name != "UserDefaultTheme"))
                    {
                        item = new ListItem();
                        item.Text = info4.Name;
                        // Text and Value are both the folder name, so binding the ListItem list
                        // without field names still gives the folder name as each option's value.
                        item.Value = info4.Name;
                        list.Add(item);
                    }
                }
                ListItem item2 = new ListItem();
                item2.Text = "自定义";
                item2.Value = "UserDefaultTheme";
                Worktable_themes.DataSource = list;
                Worktable_themes.DataBind();
                // The custom entry is added after DataBind so the binding does not clear it, and
                // it always appears last.
                Worktable_themes.Items.Add(item2);
                // With no theme in the session, the custom theme is selected by default.
                string str3 = (Session["Worktable_Theme"] == null) ? "UserDefaultTheme" : Session["Worktable_Theme"].ToString();
                Worktable_themes.SelectedValue = str3;
            }
        }

        public void Worktable_themes_SelectedIndexChanged(object sender, EventArgs e)
        {
            string adminName = PEContext.Current.Admin.AdminName;
            AdminProfileInfo entity = AdminProfile.GetAdminProfile(adminName);
            XmlDocument document = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // theme file.
            document.XmlResolver = null;
            string path = base.Page.Server.MapPath("~/Admin/Common/Worktable_Themes/" + Worktable_themes.SelectedValue + "/widgets.xml");
            if (BasePage.IsPririFen)
            {
                path = base.Page.Server.MapPath("~/Admin/Common/Worktable_EShop_Themes/" + Worktable_themes.SelectedValue + "/widgets.xml");
            }
            // If the selected theme has no widgets.xml, WebPartSetting keeps its previous value,
            // but the profile is still written below.
            if (File.Exists(path))
            {
                document.Load(path);
                entity.WebPartSetting = document.OuterXml;
            }
            if (!entity.IsNull)
            {
                AdminProfile.Update(entity);
            }
            else
            {
                AdminProfile.Add(entity);
            }
            // Storing the choice lets Page_Load reselect this theme after the redirect reloads the
            // page.
            Session["Worktable_Theme"] = Worktable_themes.SelectedValue;
            BasePage.ResponseRedirect("MyWorktable.aspx");
        }

        /// <summary>
        /// Copies the admin's stored WebPartSetting XML over the UserDefaultTheme widgets.xml, so
        /// the custom theme reflects the current layout.
        /// </summary>
        protected void SaveWorktable_Click(object sender, EventArgs e)
        {
            string adminName = PEContext.Current.Admin.AdminName;
            AdminProfileInfo adminProfile = AdminProfile.GetAdminProfile(adminName);
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.LoadXml(adminProfile.WebPartSetting);
            string filename = base.Page.Server.MapPath("~/Admin/Common/Worktable_Themes/UserDefaultTheme/widgets.xml");
            if (BasePage.IsPririFen)
            {
                filename = base.Page.Server.MapPath("~/Admin/Common/Worktable_EShop_Themes/UserDefaultTheme/widgets.xml");
            }
            try
            {
                // Only the file save is inside the try. Any exception it throws shows the
                // write-permission alert, and both outcomes reload MyWorktable.aspx.
                document.Save(filename);
                Worktable_themes.SelectedValue = "UserDefaultTheme";
                base.ClientScript.RegisterStartupScript(base.GetType(), "save", "<script>alert('保存成功!');location.href='MyWorktable.aspx';</script>");
            }
            catch
            {
                base.ClientScript.RegisterStartupScript(base.GetType(), "saveerror", "<script>alert('保存失败,请确保对文件有写的权限!');location.href='MyWorktable.aspx';</script>");
            }
        }
    }
}
