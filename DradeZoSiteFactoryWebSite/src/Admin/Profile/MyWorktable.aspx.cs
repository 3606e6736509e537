/*
 * Shows an admin's widget worktable together with a layout picker. First load renders a picker of
 * widget folders and positions, and lists layout themes, with a final "Default" entry standing for
 * the custom layout. Choosing a theme copies that theme's widgets.xml into the admin's profile.
 * Saving writes the profile's current layout back to the Default theme file. A session flag
 * toggled by Button1 controls whether the settings area shows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;
using System.Xml;
using System.IO;

namespace DradeZo.SiteFactory.WebSite.Admin.Profile
{
    public partial class MyWorktable : AdminPage
    {
        /// <summary>
        /// Inline style for the settings area, set on first load and by Button1_Click from the
        /// session flag.
        /// </summary>
        public string m_ShowSet;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // A missing flag counts as "true", which means the settings area starts hidden.
                string ws = Session["widgetstyle"] == null ? "true" : Session["widgetstyle"].ToString();
                if (ws == "true")
                {
                    m_ShowSet = "display:none";
                }
                else
                {
                    Button1.Text = "取消";
                    m_ShowSet = "display:block";
                }

                StringBuilder sb = new StringBuilder();

                sb.Append("<select id=\"widgetselector\">");
                DirectoryInfo di = new DirectoryInfo(Page.Server.MapPath(BasePath + "Controls/Widgets"));

                // Only subfolders holding a widget.ascx become options. For example, folders Clock
                // (with the file) and Notes (without) yield one option, Clock.
                foreach (DirectoryInfo sdi in di.GetDirectories())
                {
                    if (File.Exists(Path.Combine(sdi.FullName, "widget.ascx")))
                    {
                        sb.Append("<option value=\"" + sdi.Name + "\">" + sdi.Name + "</option>");
                    }
                }
                sb.Append("</select>&nbsp;&nbsp;");
                sb.Append("->");
                sb.Append("<select id=\"prosion\" >");
                sb.Append("<option value=\"left\">左边</option>");
                sb.Append("<option value=\"right\">右边</option>");
                sb.Append("</select>");
                // The button passes the chosen widget name and the left or right position to the
                // client-side addwidget function.
                sb.Append("<input type=\"button\" class=\"inputbutton\" value=\"添加模块\" onclick=\"addwidget(jQuery('#widgetselector option:selected').text(),jQuery('#prosion option:selected').val())\" />");
                ELtr.Text = sb.ToString();

                // PririFen reads themes from its own folder; loading and saving use the same
                // switch.
                string themesFolderPath = "Worktable_Themes";
                if (IsPririFen)
                {
                    themesFolderPath = "Worktable_PririFen_Themes";
                }
                DirectoryInfo dii = new DirectoryInfo(HttpContext.Current.Server.MapPath(@"~/Admin/Common/" + themesFolderPath));

                List<ListItem> lts = new List<ListItem>();
                foreach (DirectoryInfo sdi in dii.GetDirectories())
                {
                    // Themes are subfolders with a widgets.xml, except Default, which is added
                    // separately.
                    if (File.Exists(Path.Combine(sdi.FullName, "widgets.xml")) && sdi.Name != "Default")
                    {
                        ListItem lt = new ListItem();
                        lt.Text = sdi.Name;
                        lt.Value = sdi.Name;
                        lts.Add(lt);
                    }
                }
                ListItem customItem = new ListItem();
                customItem.Text = "自定义";
                customItem.Value = "Default";

                Worktable_themes.DataSource = lts;
                Worktable_themes.DataBind();
                // Added after DataBind because binding replaces the item list, so the custom entry
                // always ends last.
                Worktable_themes.Items.Add(customItem);
               

                //加载配置
                string strtheme = Session["Worktable_Theme"] == null ? "Default" : Session["Worktable_Theme"].ToString();
               
                // If the session value is not among the items, this ListControl setter throws.
                Worktable_themes.SelectedValue = strtheme;         
                
            }
            
        }

        /// <summary>
        /// 加载默认布局
        /// </summary>
        public void Worktable_themes_SelectedIndexChanged(Object sender, EventArgs e)
        {
            // Reads the selected theme's widgets.xml and stores its whole XML text as the admin's
            // WebPartSetting. It then records the theme in session for Page_Load and redirects, so
            // the page reloads with the new layout.
            string userName = PEContext.Current.Admin.AdminName;
            AdminProfileInfo profileInfo = AdminProfile.GetAdminProfile(userName);

            XmlDocument xml = new XmlDocument();
            string file = Page.Server.MapPath("~/Admin/Common/Worktable_Themes/" + Worktable_themes.SelectedValue + "/widgets.xml");
            // Uses the same folder switch as Page_Load, so the listed themes and the loaded file
            // come from one folder.
            if (IsPririFen)
            {
                file = Page.Server.MapPath("~/Admin/Common/Worktable_PririFen_Themes/" + Worktable_themes.SelectedValue + "/widgets.xml");
            }

            xml.Load(file);

            string xmlContent = xml.OuterXml;
            profileInfo.WebPartSetting = xmlContent;

            // IsNull chooses between updating an existing profile and adding a new one.
            if (!profileInfo.IsNull)
            {
                AdminProfile.Update(profileInfo);
            }
            else
            {
                AdminProfile.Add(profileInfo);
            }
            Session["Worktable_Theme"] = Worktable_themes.SelectedValue;
           
            ResponseRedirect("MyWorktable.aspx");
        }

        protected void SaveWorktable_Click(object sender, EventArgs e)
        {
            // Saves the admin's current layout as the Default theme file. That one path is shared
            // by everyone in the same mode, and the custom entry loads it.
            string userName = PEContext.Current.Admin.AdminName;
            AdminProfileInfo profileInfo = AdminProfile.GetAdminProfile(userName);

            XmlDocument xml = new XmlDocument();
            // Parsed before the try, so only a failing write reaches the error alert.
            xml.LoadXml(profileInfo.WebPartSetting);

            string file = Page.Server.MapPath("~/Admin/Common/Worktable_Themes/Default/widgets.xml");
            if (IsPririFen)
            {
                file = Page.Server.MapPath("~/Admin/Common/Worktable_PririFen_Themes/Default/widgets.xml");
            }

            try
            {
                xml.Save(file);
                Worktable_themes.SelectedValue = "Default";
                // Both outcomes show an alert and then navigate back to MyWorktable.aspx.
                Page.ClientScript.RegisterStartupScript(GetType(), "save", "<script>alert('保存成功!');location.href='MyWorktable.aspx';</script>");
            }
            catch
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "saveerror", "<script>alert('保存失败,请确保对文件有写的权限!');location.href='MyWorktable.aspx';</script>");
            }
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Flips the session flag and the button label together, so the next first load reads
            // the same state.
            string ws = Session["widgetstyle"] == null ? "true" : Session["widgetstyle"].ToString();
            if (ws == "true")
            {
                Button1.Text = "取消";
                Session["widgetstyle"] = "false";
                m_ShowSet = "display:block";
            }
            else
            {
                Button1.Text = "设置";
                Session["widgetstyle"] = "true";
                m_ShowSet = "display:none";
            }
        }
    }
}
