/*
 * Builds an admin's quick-link list as HTML list items from the main menu XML file, showing only
 * entries the admin's role allows. Page_Load loads the file into xmlDoc and then calls
 * InitRptMenu. InitRptMenu binds the repeater to one of two sources: the admin's saved
 * comma-separated id list if there is one, otherwise every node flagged IsDefalutShow='true'. Each
 * source has its own ItemDataBound handler. Both handlers hide the item first and show it only
 * when a matching node passes CheckPermission, writing an li whose id is "Links_" plus the entry
 * id.
 */
using System;
using System.Web.UI;
using DradeZo.SiteFactory.Bll.UserManage;
using System.Xml;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.Components;
using DradeZo.SiteFactory.Web.UI;
using System.Web.UI.WebControls;

namespace DradeZo.SiteFactory.WebSite.Admin.Profile
{
    public class QuickLinksSort : AdminPage
    {
        /// <summary>
        /// Loaded afresh on each request in Page_Load; the admin-config handler queries it during
        /// binding, so it must be loaded before InitRptMenu runs.
        /// </summary>
        private XmlDocument xmlDoc;

        protected Repeater RptMenu;

        protected ScriptManager SmQuickLinksConfig;

        protected void Page_Load(object sender, EventArgs e)
        {
            xmlDoc = new XmlDocument();
            string folder = Utility.ServerMapPath(SiteConfig.MainMenuFilepath);
            try
            {
                xmlDoc.Load(folder);
            }
            catch (XmlException exception)
            {
                WriteErrMsg("MainMenu.xml配置文件不符合XML规范，具体错误信息：" + exception.Message, "Index.aspx");
            }
            InitRptMenu();
        }

        /// <summary>
        /// 权限验证
        /// </summary>
        /// <param name="operateCode">操作码</param>
        private static bool CheckPermission(string operateCode)
        {
            // The value "None" marks an entry open to every admin, so the role check is skipped.
            if (operateCode == "None")
                return true;
            return RolePermissions.AccessCheck(operateCode);
        }

        /// <summary>
        /// 初始化快捷菜单
        /// </summary>
        private void InitRptMenu()
        {
            string username = PEContext.Current.Admin.AdminName;
            var model = AdminProfile.GetAdminProfile(username);
            //系统管理员配置了快捷菜单
            if (!model.IsNull && model.QuickLinksConfig != null)
            {
                // RemoveEmptyEntries drops blanks, so "a,,b," yields the two ids a and b, bound in
                // that saved order.
                string[] menu = model.QuickLinksConfig.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                RptMenu.DataSource = menu;
                // The handler is attached only on this branch, so each bind runs exactly one of
                // the two handlers.
                RptMenu.ItemDataBound += RptMenu_AdminConfigItemDataBound;
                RptMenu.DataBind();
            }
            else//系统管理员没有配置快捷菜单
            {
                // The double-slash XPath matches flagged elements at any depth, bound in document
                // order.
                RptMenu.DataSource = xmlDoc.SelectNodes("//*[@IsDefalutShow='true']");
                RptMenu.ItemDataBound += RptMenu_DefaultConfigItemDataBound;
                RptMenu.DataBind();
            }
        }

        /// <summary>
        /// 没有配置快捷菜单时的菜单展现方式
        /// </summary>
        protected static void RptMenu_DefaultConfigItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Items start hidden, so an entry with no node or a failed permission check
                // renders nothing.
                e.Item.Visible = false;
                var node = e.Item.DataItem as XmlNode;
                if (node != null)
                    if (CheckPermission(node.Attributes["operateCode"].Value))
                    {
                        e.Item.Visible = true;
                        var lit = (Literal) e.Item.FindControl("LitLink");
                        lit.Text = "<li id=\"Links_" + node.Attributes["id"].Value + "\"><a href=\"javascript:OpenLink('" + node.Attributes["leftUrl"].Value + "','" + node.Attributes["rightUrl"].Value + "')\">" + node.Attributes["title"].Value + "</a></li>";
                    }
            }
        }

        /// <summary>
        /// 管理员配置了快捷菜单时的菜单展现方式
        /// </summary>
        protected void RptMenu_AdminConfigItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                var id = (string)e.Item.DataItem;
                e.Item.Visible = false;
                // The [@rightUrl] filter skips same-id nodes without that attribute; if several
                // nodes still match, the first in document order is used.
                XmlNode node = xmlDoc.SelectSingleNode("//*[@id='" + id + "'][@rightUrl]");
                if (node != null)
                    if (CheckPermission(node.Attributes["operateCode"].Value))
                    {
                        e.Item.Visible = true;
                        var lit = (Literal)e.Item.FindControl("LitLink");
                        // The saved id is used here; it equals the node's id attribute because the
                        // XPath matched on it.
                        lit.Text = "<li id=\"Links_" + id + "\"><a href=\"javascript:OpenLink('" + node.Attributes["leftUrl"].Value + "','" + node.Attributes["rightUrl"].Value + "')\">" + node.Attributes["title"].Value + "</a></li>";
                    }
            }
        }
    }
}
