/*
 * Fills TreeView1 in the admin guide master page with a school, grade and class tree on the first
 * load only; postbacks skip the rebuild and its queries. Each level is read through the Bll.Ssms
 * classes. Each node opens the manager page for the level below it in the main_right frame:
 * schools open GradeManager, grades open StudentClassManager and classes open StudentManager.
 * School labels are shortened by youstring.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class SsmsGuide : System.Web.UI.MasterPage
    {
        public string ss = "dddddd";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                treeviewDataBind();
            }
           
        }


        protected void treeviewDataBind()
        {
            // schoolid is fixed at -1, so the check always takes the all-schools branch. The other
            // branch clears the tree and lists one school's grades as plain nodes with no target
            // or link.
            int schoolid = -1;
            if (schoolid == -1)
            {
                // List queries run once per parent, so S schools with G grades in total cost 1 + S
                // + G list calls plus S school-name lookups.
                IList<SchoolInfo> list = Bll.Ssms.School.GetList(0, 100, "True");
                foreach (SchoolInfo schoolinfo in list)
                {
                    //创建树点
                    TreeNode node = new TreeNode();
                    //给树点分配属性
                    node.Text = youstring(Bll.Ssms.School.GetSchoolNameById(schoolinfo.SchoolId));
                    // Value holds the numeric id while Text holds the shortened display name, so a
                    // selected node still carries its full key.
                    node.Value = schoolinfo.SchoolId.ToString();
                    // Schools start expanded so their grades show, while grade nodes start
                    // collapsed, which hides their classes.
                    node.Expanded = true;
                    node.Target = "main_right";
                    // School 4 links to GradeManager.aspx?SchoolID=4; grade and class nodes build
                    // their links the same way with GradeId and ClassId.
                    node.NavigateUrl = "GradeManager.aspx?SchoolID=" + schoolinfo.SchoolId;
                    //添加树点
                    TreeView1.Nodes.Add(node);
                    
                    IList<GradeInfo> gradelist = Bll.Ssms.Grade.GetList(0, 100, schoolinfo.SchoolId);
                    foreach (GradeInfo gradeinfo in gradelist)
                    { 
                        TreeNode gradeNode = new TreeNode();
                        gradeNode.Expanded = false ;
                        gradeNode.Text = gradeinfo.GradeName;
                        gradeNode.Value = gradeinfo.GradeId.ToString();
                        gradeNode.Target = "main_right";
                        gradeNode.NavigateUrl = "StudentClassManager.aspx?GradeId=" + gradeinfo.GradeId;
                        node.ChildNodes.Add(gradeNode);
                    
                    
                    
                        IList<StudentClassInfo> studentclasslist = Bll.Ssms.StudentClass.GetList(0, 100, gradeinfo.GradeId);
                        foreach (StudentClassInfo studentclassinfo in studentclasslist)
                        {

                            TreeNode classNode = new TreeNode();
                            classNode.Expanded = false;
                            classNode.Text = studentclassinfo.ClassName;
                            classNode.Value = studentclassinfo.ClassId.ToString();
                            classNode.Target = "main_right";
                            classNode.NavigateUrl = "StudentManager.aspx?ClassId=" + studentclassinfo.ClassId;
                            gradeNode.ChildNodes.Add(classNode);
                        }
                        
                    }
                }
            }
            else
            { 
                IList<GradeInfo> gradelist = Bll.Ssms.Grade.GetList(0, 100, schoolid);
                TreeNode schoolNode = new TreeNode();
               
                //给树点分配属性
                schoolNode.Text = Bll.Ssms.School.GetSchoolNameById(schoolid);
                schoolNode.Value = schoolid.ToString();
                schoolNode.Expanded = true;
                //添加树点
                TreeView1.Nodes.Clear();
                TreeView1.Nodes.Add(schoolNode);
                foreach (GradeInfo gradeinfo in gradelist)
                {
                    
                    TreeNode gradeNode = new TreeNode();
                    
                    //给树点分配属性
                    gradeNode.Text = gradeinfo.GradeName;
                    gradeNode.Value = gradeinfo.GradeId.ToString();
                    schoolNode.ChildNodes.Add(gradeNode);
                }
            }

        }
        /// <summary>
        /// Names over ten characters keep their first ten plus "...", so a 12-character name
        /// becomes 13 characters. A name of exactly ten is returned unchanged, and a null name
        /// throws on the Length check.
        /// </summary>
        protected string youstring(string str)
        {
            if (str.Length > 10)
            {
                string temstr = str.Substring(0, 10);
                return temstr + "...";
            }
            else
            {
                return str;
            }
        }
    }
}
