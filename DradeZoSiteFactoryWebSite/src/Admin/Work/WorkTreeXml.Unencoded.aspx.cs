/*
 * Serves one level of the work navigation tree as XML for the tree that WorkGuide configures. For
 * the requested parent id it lists the child categories. Each node opens the work list for that
 * category and points back to this page when the category has children. Each node also carries the
 * ids and names of the custom forms bound to its category, which the right-click menu script turns
 * into add and manage items.
 */
using System;
using System.Collections.Generic;
using System.Text;

using DradeZo.Framework.Common;
using DradeZo.Framework.Controls; 
using DradeZo.SiteFactory.Web.UI;
using DradeZo.SiteFactory.Model.Work;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.Model.CommonModel;

namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    /// <summary>
    /// 生成事务树形结XML类
    /// </summary>
    public partial class WorkTreeXml : DradeZo.SiteFactory.Web.UI.AdminPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Clear();
            Response.ContentType = "text/xml; charset=UTF-8";
            Response.CacheControl = "no-cache";

            DradeZo.Framework.Controls.XTreeCollection xTreeList = new DradeZo.Framework.Controls.XTreeCollection();
            CreateWorkTreeXml(xTreeList);
            Response.Write(xTreeList.ToString());
            // Ends the response so nothing follows the XML.
            Response.End();
        }

        /// <summary>
        /// 生成事务类别树形结构的Xml
        /// </summary>
        private static void CreateWorkTreeXml(DradeZo.Framework.Controls.XTreeCollection xTreeList)
        {
            // Missing or invalid pid falls back to 0, the top level.
            int pid = BasePage.RequestInt32("pid", 0);
            IList<WorkCategoryInfo> listWorkCategory = WorkCategory.GetWorkCategoryListByParentId(pid);
            foreach (WorkCategoryInfo model in listWorkCategory)
            {
                string action = "WorkManage.aspx?cid=" + model.Id;
                string xmlSrc = "";
                // Only categories with children get a source for loading their subtree.
                if (WorkCategory.GetWorkCategoryListByParentId(model.Id).Count > 0)
                {
                    xmlSrc = "WorkTreeXml.aspx?pid=" + model.Id;
                }

                DradeZo.Framework.Controls.XTreeItem xTreeItem = new DradeZo.Framework.Controls.XTreeItem();
                xTreeItem.Text = System.Web.HttpUtility.HtmlEncode(model.Name);

                // The id and name lists are built in the same order, one entry per bound form. The
                // right-click script splits both on commas and pairs them by index.
                StringBuilder mstr = new StringBuilder();
                StringBuilder mstrName = new StringBuilder();
                //取模型
                IList<WorkCategoryCustomFormInfo> listCustomForm = WorkCategory.GetBoundCustomFormList(model.Id);                
                foreach (WorkCategoryCustomFormInfo fmodel in listCustomForm)
                {
                    StringHelper.AppendString(mstr, fmodel.CustomFormId.ToString());
                    // The display name comes from the cached model of each bound form.
                    ModelInfo cmodel = DradeZo.SiteFactory.Bll.CommonModel.ModelManager.GetCacheModelById(fmodel.CustomFormId);
                    StringHelper.AppendString(mstrName, cmodel.ItemName);
                }
                // Both are empty when no form is bound, and the menu then shows its "no bound
                // form" entry.
                xTreeItem.ArrModelId = mstr.ToString();
                xTreeItem.ArrModelName = mstrName.ToString();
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
