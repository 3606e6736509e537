/*
 * Serves one level of the work-category tree as XML: the children of the category whose id is in
 * the "pid" query value, or the top level when it is missing. Each node opens the category edit
 * page when clicked. A node with children points back to this same page with its own id, so the
 * client tree loads one level per request.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.Work;
using DradeZo.SiteFactory.Web.UI; 

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public class WorkCategoryTreeXml : AdminPage
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Discards anything already buffered, so the response body holds only the tree XML.
            Response.Clear();
            Response.ContentType = "text/xml; charset=UTF-8";
            // Turns off caching, so expanding a node after categories are edited fetches the
            // current children.
            Response.CacheControl = "no-cache";
            DradeZo.Framework.Controls.XTreeCollection xTreeList = new DradeZo.Framework.Controls.XTreeCollection();
            CreateWorkCategoryTreeXml(xTreeList);
            Response.Write(xTreeList.ToString());
            // Stops page processing here, so the page's own markup is never rendered after the
            // XML.
            Response.End();
        }

        private static void CreateWorkCategoryTreeXml(DradeZo.Framework.Controls.XTreeCollection xTreeList)
        {
            // With no "pid" the parent id is 0, which yields the top-level categories.
            IList<WorkCategoryInfo> list = DradeZo.SiteFactory.Bll.Work.WorkCategory.GetWorkCategoryListByParentId(RequestInt32("pid", 0));
            foreach (WorkCategoryInfo info in list)
            {
                string action = "WorkCategory.aspx?action=Modify&id=" + info.Id;
                string xmlSrc = "";
                // One extra query per category decides whether it can expand. An empty XmlSrc
                // marks a leaf; category 5 with two children gets
                // "WorkCategoryTreeXml.aspx?pid=5".
                if (DradeZo.SiteFactory.Bll.Work.WorkCategory.GetWorkCategoryListByParentId(info.Id).Count > 0)
                {
                    xmlSrc = "WorkCategoryTreeXml.aspx?pid=" + info.Id;
                }
                DradeZo.Framework.Controls.XTreeItem item = new DradeZo.Framework.Controls.XTreeItem();
                // The name is XML-encoded because it is written into the XML output.
                item.Text = DradeZo.Framework.Common.DataSecurity.XmlEncode(info.Name);
                // This tree carries no bound-form lists, unlike WorkTreeXml, so the right-click
                // menu never gets form entries here.
                item.ArrModelId = "";
                item.ArrModelName = "";
                item.Icon = "Container";
                item.NodeId = info.Id.ToString();
                item.Target = "main_right";
                item.Expand = "0";
                item.AnchorType = "2";
                item.XmlSrc = xmlSrc;
                item.Action = action;
                item.Title = "小贴士：您可以在节点名称上点击鼠标右键，从弹出菜单中选择相关操作。";
                xTreeList.Add(item);
            }
        } 
    }
}
