/*
 * Answers a tree request with XML instead of a page: for the GradeId query value it builds one
 * XTreeItem per class of that grade and writes the collection's string form, ending the response
 * so no page markup follows. Each node opens StudentManager.aspx in the main_right frame with that
 * class's school, grade and class IDs.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Controls;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class SsmsClassTree : AdminPage
    {
        #region==Page_Load页面加载代码=====
        /// <summary>
        /// 页面加载时显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Clear();
            Response.ContentType = "text/xml; charset=UTF-8";
            Response.CacheControl = "no-cache";
            XTreeCollection xTreeList = new XTreeCollection();
            SsmsXml(xTreeList);
            Response.Write(xTreeList.ToString());
            Response.End();
        }
        
        /// <summary>
        /// 读取班级数据
        /// </summary>
        /// <param name="xTreeList"></param>
        private void SsmsXml(XTreeCollection xTreeList)
        {
            // Classes are fetched for the GradeId query value, and the loop below still keeps only
            // those whose GradeId matches it.
            IList<StudentClassInfo> classlist = DradeZo.SiteFactory.Bll.Ssms.StudentClass.GetList(0, 100, DradeZo.SiteFactory.Web.UI.BasePage.RequestInt32("GradeId"));
            foreach (StudentClassInfo sinfo in classlist)
            {
                // Compares as strings, so a query value such as "03" matches no class whose grade
                // ID is 3.
                if (DradeZo.SiteFactory.Web.UI.BasePage.RequestString("GradeId") == sinfo.GradeId.ToString())
                {
                    int status = DradeZo.SiteFactory.Bll.Ssms.Grade.GetStatusByGradeId(sinfo.GradeId);//获得年级的状况
                    int schoolid = DradeZo.SiteFactory.Bll.Ssms.Grade.GetSchoolIdByGradeId(sinfo.GradeId);
                    XTreeItem _xTreeItem = new XTreeItem();
                    _xTreeItem.Text = sinfo.ClassName;
                    // String concatenation, not addition: grade status 1 gives "21".
                    _xTreeItem.ArrModelId = "2" + status;

                    _xTreeItem.ArrModelName = Bll.Ssms.School.GetSchoolNameById(Bll.Ssms.Grade.GetSchoolIdByGradeId(sinfo.GradeId)) + ">>" + Bll.Ssms.Grade.GetGradeNameByGradeId(sinfo.GradeId) + ">>" + sinfo.ClassName;
                    _xTreeItem.Icon = "Container";
                    string NodeId = "SchoolID=" + schoolid;
                    // For school 5, grade 3 and class 12 the node ID is "SchoolID=5|3|12".
                    NodeId = NodeId + "|" + sinfo.GradeId + "|" + sinfo.ClassId;
                    _xTreeItem.NodeId = NodeId;
                    _xTreeItem.Target = "main_right";
                    _xTreeItem.Expand = "1";
                    _xTreeItem.AnchorType = "2";
                    _xTreeItem.XmlSrc = "";
                    // The school>>grade>>class path is URL-encoded so its text, including the >
                    // signs, travels intact as one query value.
                    _xTreeItem.Action = "StudentManager.aspx?SchoolID=" + schoolid + "&GradeId=" + sinfo.GradeId + "&ClassId=" + sinfo.ClassId + "&Name=" + Server.UrlEncode(_xTreeItem.ArrModelName) + "&rank=3";
                    _xTreeItem.Title = "班级管理";
                    xTreeList.Add(_xTreeItem);

                }
            }

        }
        #endregion==Page_Load页面加载代码=====

    }
}
