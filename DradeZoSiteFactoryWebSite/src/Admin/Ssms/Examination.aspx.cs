/*
 * Adds or edits an examination, depending on whether the Action query value is "Add" or "Modify".
 * On the first request, Page_Load fills the name, description and lock checkbox for Modify, and
 * calls SowSubjects to render one HTML checkbox per subject into Panel1. A subject's box is
 * checked when it is linked to the examination being edited. On submit, AddTest_Click reads the
 * posted checkbox values, checks the name for duplicates, rewrites the examination's subject
 * links, and then adds or updates the examination record. The original name is carried from
 * Page_Load to AddTest_Click in ViewState, so keeping the same name is not reported as a
 * duplicate.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
using System.Text;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class Examination : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Everything below runs only on the first request; on postback the form fields keep
            // their posted values and the checkbox HTML is not rebuilt.
            if (!Page.IsPostBack)
            {
                //解决编辑考试的时候导航条树没有选中 
                Page.ClientScript.RegisterStartupScript(GetType(), "sbj", "<script>parent.frames['left'].location = 'ExaminationGuide.aspx'; </script>");
	             if( RequestString("Action") == "Add" )
                 {
                     // Id 0 tells SowSubjects there is no examination yet, so every subject box
                     // starts checked.
                     SowSubjects(0);
	             }
	             if( RequestString("Action") == "Modify" )
                 {
                     ExaminationInfo examination = DradeZo.SiteFactory.Bll.Ssms.Examination.GetTestById(RequestInt32("ID"));
                     SowSubjects(RequestInt32("ID"));

                     TxtTestName.Text = examination.ExaminationIdName;
                     // Stored so AddTest_Click can accept the unchanged name without the duplicate
                     // check rejecting it.
                     ViewState["ExaminationName"] = TxtTestName.Text;

                     TxtDescription.Text = examination.Description;
                     // The checkbox is the inverse of Locked: an unlocked examination shows
                     // checked, and AddTest_Click maps it back the same way.
                     if (examination.Locked == true)
                     {
                         this.ChkIslocked.Checked = false;
                     }
                     else
                     {
                         this.ChkIslocked.Checked = true;
                     }


                 }
            }
        }
     
          /// <summary>
        /// 显示分类
        /// </summary>

        protected void SowSubjects(int testId)
        {
         	  // i counts rendered checkboxes starting from 1, so the i % 8 == 0 test closes a
         	  // table row after every eighth box.
         	  int i= 1;
     
               IList<DradeZo.SiteFactory.Model.Ssms.SubjectInfo> subjectlist = DradeZo.SiteFactory.Bll.Ssms.Subject.GetList(0, 200, 1);
               ArrayList arrycatId = new ArrayList();

               // Linked subject ids are only looked up when editing; for a new examination the
               // list stays empty.
               if (testId != 0)
               {
                   arrycatId = ExaminationSubject.GetSubjectIdByTestId(testId);

               }
               
               //拼接checkbox材料 
               StringBuilder CheckBoxCode = new StringBuilder();
               CheckBoxCode.Append("<table border='0' cellspacing='0' cellpadding='3'><tr>");
               for (int k = 0; subjectlist.Count > k; k++)
               {
                   if (i != 0)
                   {
                       string subjectsName = subjectlist[k].SubjectName.ToString();
                       // The encoded name goes into both the value attribute and the visible
                       // label; the browser decodes the entity when it posts, so AddTest_Click
                       // receives the plain name it looks subjects up by.
                       string encodedSubjectsName = HttpUtility.HtmlEncode(subjectsName);
                       bool blchk = false;

                       if (testId != 0)
                       {
                           // A subject is checked when its name equals the name found for any
                           // linked id, at the cost of one lookup per linked id per subject; for
                           // example, 20 subjects and 3 links make 60 lookups.
                           for (int t = 0; t < arrycatId.Count; t++)
                           {
                               if (subjectsName == DradeZo.SiteFactory.Bll.Ssms.Subject.GetSubjectsNameBysubjectId(DataConverter.CLng(arrycatId[t])))
                               { blchk = true; }
                           }
                       }
                       else
                       {
                           blchk = true;
                       }
                       if (blchk == true)
                       {                          
                           CheckBoxCode.Append("<td><input name='chkbox' type='checkbox' value='" + encodedSubjectsName + "' checked>");
                       }
                       else
                       {                          
                           CheckBoxCode.Append("<td><input name='chkbox' type='checkbox' value='" + encodedSubjectsName + "'>");
                       }
                       CheckBoxCode.Append(encodedSubjectsName);
                       // For example, with 10 subjects a row break follows the 8th box, leaving 2
                       // cells in the second row.
                       if (i % 8 == 0)
                       {
                           CheckBoxCode.Append("</tr><tr>");
                       }
                       i = i + 1;
                   }
               }
               CheckBoxCode.Append("</tr></table>");
               Literal cat = new Literal();
               cat.Text = CheckBoxCode.ToString();
               // The literal is added only on the first request, because Page_Load calls this
               // method only then.
               Panel1.Controls.Add(cat);
        }

        protected void AddTest_Click(object sender, EventArgs e)
        {
            // Unchecked boxes post nothing, so a null value means no subject was picked.
            if (Request["chkbox"] != null)
            {
                //判断考试名称是否存在 
                bool flag = false;
                flag = DradeZo.SiteFactory.Bll.Ssms.Examination.ExistsExaminationName(TxtTestName.Text.Trim());              
               
                ExaminationSubjectInfo es = new ExaminationSubjectInfo();
                ExaminationInfo em = new ExaminationInfo();
               

                if (RequestString("Action") == "Modify")
                {
                    em.ExaminationId = RequestInt32("ID");
                    // Case-insensitive comparison with the name loaded on first request; a match
                    // means the name was kept, so the existing record found above is this
                    // examination itself.
                    if (string.Compare(TxtTestName.Text.Trim(), this.ViewState["ExaminationName"].ToString(), true) == 0)
                    {
                        flag = false;
                    }
                }
                if (flag == true)
                {
                    WriteErrMsg("相同考试名称已经存在！", "Examination.aspx?Action=Add");
                }
                if (RequestString("Action") == "Modify")
                {
                    // Existing links are removed before the checked subjects are re-added, so the
                    // stored links become exactly the submitted set.
                    ExaminationSubject.Delete(em.ExaminationId);
                }
            
   
                string names=Request["chkbox"];
                // Same-named checkboxes arrive as one comma-joined value; for example, "Math,Art"
                // yields two names.
                string[] subName = names.Split(',');
                
                // For a new examination the links use the current highest id plus one, and they
                // are written before Examination.Add runs below.
                es.ExaminationId = DradeZo.SiteFactory.Bll.Ssms.Examination.GetMaxId() + 1;

                for (int p = 0; p < subName.Length; p++)
                    {

                        // es is reused for every name; each Add call receives the same object with
                        // only SubjectId changed.
                        es.SubjectId = DradeZo.SiteFactory.Bll.Ssms.Subject.GetSubjectIdBySubjectsName(subName[p]);
                        if (RequestString("Action") == "Modify")
                        {
                            es.ExaminationId = em.ExaminationId;
                            ExaminationSubject.Add(es);

                        }
                        else
                        {
                            ExaminationSubject.Add(es);
                        }
                          
                    }
                
                em.ExaminationIdName = TxtTestName.Text;

                em.Description =TxtDescription.Text;
                // The inverse mapping from Page_Load applies here: checked saves Locked as false.
                if (ChkIslocked.Checked == true)
                {
                    em.Locked = false;
                }
                else
                {
                    em.Locked = true;
                }
                bool result = false;

                if (RequestString("Action") == "Modify")
                {
                    result = DradeZo.SiteFactory.Bll.Ssms.Examination.Update(em);                
                }
                else
                {
                    result = DradeZo.SiteFactory.Bll.Ssms.Examination.Add(em);
                }
                if (result)
                {
                    WriteSuccessMsg("保存数据成功！", "ExaminationManager.aspx");
                }
                else
                {
                    WriteErrMsg("保存数据失败！");
                }
            }
            else
            {
                WriteErrMsg("请添加科目!");
            }
        }
    }
}
