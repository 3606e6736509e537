/*
 * Sets up a node tree control for the page and registers a client-side context-menu script for it.
 * Page_Load gives the tree its root action page and XML source page, then RegisterRightMenuJs
 * emits a JavaScript function named rightMenu. That function builds a menu from a node's id and
 * its model data, places it at the mouse position adjusted for page scroll, and shows it. Both
 * steps run on every request, including postbacks.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web.UI;
namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class SchoolGuide : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Both URLs are relative page names, so they resolve against this page's folder.
            XLoadNodeTree.RootAction = "ProductManage.aspx";
            XLoadNodeTree.XmlSrc = "ProductTreeXml.aspx";
            RegisterRightMenuJs();
        }

        /// <summary>
        /// 加载右键菜单项
        /// </summary>
        private void RegisterRightMenuJs()
        {
            // Builds the whole script as one string that defines rightMenu(nodeId, arrModelId,
            // arrModelName, event, extra, nodeType, arrPurview); the menu items run going(...)
            // with an action name and its arguments.
            var strScript = new StringBuilder();
            strScript.Append("<script language=\"JavaScript\" type=\"text/javascript\">\n");
            strScript.Append("<!--\n");
            strScript.Append("function rightMenu(nodeId,arrModelId,arrModelName,event,extra,nodeType,arrPurview) {\n");

            strScript.Append("    var currentNodesManage =arrPurview?arrPurview.indexOf(\"1\"):false;\n");
            strScript.Append("    var toolMenu = new WebFXMenu;\n");

            strScript.Append("    toolMenu.width = 110;\n");
            // The node id 'root' gets only the two site-wide items, each passing "0" as its
            // argument to going.
            strScript.Append("    if(nodeId == 'root')\n");
            strScript.Append("    {\n");
            strScript.Append("        toolMenu.add(new WebFXMenuItem('整站更新','javascript:going(\"refresh\",\"0\")','整站更新'));\n");

            strScript.Append("        toolMenu.add(new WebFXMenuItem('整站发布','javascript:going(\"sitepublish\",\"0\")','整站发布'));\n");
            strScript.Append("    } \n");
            strScript.Append("    else \n");
            strScript.Append("    {\n");

            // The check is against the literal string 'undefined', so a node whose model id
            // arrives as that text gets no content items.
            strScript.Append("        if(arrModelId!='undefined')\n");
            strScript.Append("        {\n");
            // With several models, the ids are comma-separated and the names are separated by
            // "$$$". Each model's name part splits on "||" into six fields: [0] is the add label,
            // [1] and [2] are the extra addcontent arguments, [3] is the manage label, and [4] and
            // [5] are the manageinfo arguments. For example, "3,7" yields four items, two per
            // model.
            strScript.Append("          if (arrModelId.indexOf(\",\") > 0)\n");
            strScript.Append("          {\n");
            strScript.Append("              var arrId = arrModelId.split(\",\");\n");
            strScript.Append("              var arrName = arrModelName.split(\"$$$\");\n");
            strScript.Append("              for (i=0; i < arrId.length;i++)\n");
            strScript.Append("              {   var arr = arrName[i].split(\"||\"); \n");
            strScript.Append("                  toolMenu.add(new WebFXMenuItem(arr[0],'javascript:going(\"addcontent\",\"'+ arrId[i] +'\",\"'+ nodeId + '\",\"' + arr[1] +'\",\"' + arr[2] +'\")',arr[0]));\n");
            strScript.Append("                  toolMenu.add(new WebFXMenuItem(arr[3],'javascript:going(\"manageinfo\",\"'+ arrId[i] +'\",\"'+ nodeId + '\",\"' + arr[4] +'\",\"' + arr[5] +'\")',arr[3]));\n");
            strScript.Append("              }\n");
            strScript.Append("          }\n");
            strScript.Append("          else\n");
            // A single model uses the whole arrModelName as one "||"-separated record with the
            // same six fields.
            strScript.Append("          {\n var arr = arrModelName.split(\"||\");");
            strScript.Append("              toolMenu.add(new WebFXMenuItem(arr[0],'javascript:going(\"addcontent\",\"'+ arrModelId +'\",\"'+ nodeId + '\",\"' + arr[1] +'\",\"' + arr[2] +'\")',arr[0]));\n");
            strScript.Append("              toolMenu.add(new WebFXMenuItem(arr[3],'javascript:going(\"manageinfo\",\"'+ arrModelId +'\",\"'+ nodeId + '\",\"' + arr[4] +'\",\"' + arr[5] +'\")',arr[3]));\n");
            strScript.Append("          }\n");
            strScript.Append("        }\n");
            strScript.Append("    }\n");

            // The host page needs an element with id "menudata" for this assignment to find.
            strScript.Append("    document.getElementById(\"menudata\").innerHTML = toolMenu;\n");

            // The scroll offset is taken from whichever of three sources the browser provides. It
            // is added to the event's client coordinates so the menu is positioned in page space;
            // for example, clientX 100 with scrollLeft 40 puts the menu's left edge at 140.
            strScript.Append("  var yScrolltop;\n");
            strScript.Append("  var xScrollleft;\n");
            strScript.Append("  if (self.pageYOffset || self.pageXOffset) {\n");
            strScript.Append("      yScrolltop = self.pageYOffset;\n");
            strScript.Append("      xScrollleft = self.pageXOffset;\n");
            strScript.Append("  } else if (document.documentElement && document.documentElement.scrollTop ||         document.documentElement.scrollLeft ){     // Explorer 6 Strict \n");
            strScript.Append("      yScrolltop = document.documentElement.scrollTop;\n");
            strScript.Append("      xScrollleft = document.documentElement.scrollLeft;\n");
            strScript.Append("  } else if (document.body) {// all other Explorers\n");
            strScript.Append("      yScrolltop = document.body.scrollTop;\n");
            strScript.Append("      xScrollleft = document.body.scrollLeft;\n");
            strScript.Append("  }\n");
            strScript.Append("  toolMenu.left = event.clientX + xScrollleft;\n");
            strScript.Append("  toolMenu.top = event.clientY + yScrolltop;\n");
            strScript.Append("  toolMenu.show();\n");
            strScript.Append("}\n");

            strScript.Append("//-->\n");
            strScript.Append("</script>\n");
            // Registration is keyed by the page type and a fixed key, so ASP.NET emits the block
            // once per page even if it is registered again.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "DradeZo.Framework.Controls.XLoadTree.Resources.rightMenujs", strScript.ToString());
        }
    }
}
