/*
 * Configures the XLoadNodeTree control for the school administration tree and registers the
 * client-side rightMenu function that builds its context menu. The tree's root opens
 * SchoolManager.aspx and loads its first level from SsmsTreeXml.aspx. Those school items point to
 * SsmsTree.aspx for grades, whose items point on to SsmsClassTree.aspx. rightMenu receives a
 * node's NodeId, ArrModelId and ArrModelName as produced by those XML pages. It splits NodeId at
 * '|' into school, grade and class parts and picks menu entries by ArrModelId, each entry calling
 * the client function going with a target URL and the node id.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class SsmsNodeTree : AdminPage
    {

        /// <summary>
        /// Runs on every request, postbacks included, so the tree settings and the script block are
        /// applied again each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The root label comes from the configured site name rather than a fixed text.
            XLoadNodeTree.RootText = SiteConfig.SiteInfo.SiteName;
            XLoadNodeTree.RootAction = "SchoolManager.aspx";
            // The root's children are fetched from this URL, which answers with the school items
            // as XML.
            XLoadNodeTree.XmlSrc = "SsmsTreeXml.aspx";
            RegisterRightMenuJs();
        }
        /// <summary>
        /// Builds the whole rightMenu script as one string, so any quote inside the JavaScript must
        /// stay escaped for both C# and the nested javascript: URLs.
        /// </summary>
        private void RegisterRightMenuJs()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("<script language=\"JavaScript\" type=\"text/javascript\">\n");
            sb.Append("<!--\n");
            // arrModelId and arrModelName come from the clicked item's ArrModelId and
            // ArrModelName; event supplies the mouse position used to place the menu.
            sb.Append("function rightMenu(nodeId,arrModelId,arrModelName,event) {\n");
            sb.Append("    var toolMenu = new WebFXMenu;\n");
            sb.Append("    toolMenu.width = 100;\n");
            // The literal 'root' id gets only the add-school and school-management entries.
            sb.Append("    if(nodeId == 'root')\n");
            sb.Append("    {\n");
            sb.Append("        toolMenu.add(new WebFXMenuItem('添加学校','javascript:going(\"School.aspx?Action=Add\",\"\",\"\")','添加学校'));\n");
            sb.Append("        toolMenu.add(new WebFXMenuItem('学校管理','javascript:going(\"SchoolManager.aspx\",\"\",\"\")','学校管理'));\n");
            sb.Append("    } \n");
            sb.Append("    else \n");
            sb.Append("    {\n");
            // Splitting on the empty string gives an array of single characters, which the three
            // loops below walk to cut nodeId at each '|'. For "SchoolId=3|7|12" they yield
            // schoolId "SchoolId=3", gradeId "7" and classId "12". schoolId keeps its "SchoolId="
            // prefix, which is why the URLs below append it straight after '?' or '&' as a
            // ready-made query parameter.
            sb.Append("     var aa=nodeId.split('');\n");
            sb.Append("     var schoolId='';        \n");
            sb.Append("     var b;          \n");
            sb.Append("     var d;          \n");
            sb.Append("     var classId = '';          \n");
            sb.Append("     var gradeId='';                \n");
            // Setting the counter to aa.length ends the loop at the first '|', and b records that
            // position as the start point for the grade loop.
            sb.Append("     for (var i = 0; i < aa.length; i++)            \n");
            sb.Append("     {      \n");
            sb.Append("        if (aa[i] != '|')      \n");
            sb.Append("        {        \n");
            sb.Append("           schoolId = schoolId + aa[i];  \n");
            sb.Append("        }  \n");
            sb.Append("        else       \n");
            sb.Append("        {    \n");
            sb.Append("           b = i; \n");
            sb.Append("           i = aa.length; \n");
            sb.Append("        }  \n");
            sb.Append("     }  \n");
            // For a school id such as "SchoolID=5", which has no '|', b stays undefined, so j
            // starts as NaN, the comparison is false, and gradeId and classId stay empty.
            sb.Append("     for(var j=b+1;j<aa.length;j++)       \n");
            sb.Append("     {        \n");
            sb.Append("        if (aa[j] != '|')      \n");
            sb.Append("        {        \n");
            sb.Append("           gradeId = gradeId + aa[j];  \n");
            sb.Append("        }  \n");
            sb.Append("        else       \n");
            sb.Append("        {    \n");
            sb.Append("           d = j; \n");
            sb.Append("           j = aa.length; \n");
            sb.Append("        }  \n");
            sb.Append("      }        \n");
            // Same pattern for the third segment: only the text between the second '|' and the
            // next one, or the end of the string, becomes classId.
            sb.Append("      for(var k=d+1;k<aa.length;k++)     \n");
            sb.Append("      {        \n");
            sb.Append("        if (aa[k] != '|')      \n");
            sb.Append("        {        \n");
            sb.Append("            classId = classId + aa[k];  \n");
            sb.Append("        }      \n");
            sb.Append("        else     \n");
            sb.Append("        {     \n");
            sb.Append("           k = aa.length;     \n");
            sb.Append("        }     \n");
            sb.Append("      }     \n");
            // SsmsTreeXml sets "0" for schools, and SsmsTree gives grades "1" followed by the
            // grade status, so a status of 2 arrives as "12". The cases starting with "2" also use
            // classId. An unmatched value adds no entries.
            sb.Append("        switch(arrModelId) {\n");
            // School entries pass only the school parameter and the display name; escape keeps
            // spaces and symbols in the name from splitting the query string.
            sb.Append("          case \"0\": \n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('添加教师','javascript:going(\"Teacher.aspx?Action=Add&' + schoolId + '&Name='+escape(arrModelName)+'\",\"' + nodeId + '\",\"\")','添加教师'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('教师管理','javascript:going(\"TeacherManager.aspx?' + schoolId + '&Name='+escape(arrModelName)+'\",\"' + nodeId + '\",\"\")','教师管理'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('添加年级','javascript:going(\"Grade.aspx?Action=Add&' + schoolId + '&Name='+escape(arrModelName)+'\",\"' + nodeId + '\",\"\")','添加年级'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('年级管理','javascript:going(\"GradeManager.aspx?' + schoolId + '&Name='+escape(arrModelName)+'\",\"' + nodeId + '\",\"\")','年级管理'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('修改学校信息','javascript:going(\"School.aspx?Action=Modify&' + schoolId + '&Name='+escape(arrModelName)+'\",\"' + nodeId + '\",\"\")','修改学校信息'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('全学校学生','javascript:going(\"StudentManager.aspx?' + schoolId + '&Name='+escape(arrModelName)+'&rank=1\",\"' + nodeId + '\",\"\")','全年级学生'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('打印学生信息','javascript:going(\"StudentManager.aspx?' + schoolId + '&Name='+escape(arrModelName)+'\",\"' + nodeId + '\",\"\")','打印学生信息'));\n");
            sb.Append("              break;\n");
            // Grade entries add GradeId, taken from the second nodeId segment.
            sb.Append("          case \"11\": \n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('添加班级','javascript:going(\"StudentClass.aspx?Action=Add&' + schoolId + '&GradeId='+gradeId+'&Name='+escape(arrModelName)+'\",\"' + nodeId + '\",\"\")','添加班级'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('班级管理','javascript:going(\"StudentClassManager.aspx?' + schoolId + '&GradeId='+gradeId+ '&Name='+escape(arrModelName)+'\",\"\",\"' + nodeId + '\",\"\")','班级管理'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('修改年级信息','javascript:going(\"Grade.aspx?Action=Modify&' + schoolId + '&GradeId='+gradeId+ '&Name='+escape(arrModelName)+'\",\"\",\"' + nodeId + '\",\"\")','修改年级信息'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('年级任课管理','javascript:going(\"TeacherClassSubject.aspx?' + schoolId + '&GradeId='+gradeId+ '&Name='+escape(arrModelName)+'\",\"\",\"' + nodeId + '\",\"\")','年级任课管理'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('全年级学生','javascript:going(\"StudentManager.aspx?'+ schoolId + '&GradeId='+gradeId+'&Name='+escape(arrModelName)+'&rank=2\",\"' + nodeId + '\",\"\")','全年级学生'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('打印学生信息','javascript:going(\"StudentManager.aspx?'+ schoolId + '&GradeId='+gradeId+'&Name='+escape(arrModelName)+'&rank=2\",\"' + nodeId + '\",\"\")','打印学生'));\n");
            sb.Append("              break;\n");
            sb.Append("          case \"12\": \n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('班级管理','javascript:going(\"StudentClassManager.aspx?' + schoolId + '&GradeId='+gradeId+ '&Name='+escape(arrModelName)+'\",\"\",\"' + nodeId + '\",\"\")','班级管理'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('全年级学生','javascript:going(\"StudentManager.aspx?'+ schoolId + '&GradeId='+gradeId+'&Name='+escape(arrModelName)+'&rank=3\",\"' + nodeId + '\",\"\")','全年级学生'));\n");
            sb.Append("              break;\n");
            sb.Append("          case \"13\": \n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('年级禁用','javascript:going(\"GradeManager.aspx?' + schoolId + '&Name='+escape(arrModelName)+'\",\"' + nodeId + '\",\"\")','年级禁用'));\n");
            sb.Append("              break;\n");
            // Class entries add ClassId from the third segment as well as the school and grade
            // parts.
            sb.Append("          case \"21\": \n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('添加学生','javascript:going(\"Student.aspx?Action=Add&'+ schoolId + '&GradeId='+gradeId+'&ClassId=' + classId + '&Name='+escape(arrModelName)+'\",\"' + nodeId  + '\",\"\")','添加学生'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('学生批量导入','javascript:going(\"StudentImport.aspx?'+ schoolId + '&GradeId='+gradeId+'&ClassId=' + classId + '&Name='+escape(arrModelName)+'\",\"' + nodeId  + '\",\"\")','学生批量导入'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('修改班级信息','javascript:going(\"StudentClass.aspx?Action=Modify&' + schoolId + '&GradeId='+gradeId+ '&ClassId=' + classId + '&Name='+escape(arrModelName)+'\",\"' + nodeId  + '\",\"\")','添加学生'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('全班同学','javascript:going(\"StudentManager.aspx?'+ schoolId + '&GradeId='+gradeId+'&ClassId=' + classId + '&Name='+escape(arrModelName)+'&rank=3\",\"' + nodeId + '\",\"\")','全班同学'));\n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('打印学生信息','javascript:going(\"StudentManager.aspx?'+ schoolId + '&GradeId='+gradeId+'&ClassId=' + classId + '&Name='+escape(arrModelName)+'&rank=3\",\"' + nodeId + '\",\"\")','打印学生信息'));\n");
            sb.Append("              break;\n");
            sb.Append("          case \"22\": \n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('全班同学','javascript:going(\"StudentManager.aspx?'+ schoolId + '&GradeId='+gradeId+'&ClassId=' + classId + '&Name='+escape(arrModelName)+'&rank=3\",\"' + nodeId + '\",\"\")','全班同学'));\n");
            sb.Append("              break;\n");
            sb.Append("          case \"23\": \n");
            sb.Append("              toolMenu.add(new WebFXMenuItem('年级禁用','javascript:going(\"GradeManager.aspx?' + schoolId + '&Name='+escape(arrModelName)+'\",\"' + nodeId + '\",\"\")','年级禁用'));\n");
            sb.Append("              break;\n");
            sb.Append("       }\n");
            sb.Append("    }\n");
            // Assigning the menu object to innerHTML writes its string conversion into the element
            // with id menudata.
            sb.Append("    document.getElementById(\"menudata\").innerHTML = toolMenu;\n");
            sb.Append("    var yScrolltop;\n");
            sb.Append("    var xScrollleft;\n");
            // Takes the scroll offset from whichever source the browser exposes: the window
            // offsets first, then documentElement, then body.
            sb.Append("    if (self.pageYOffset || self.pageXOffset) {\n");
            sb.Append("        yScrolltop = self.pageYOffset;\n");
            sb.Append("        xScrollleft = self.pageXOffset;\n");
            sb.Append("    } else if (document.documentElement && document.documentElement.scrollTop ||         document.documentElement.scrollLeft ){     // Explorer 6 Strict \n");
            sb.Append("        yScrolltop = document.documentElement.scrollTop;\n");
            sb.Append("        xScrollleft = document.documentElement.scrollLeft;\n");
            sb.Append("    } else if (document.body) {// all other Explorers\n");
            sb.Append("        yScrolltop = document.body.scrollTop;\n");
            sb.Append("        xScrollleft = document.body.scrollLeft;\n");
            sb.Append("    }\n");
            // clientX and clientY are relative to the viewport, so adding the scroll offset gives
            // page coordinates. For example, a click at clientY 200 on a page scrolled by 500 puts
            // the menu's top at 700.
            sb.Append("    toolMenu.left = event.clientX + xScrollleft;\n");
            sb.Append("    toolMenu.top = event.clientY + yScrolltop;\n");
            sb.Append("    toolMenu.show();\n");
            sb.Append("}\n");
            sb.Append("//-->\n");
            sb.Append("</script>\n");
            // Registration is keyed by this page's type and the key string, so repeated calls
            // within one request emit the script only once.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "DradeZo.Framework.Controls.XLoadTree.Resources.rightMenujs", sb.ToString());
        }
    }
}
