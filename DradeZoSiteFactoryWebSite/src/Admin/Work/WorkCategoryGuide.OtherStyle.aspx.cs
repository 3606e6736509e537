/*
 * Sets up the left-hand category tree of the work admin area and the right-click menu for its
 * nodes. Page_Load names the tree root after the site, makes the root open
 * WorkCategoryManage.aspx, and has the tree load its nodes from WorkCategoryTreeXml.aspx.
 * RegisterRightMenuJs then registers a client function, rightMenu, which builds a menu for the
 * clicked node and shows it at the mouse position.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class WorkCategoryGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            //设置根节点
            XLoadNodeTree.RootText = SiteConfig.SiteInfo.SiteName;
            XLoadNodeTree.RootAction = "WorkCategoryManage.aspx";


            //给左树加载提供数据源，此页面专门适合作为左树调用！
            XLoadNodeTree.XmlSrc = "WorkCategoryTreeXml.aspx";


            //调用jS菜单代码
            RegisterRightMenuJs();
        }

        /// <summary>
        /// 注册jS菜单代码
        /// </summary>
        private void RegisterRightMenuJs()
        {
            // Each menu item calls going() with a short code and a node id. The root offers only
            // "a" (add category) with id "0". Any other node offers "m" (modify), "ap" (add child)
            // and "d" (delete), each with its own id.
            StringBuilder strBulid = new StringBuilder();
            strBulid.Append("<script language=\"JavaScript\" type=\"text/javascript\">\n");
            strBulid.Append("<!--\n");
            strBulid.Append("function rightMenu(nodeId,arrModelId,arrModelName,event,extra,nodeType,arrPurview) {\n");
            strBulid.Append("    var currentNodesManage = arrPurview?arrPurview.indexOf(\"1\"):false;\n");
            strBulid.Append("    var toolMenu = new WebFXMenu;\n");
            strBulid.Append("    toolMenu.width = 100;\n");
            strBulid.Append("    if(nodeId == 'root')\n");
            strBulid.Append("    {\n");
            strBulid.Append("        toolMenu.add(new WebFXMenuItem('添加类别','javascript:going(\"a\",\"\",\"0\")','添加类别'));\n");
            strBulid.Append("    } \n");
            strBulid.Append("    else \n");
            strBulid.Append("    {\n");
            strBulid.Append("              toolMenu.add(new WebFXMenuItem('修改类别','javascript:going(\"m\",\"\",\"' + nodeId + '\")','修改类别'));\n");
            strBulid.Append("              toolMenu.add(new WebFXMenuItem('添加子类别','javascript:going(\"ap\",\"\",\"' + nodeId + '\")','添加子类别'));\n");
            strBulid.Append("              toolMenu.add(new WebFXMenuItem('删除类别','javascript:going(\"d\",\"\",\"' + nodeId + '\")','删除类别'));\n");
            strBulid.Append("    }\n");
            // The menu is rendered into the element with id "menudata", so the page must contain
            // that element.
            strBulid.Append("  document.getElementById(\"menudata\").innerHTML = toolMenu;\n");
            strBulid.Append("  var yScrolltop;\n");
            strBulid.Append("  var xScrollleft;\n");
            // Scroll offsets are tried from three sources in turn, and the menu is placed at the
            // click point plus the scroll distance. For example, a click at clientY 100 on a page
            // scrolled 250 down puts the menu top at 350.
            strBulid.Append("  if (self.pageYOffset || self.pageXOffset) {\n");
            strBulid.Append("      yScrolltop = self.pageYOffset;\n");
            strBulid.Append("      xScrollleft = self.pageXOffset;\n");
            strBulid.Append("  } else if (document.documentElement && document.documentElement.scrollTop ||         document.documentElement.scrollLeft ){     // Explorer 6 Strict \n");
            strBulid.Append("      yScrolltop = document.documentElement.scrollTop;\n");
            strBulid.Append("      xScrollleft = document.documentElement.scrollLeft;\n");
            strBulid.Append("  } else if (document.body) {// all other Explorers\n");
            strBulid.Append("      yScrolltop = document.body.scrollTop;\n");
            strBulid.Append("      xScrollleft = document.body.scrollLeft;\n");
            strBulid.Append("  }\n");
            strBulid.Append("  toolMenu.left = event.clientX + xScrollleft;\n");
            strBulid.Append("  toolMenu.top = event.clientY + yScrolltop;\n");
            strBulid.Append("  toolMenu.show();\n");
            strBulid.Append("}\n");
            strBulid.Append("//-->\n");
            strBulid.Append("</script>\n");
            // RegisterClientScriptBlock emits a block only once per page type and key, so repeated
            // calls do not duplicate rightMenu.
            Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "DradeZo.Framework.Controls.XLoadTree.Resources.rightMenujs", strBulid.ToString());
        }
    }
}
