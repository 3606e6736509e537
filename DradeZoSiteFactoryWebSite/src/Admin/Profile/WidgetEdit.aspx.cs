/*
 * Chooses and hosts the editor for one widget. The widget named by the widgetid request value is
 * looked up, and its own Edit.ascx under Controls/Widgets/{Name}/ is used when that file exists on
 * disk; otherwise the shared WidgetEdit.ascx is used. The loaded control is told which widget to
 * edit and placed in WidgetHolder.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Bll.Templates;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Profile
{
    public class WidgetEdit : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;

        protected PlaceHolder WidgetHolder;

        protected void Page_Load(object sender, EventArgs e)
        {
            string widgetID = RequestString("widgetid");
            WidgetInfo widgetInfo = WidgetXML.GetWidgets(widgetID);
            string controlPath = BasePath + "Controls/Widgets/" + widgetInfo.Name + "/Edit.ascx";
            string widgetControlPath = string.Empty;
            if (System.IO.File.Exists(Page.Server.MapPath(controlPath)))
            {
                widgetControlPath = controlPath;
            }
            //如果找不到小挂件编辑页面的话，就加载一个系统通用的编辑页面
            else
            {
                widgetControlPath = BasePath + "Controls/Widgets/WidgetEdit.ascx";
            }
            // Whichever control is loaded must derive from BaseWidgetEdit, or this cast throws.
            var widgetEdit = (BaseWidgetEdit)Page.LoadControl(widgetControlPath);
            // Set before Controls.Add so the id is already present when the added control catches
            // up on its lifecycle events.
            widgetEdit.WidID = widgetID;
            WidgetHolder.Controls.Add(widgetEdit);
        }
    }
}
