/*
 * Sets up the admin work navigation tree and the script that drives its right-click menu.
 * Page_Load sets the root label to the site name, makes the root open the work manage page, and
 * loads child nodes from WorkTreeXml.aspx. It then registers a client-side rightMenu function. The
 * tree calls that function with a node's id and its comma-separated bound form ids and names, and
 * the function builds a context menu at the mouse position.
 */
using System;
using System.Text;
using System.Web.UI;

using DradeZo.Framework.Controls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    /// <summary>
    /// 事务树形导航类
    /// </summary>
    public partial class WorkGuide : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The root node takes the site name from configuration. Deeper levels are fetched from
            // WorkTreeXml.aspx, which passes each node's form ids and names to rightMenu.
            XLoadNodeTree.RootText = SiteConfig.SiteInfo.SiteName;
            XLoadNodeTree.RootAction = "WorkManage.aspx";
            XLoadNodeTree.XmlSrc = "WorkTreeXml.aspx";
            RegisterRightMenuJs();
        }

        /// <summary>
        /// Builds the rightMenu script as a string. Its menu actions all call a client-side going()
        /// function with an action code, a form id, the node id and the form name twice.
        /// </summary>
        private void RegisterRightMenuJs()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("<script language=\"JavaScript\" type=\"text/javascript\">\n");
            builder.Append("<!--\n");
            builder.Append("function rightMenu(nodeId,arrModelId,arrModelName,event,extra,nodeType,arrPurview) {\n");

            builder.Append("    var currentNodesManage = arrPurview?arrPurview.indexOf(\"1\"):false;\n");
            builder.Append("    var toolMenu = new WebFXMenu;\n");
            builder.Append("    toolMenu.width = 100;\n");

            // The root node offers only "add category". It passes action "a" with parent id 0.
            builder.Append("    if(nodeId == 'root')\n");
            builder.Append("    {\n");
            builder.Append("        toolMenu.add(new WebFXMenuItem('添加类别','javascript:going(\"a\",\"\",\"0\")','添加类别'));\n");
            builder.Append("    } \n");
            builder.Append("    else \n");
            builder.Append("    {\n");
            // A node counts as having bound forms only when arrModelId is non-empty and is not the
            // literal text 'undefined'.
            builder.Append("        if(arrModelId && arrModelId !='undefined')\n");
            builder.Append("        {\n");
            // A comma after the first character means several forms. The id and name lists are
            // split in parallel and paired by index. For example, ids "3,5" with names "A,B"
            // produce four entries: add A, manage A, add B, manage B.
            builder.Append("          if (arrModelId.indexOf(\",\") > 0)\n");
            builder.Append("          {\n");
            builder.Append("              var arrId = arrModelId.split(\",\");\n");
            builder.Append("              var arrName = arrModelName.split(\",\");\n");
            builder.Append("              for (i=0; i < arrId.length;i++)\n");
            builder.Append("              { \n");
            // The name comes from the split array arrName[i], matching the id from the split
            // array arrId[i].
            builder.Append("                  toolMenu.add(new WebFXMenuItem('添加' + arrName[i],'javascript:going(\"addwork\",\"'+ arrId[i] +'\",\"'+ nodeId + '\",\"' + arrName[i] +'\",\"' + arrName[i] +'\")',arrName[i]));\n");
            builder.Append("                  toolMenu.add(new WebFXMenuItem('管理' + arrName[i],'javascript:going(\"managework\",\"'+ arrId[i] +'\",\"'+ nodeId + '\",\"' + arrName[i] +'\",\"' + arrName[i] +'\")',arrName[i]));\n");
            builder.Append("              }\n");
            builder.Append("          }\n");
            builder.Append("          else\n");
            builder.Append("          {\n");
            // With a single bound form, the whole arrModelId and arrModelName strings are used
            // directly as one id and one name.
            builder.Append("              toolMenu.add(new WebFXMenuItem('添加' + arrModelName,'javascript:going(\"addwork\",\"'+ arrModelId +'\",\"'+ nodeId + '\",\"' + arrModelName +'\",\"' + arrModelName +'\")',arrModelName));\n");
            builder.Append("              toolMenu.add(new WebFXMenuItem('管理' + arrModelName,'javascript:going(\"managework\",\"'+ arrModelId +'\",\"'+ nodeId + '\",\"' + arrModelName +'\",\"' + arrModelName +'\")',arrModelName));\n");
            builder.Append("          }\n");
            builder.Append("          toolMenu.add(new WebFXMenuItem('修改类别','javascript:going(\"manageworkcategory\",\"\",\"'+ nodeId + '\",\"\",\"\")','修改类别'));\n");
            builder.Append("       }\n");
            builder.Append("       else\n");
            builder.Append("       {\n");
            // A node without bound forms gets a label item with an empty action, plus the category
            // edit item.
            builder.Append("              toolMenu.add(new WebFXMenuItem('未绑定自定义表单',''));\n");
            builder.Append("              toolMenu.add(new WebFXMenuItem('修改类别','javascript:going(\"manageworkcategory\",\"\",\"'+ nodeId + '\",\"\",\"\")','修改类别'));\n");
            builder.Append("       }\n");
            builder.Append("    }\n");
            // Renders the menu into the element with id "menudata" before showing it.
            builder.Append("  document.getElementById(\"menudata\").innerHTML = toolMenu;\n");
            builder.Append("  var yScrolltop;\n");
            builder.Append("  var xScrollleft;\n");
            // Finds the page scroll offset from whichever source the browser provides, so the menu
            // can be placed in page coordinates.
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
            // The click position is relative to the viewport. Adding the scroll offset keeps the
            // menu under the cursor on a scrolled page.
            builder.Append("  toolMenu.left = event.clientX + xScrollleft;\n");
            builder.Append("  toolMenu.top = event.clientY + yScrolltop;\n");
            builder.Append("  toolMenu.show();\n");
            builder.Append("}\n");
            builder.Append("//-->\n");
            builder.Append("</script>\n");

            // The block is registered under a fixed type and key, so it is emitted only once per
            // page.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "DradeZo.Framework.Controls.XLoadTree.Resources.rightMenujs", builder.ToString());
        }

    }
}
