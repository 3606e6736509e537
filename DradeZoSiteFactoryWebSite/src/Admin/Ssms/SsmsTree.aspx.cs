/*
 * Returns, as XML tree items, the grades of the school named by the SchoolId query value, which
 * XLoadTree requests when a school node from SsmsTreeXml is expanded. Each grade item opens its
 * class manager and loads its own children from SsmsClassTree.aspx.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Controls;
using DradeZo.Framework.Components;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Admin.Ssms
{
    public partial class SsmsTree : AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Clearing first and ending after the write leaves the XML as the whole body, with no
            // page markup around it; no-cache makes each expansion fetch current data.
            Response.Clear();
            Response.ContentType = "text/xml; charset=UTF-8";

            Response.CacheControl = "no-cache";
            XTreeCollection xTreeList = new XTreeCollection();
            SsmsXml(xTreeList);
            Response.Write(xTreeList.ToString());
            Response.End();
        }


        private void SsmsXml(XTreeCollection xTreeList)
        {
            IList<GradeInfo> list = Bll.Ssms.Grade.GetList(0, 100, RequestInt32("SchoolId"));
            foreach (GradeInfo grade in list)
            {
                // Keeps only grades whose SchoolId text equals the raw query value exactly.
                if (RequestString("SchoolId") == grade.SchoolId.ToString())
                {
                    XTreeItem xti = new XTreeItem();
                    xti.Text = grade.GradeName;
                    // For example, a grade with status 2 gets "12", which rightMenu uses to choose
                    // its entries.
                    xti.ArrModelId = "1"+grade.Status;
                    xti.ArrModelName = Bll.Ssms.School.GetSchoolNameById(grade.SchoolId)+">>"+Bll.Ssms.Grade.GetGradeNameByGradeId(grade.GradeId);
                    xti.Icon = "Container";
                    // Produces ids like "SchoolId=3|7", which rightMenu splits at the '|' into its
                    // school and grade parts.
                    string nodeId = "SchoolId=" + grade.SchoolId;
                    nodeId = nodeId + "|"+grade.GradeId;
                    xti.NodeId = nodeId;
                    xti.Target = "main_right";
                    xti.Expand = "1";
                    xti.AnchorType = "2";
                    xti.XmlSrc = "SsmsClassTree.aspx?GradeId=" + grade.GradeId;
                    xti.Action = "StudentClassManager.aspx?SchoolId=" + grade.SchoolId + "&GradeId=" + grade.GradeId + "&Name=" + Server.UrlEncode(xti.ArrModelName);
                    xti.Title = "年级管理";
                    xTreeList.Add(xti);
                }

            }
        }
    }
}
