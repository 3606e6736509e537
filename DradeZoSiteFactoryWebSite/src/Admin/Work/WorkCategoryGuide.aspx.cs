/*
 * Admin tree page for work categories. Page_Load gives the tree control the site name as root
 * text, WorkCategoryManage.aspx as the root action and WorkCategoryTreeXml.aspx as its XML source,
 * then registers a client script. That script defines rightMenu, which builds a context menu for
 * the clicked node and shows it at the mouse position.
 */
using System;
using System.Text;
using System.Web;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.UserManage;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.UserManage;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public partial class WorkCategoryGuide : AdminPage
    {
        protected DradeZo.Framework.Controls.XLoadTree XLoadNodeTree;

        protected void Page_Load(object sender, EventArgs e)
        {
            XLoadNodeTree.RootText = SiteConfig.SiteInfo.SiteName;
            XLoadNodeTree.RootAction = "WorkCategoryManage.aspx";
            XLoadNodeTree.XmlSrc = "WorkCategoryTreeXml.aspx";
            RegisterRightMenuJs();
        }
        private void RegisterRightMenuJs()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<script language=\"JavaScript\" type=\"text/javascript\">\n");
            builder.Append("<!--\n");
            builder.Append("function rightMenu(nodeId,arrModelId,arrModelName,event,extra,nodeType,arrPurview) {\n");
            builder.Append("    var currentNodesManage = arrPurview?arrPurview.indexOf(\"1\"):false;\n");
            builder.Append("    var toolMenu = new WebFXMenu;\n");
            builder.Append("    toolMenu.width = 100;\n");
            // The root node offers only adding a category under id 0. Every other node offers
            // modify, add child and delete, each calling going() with the code m, ap or d and the
            // node id.
            builder.Append("    if(nodeId == 'root')\n");
            builder.Append("    {\n");
            builder.Append("        toolMenu.add(new WebFXMenuItem('添加类别','javascript:going(\"a\",\"\",\"0\")','添加类别'));\n");
            builder.Append("    } \n");
            builder.Append("    else \n");
            builder.Append("    {\n");
            builder.Append("              toolMenu.add(new WebFXMenuItem('修改类别','javascript:going(\"m\",\"\",\"' + nodeId + '\")','修改类别'));\n");
            builder.Append("              toolMenu.add(new WebFXMenuItem('添加子类别','javascript:going(\"ap\",\"\",\"' + nodeId + '\")','添加子类别'));\n");
            // The delete code d is the same action value that WorkCategoryManage.aspx checks
            // before deleting.
            builder.Append("              toolMenu.add(new WebFXMenuItem('删除类别','javascript:going(\"d\",\"\",\"' + nodeId + '\")','删除类别'));\n");
            builder.Append("    }\n");
            builder.Append("  document.getElementById(\"menudata\").innerHTML = toolMenu;\n");
            builder.Append("  var yScrolltop;\n");
            builder.Append("  var xScrollleft;\n");
            // Scroll offsets come from pageXOffset/pageYOffset, else from documentElement, else
            // from body, depending on which the browser reports as non-zero.
            builder.Append("  if (self.pageYOffset || self.pageXOffset) {\n");
            builder.Append("      yScrolltop = self.pageYOffset;\n");
            builder.Append("      xScrollleft = self.pageXOffset;\n");
            builder.Append("  } else if (document.documentElement && document.documentElement.scrollTop ||         document.documentElement.scrollLeft ){     // Explorer 6 Strict \n");
            builder.Append("      yScrolltop = document.documentElement.scrollTop;\n");
            builder.Append("      xScrollleft = document.documentElement.scrollLeft;\n");
            builder.Append("  } else if (document.body) {// all other Explorers\n");
            builder.Append("      yScrolltop = document.body.scrollTop;\n");
            builder.Append("      xScrollleft = document.body.scrollLeft;\n");
            builder.Append("  }\n");
            // Example: a click at clientX 120 with 30 pixels of horizontal scroll places the menu
            // at left 150.
            builder.Append("  toolMenu.left = event.clientX + xScrollleft;\n");
            builder.Append("  toolMenu.top = event.clientY + yScrolltop;\n");
            builder.Append("  toolMenu.show();\n");
            builder.Append("}\n");
            builder.Append("//-->\n");
            builder.Append("</script>\n");
            // ClientScript registers a block once per type and key, so repeated calls on one page
            // add no second copy.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "DradeZo.Framework.Controls.XLoadTree.Resources.rightMenujs", builder.ToString());
        }
    }
}
