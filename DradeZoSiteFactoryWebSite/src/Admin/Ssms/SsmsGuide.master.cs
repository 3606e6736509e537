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
        /// <summary>
        /// The tree is built only on the first request. Nodes.Add appends, so building it again on
        /// a postback would add each school a second time next to the nodes restored from view
        /// state.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                treeviewDataBind();
            }
           
        }


        /// <summary>
        /// Builds a three-level tree of schools, then each school's grades, then each grade's
        /// classes. Each node links to the manager page for its own level.
        /// </summary>
        protected void treeviewDataBind()
        {
            int schoolid = -1;
            if (schoolid == -1)
            {
                IList<SchoolInfo> list = Bll.Ssms.School.GetList(0, 100, "True");
                foreach (SchoolInfo schoolinfo in list)
                {
                    //创建树点
                    TreeNode node = new TreeNode();
                    //给树点分配属性
                    node.Text = youstring(Bll.Ssms.School.GetSchoolNameById(schoolinfo.SchoolId));
                    node.Value = schoolinfo.SchoolId.ToString();
                    node.Expanded = true;
                    // Clicking the node opens its link in the window or frame named "main_right",
                    // not in this page.
                    node.Target = "main_right";
                    node.NavigateUrl = "GradeManager.aspx?SchoolID=" + schoolinfo.SchoolId;
                    //添加树点
                    TreeView1.Nodes.Add(node);
                    
                    IList<GradeInfo> gradelist = Bll.Ssms.Grade.GetList(0, 100, schoolinfo.SchoolId);
                    foreach (GradeInfo gradeinfo in gradelist)
                    { 
                        TreeNode node1 = new TreeNode();
                        // Schools start expanded and grades start collapsed. The first view
                        // therefore lists schools and grades, and classes appear once a grade is
                        // opened.
                        node1.Expanded = false ;
                        node1.Text = gradeinfo.GradeName;
                        node1.Value = gradeinfo.GradeId.ToString();
                        node1.Target = "main_right";
                        node1.NavigateUrl = "StudentClassManager.aspx?GradeId=" + gradeinfo.GradeId;
                        node.ChildNodes.Add(node1);
                    
                    
                    
                        IList<StudentClassInfo> studentclasslist = Bll.Ssms.StudentClass.GetList(0, 100, gradeinfo.GradeId);
                        foreach (StudentClassInfo studentclassinfo in studentclasslist)
                        {

                            TreeNode node2 = new TreeNode();
                            node2.Expanded = false;
                            node2.Text = studentclassinfo.ClassName;
                            node2.Value = studentclassinfo.ClassId.ToString();
                            node2.Target = "main_right";
                            node2.NavigateUrl = "StudentManager.aspx?ClassId=" + studentclassinfo.ClassId;
                            node1.ChildNodes.Add(node2);
                        }
                        
                    }
                }
            }
            else
            { 
                IList<GradeInfo> gradelist = Bll.Ssms.Grade.GetList(0, 100, schoolid);
                TreeNode node2 = new TreeNode();
               
                //给树点分配属性
                node2.Text = Bll.Ssms.School.GetSchoolNameById(schoolid);
                node2.Value = schoolid.ToString();
                node2.Expanded = true;
                //添加树点
                TreeView1.Nodes.Clear();
                TreeView1.Nodes.Add(node2);
                foreach (GradeInfo gradeinfo in gradelist)
                {
                    
                    TreeNode node4 = new TreeNode();
                    
                    //给树点分配属性
                    node4.Text = gradeinfo.GradeName;
                    node4.Value = gradeinfo.GradeId.ToString();
                    node2.ChildNodes.Add(node4);
                }
            }

        }
        /// <summary>
        /// Keeps the first 10 characters and appends "...". A 12-character name becomes 13
        /// characters (10 plus the three dots). A name of 10 characters or fewer is returned as is.
        /// A null name throws on str.Length.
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
