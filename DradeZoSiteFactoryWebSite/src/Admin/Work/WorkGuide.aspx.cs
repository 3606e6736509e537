/*
 * Sets up the admin work tree and its right-click menu. The root shows the site name and opens
 * WorkManage.aspx. Its first level of nodes comes from WorkTreeXml.aspx, and each category node
 * there carries the ids and names of its bound custom forms. The registered client script defines
 * rightMenu, which reads those two comma-separated lists and builds a WebFXMenu with add and
 * manage entries per form plus an edit-category entry. It then shows the menu at the mouse
 * position, adjusted for page scroll.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Text;
using DradeZo.SiteFactory;
using DradeZo.SiteFactory.Model.Work;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public class WorkGuide : AdminPage
    {
        protected DradeZo.Framework.Controls.XLoadTree XLoadNodeTree;

        protected void Page_Load(object sender, EventArgs e)
        {
            XLoadNodeTree.RootText = SiteConfig.SiteInfo.SiteName;
            XLoadNodeTree.RootAction = "WorkManage.aspx";
            // The first request carries no pid, so WorkTreeXml returns the top-level categories.
            XLoadNodeTree.XmlSrc = "WorkTreeXml.aspx";
            // Registered during Page_Load so the script block is emitted with the page before the
            // tree can call it.
            RegisterRightMenuJs();
        }
        private void RegisterRightMenuJs()
        {
            StringBuilder str = new StringBuilder();
            str.Append("<script language=\"JavaScript\" type=\"text/javascript\">\n");
            str.Append("<!--\n");
            str.Append("function rightMenu(nodeId,arrModelId,arrModelName,event,extra,nodeType,arrPurview) {\n");
            str.Append("    var currentNodesManage = arrPurview?arrPurview.indexOf(\"1\"):false;\n");
            str.Append("    var toolMenu = new WebFXMenu;\n");
            str.Append("    toolMenu.width = 100;\n");
            // The root node gets no menu, because the whole body is skipped for it.
            str.Append("    if(nodeId != 'root')\n");
            str.Append("    {\n");
            // A node with no bound form (an empty value, no value, or the text 'undefined') goes
            // to the else branch. There it gets a linkless "no custom form bound" item and the
            // edit-category item.
            str.Append("        if(arrModelId && arrModelId !='undefined')\n");
            str.Append("        {\n");
            // A comma means several forms, and ids and names are paired by index. For ids "3,7"
            // and names "A,B" the menu gets add A, manage A, add B, manage B, in that order.
            str.Append("          if (arrModelId.indexOf(\",\") > 0)\n");
            str.Append("          {\n");
            str.Append("              var arrId = arrModelId.split(\",\");\n");
            str.Append("              var arrName = arrModelName.split(\",\");\n");
            str.Append("              for (i=0; i < arrId.length;i++)\n");
            str.Append("              { \n");
            str.Append("                  toolMenu.add(new WebFXMenuItem('添加' + arrName[i],'javascript:going(\"addwork\",\"'+ arrId[i] +'\",\"'+ nodeId + '\",\"' + arrName[i] +'\",\"' + arrName[i] +'\")',arrName[i]));\n");
            str.Append("                  toolMenu.add(new WebFXMenuItem('管理' + arrName[i],'javascript:going(\"managework\",\"'+ arrId[i] +'\",\"'+ nodeId + '\",\"' + arrName[i] +'\",\"' + arrName[i] +'\")',arrName[i]));\n");
            str.Append("              }\n");
            str.Append("          }\n");
            str.Append("          else\n");
            str.Append("          {\n");
            str.Append("              toolMenu.add(new WebFXMenuItem('添加' + arrModelName,'javascript:going(\"addwork\",\"'+ arrModelId +'\",\"'+ nodeId + '\",\"' + arrModelName +'\",\"' + arrModelName +'\")',arrModelName));\n");
            str.Append("              toolMenu.add(new WebFXMenuItem('管理' + arrModelName,'javascript:going(\"managework\",\"'+ arrModelId +'\",\"'+ nodeId + '\",\"' + arrModelName +'\",\"' + arrModelName +'\")',arrModelName));\n");
            str.Append("          }\n");
            // Edit-category calls going with "manageworkcategory", an empty form id and the node
            // id.
            str.Append("          toolMenu.add(new WebFXMenuItem('修改类别','javascript:going(\"manageworkcategory\",\"\",\"'+ nodeId + '\",\"\",\"\")','修改类别'));\n");
            str.Append("       }\n");
            str.Append("       else\n");
            str.Append("       {\n");
            str.Append("              toolMenu.add(new WebFXMenuItem('未绑定自定义表单',''));\n");
            str.Append("              toolMenu.add(new WebFXMenuItem('修改类别','javascript:going(\"manageworkcategory\",\"\",\"'+ nodeId + '\",\"\",\"\")','修改类别'));\n");
            str.Append("       }\n");
            // The menu object is placed into the element with id "menudata" through innerHTML.
            str.Append("       document.getElementById(\"menudata\").innerHTML = toolMenu;\n");
            str.Append("       var yScrolltop;\n");
            str.Append("       var xScrollleft;\n");
            // Reads the scroll offset from whichever source the browser provides, trying
            // pageYOffset, then documentElement, then body.
            str.Append("       if (self.pageYOffset || self.pageXOffset) {\n");
            str.Append("          yScrolltop = self.pageYOffset;\n");
            str.Append("          xScrollleft = self.pageXOffset;\n");
            str.Append("       } else if (document.documentElement && document.documentElement.scrollTop ||         document.documentElement.scrollLeft ){     // Explorer 6 Strict \n");
            str.Append("          yScrolltop = document.documentElement.scrollTop;\n");
            str.Append("         xScrollleft = document.documentElement.scrollLeft;\n");
            str.Append("       } else if (document.body) {// all other Explorers\n");
            str.Append("          yScrolltop = document.body.scrollTop;\n");
            str.Append("          xScrollleft = document.body.scrollLeft;\n");
            str.Append("       }\n");
            // Client coordinates plus scroll give page coordinates: with clientY 200 and the page
            // scrolled by 300, the menu's top is 500.
            str.Append("       toolMenu.left = event.clientX + xScrollleft;\n");
            str.Append("       toolMenu.top = event.clientY + yScrolltop;\n");
            str.Append("       toolMenu.show();\n");
            str.Append("    }\n");
            str.Append("}\n");
            str.Append("//-->\n");
            str.Append("</script>\n");
            // ClientScriptManager adds a block only once per type and key, so a later registration
            // under this same key adds nothing.
            Page.ClientScript.RegisterClientScriptBlock(base.GetType(), "DradeZo.Framework.Controls.XLoadTree.Resources.rightMenujs", str.ToString());
        }
    }
}
