/*
 * Writes the top level of the administration tree as XML, one item per school returned by
 * School.GetList. Each item loads its grades from SsmsTree.aspx and opens GradeManager.aspx in the
 * main_right frame.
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
    public partial class SsmsTreeXml : AdminPage
    {
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The response is cleared, marked as uncached UTF-8 XML and ended after writing, so
            // only the XML reaches the client.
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
            IList<SchoolInfo> list = Bll.Ssms.School.GetList(0, 100, "True");
            foreach (SchoolInfo school in list)
            {
                XTreeItem xti = new XTreeItem();
                xti.Text = DradeZo.Framework.Common.StringHelper.SubString(school.SchoolName, 20, "...");
                // "0" selects the school entries in rightMenu.
                xti.ArrModelId = "0";
                xti.ArrModelName = Bll.Ssms.School.GetSchoolNameById(school.SchoolId);
                xti.Icon = "Container";
                // With no '|' here, rightMenu takes the whole id, such as "SchoolID=5" for school
                // 5, as its school part.
                string nodeId = "SchoolID=" + school.SchoolId;
                xti.NodeId = nodeId;
                xti.Target = "main_right";
                xti.Expand = "1";
                xti.AnchorType= "2";
                xti.XmlSrc = "SsmsTree.aspx?SchoolId=" + school.SchoolId;
                // UrlEncode keeps spaces and symbols in the full school name from splitting the
                // query string.
                xti.Action = "GradeManager.aspx?SchoolId=" + school.SchoolId + "&Name=" + Server.UrlEncode(xti.ArrModelName);
                xti.Title = "学校管理";
                xTreeList.Add(xti);
            }
        }
    }
}
