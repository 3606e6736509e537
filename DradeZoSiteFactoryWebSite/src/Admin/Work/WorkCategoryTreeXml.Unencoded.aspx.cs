/*
 * Serves one level of the work-category tree as XML for a tree control that loads branches on
 * demand. It reads the parent id from the query string, lists that parent's child categories, and
 * writes one node per child. Each node links to the category edit page and points back to this
 * page when the category has children of its own.
 */
using System;
using DradeZo.SiteFactory.Web.UI;
using System.Collections.Generic;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.Model.Work;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    /// <summary>
    /// 生成事务树形结XML类
    /// </summary>
    public partial class WorkCategoryTreeXml : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The buffer is cleared and the content type set first, so the response carries only
            // the XML written below.
            Response.Clear();
            Response.ContentType = "text/xml; charset=UTF-8";
            Response.CacheControl = "no-cache";

            DradeZo.Framework.Controls.XTreeCollection xTreeList = new DradeZo.Framework.Controls.XTreeCollection();
            CreateWorkCategoryTreeXml(xTreeList);
            Response.Write(xTreeList.ToString());
            // Ends the response here, so no page markup is appended after the XML.
            Response.End();
        }

        /// <summary>
        /// 生成事务类别树形结构的Xml
        /// </summary>
        private static void CreateWorkCategoryTreeXml(DradeZo.Framework.Controls.XTreeCollection xTreeList)
        {
            // A missing or unreadable pid falls back to 0, which requests the top level of the
            // tree.
            int pid = BasePage.RequestInt32("pid", 0);
            IList<WorkCategoryInfo> listWorkCategory = WorkCategory.GetWorkCategoryListByParentId(pid);
            foreach (WorkCategoryInfo model in listWorkCategory)
            {
                string action = "WorkCategory.aspx?action=Modify&id=" + model.Id;
                string xmlSrc = "";
                // XmlSrc stays empty for leaf categories, so the tree shows no expander for them.
                // This costs one extra child query per listed category.
                if (WorkCategory.GetWorkCategoryListByParentId(model.Id).Count > 0)
                    xmlSrc = "WorkCategoryTreeXml.aspx?pid=" + model.Id;

                DradeZo.Framework.Controls.XTreeItem xTreeItem = new DradeZo.Framework.Controls.XTreeItem();
                // The category name is HTML-encoded because it is placed inside the XML output.
                xTreeItem.Text = System.Web.HttpUtility.HtmlEncode(model.Name);
                xTreeItem.ArrModelId = "";
                xTreeItem.ArrModelName = "";
                xTreeItem.Icon = "Container";
                xTreeItem.NodeId = model.Id.ToString();
                xTreeItem.Target = "main_right";
                xTreeItem.Expand = "0";
                xTreeItem.AnchorType = "2";
                xTreeItem.XmlSrc = xmlSrc;
                xTreeItem.Action = action;
                xTreeItem.Title = "小贴士：您可以在节点名称上点击鼠标右键，从弹出菜单中选择相关操作。";

                xTreeList.Add(xTreeItem);
            }
        }
    }
}
