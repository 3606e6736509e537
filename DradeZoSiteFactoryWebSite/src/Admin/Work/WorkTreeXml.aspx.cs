/*
 * Serves one level of the work tree as XML: the categories under the "pid" query value, or the top
 * level when it is missing. Each node opens WorkManage.aspx for its category. A node with children
 * points its XmlSrc back to this page with its own id, so levels load on demand. Each node also
 * lists its bound custom forms as parallel id and name strings. WorkGuide's rightMenu splits both
 * strings by comma and pairs them by index to build add and manage entries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.CommonModel;
using DradeZo.SiteFactory.Bll.Work;
using DradeZo.SiteFactory.Model.CommonModel;
using DradeZo.SiteFactory.Model.Contents;
using DradeZo.SiteFactory.Model.Work;
 
namespace DradeZo.SiteFactory.WebSite.Admin.Work
{
    public class WorkTreeXml : AdminPage
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Discards anything already buffered, so the body contains only the XML.
            Response.Clear();
            Response.ContentType = "text/xml; charset=UTF-8";
            // Disabled so changes to categories or bound forms show up on the next expand.
            Response.CacheControl = "no-cache";
            DradeZo.Framework.Controls.XTreeCollection xTreeList = new DradeZo.Framework.Controls.XTreeCollection();
            CreateWorkTreeXml(xTreeList);
            Response.Write(xTreeList.ToString());
            // Ends the response here, so the page markup is never rendered after the XML.
            Response.End();
        }

        /// <summary>
        /// 生成信息类别树
        /// </summary>
        private static void CreateWorkTreeXml(DradeZo.Framework.Controls.XTreeCollection xTreeList)
        {
	        // A missing "pid" gives 0, the top-level categories.
	        IList<WorkCategoryInfo> list = DradeZo.SiteFactory.Bll.Work.WorkCategory.GetWorkCategoryListByParentId(RequestInt32("pid", 0));
            foreach (WorkCategoryInfo info in list)
            {
                // Clicking a node lists the works of that category in the right-hand frame.
                string action = "WorkManage.aspx?cid=" + info.Id;
                string xmlSrc = "";
                // An extra query per category decides expandability; an empty XmlSrc makes the
                // node a leaf.
                if (DradeZo.SiteFactory.Bll.Work.WorkCategory.GetWorkCategoryListByParentId(info.Id).Count > 0)
                {
                    xmlSrc = "WorkTreeXml.aspx?pid=" + info.Id;
                }
                DradeZo.Framework.Controls.XTreeItem item = new DradeZo.Framework.Controls.XTreeItem();
                item.Text = DradeZo.Framework.Common.DataSecurity.XmlEncode(info.Name);
                StringBuilder sbModelId = new StringBuilder();
                StringBuilder sbModelName = new StringBuilder();
                // One more query per node fetches the forms bound to this category.
                IList<WorkCategoryCustomFormInfo> boundCustomformList = DradeZo.SiteFactory.Bll.Work.WorkCategory.GetBoundCustomFormList(info.Id);
                foreach (WorkCategoryCustomFormInfo customformInfo in boundCustomformList)
                {
                    // Ids and names are appended in the same loop so position i in both strings
                    // describes the same form. With forms 3 and 7, the ids come in that order and
                    // their ItemNames follow the same order.
                    StringHelper.AppendString(sbModelId, customformInfo.CustomFormId.ToString());
                    ModelInfo modelInfo = ModelManager.GetCacheModelById(customformInfo.CustomFormId);
                    StringHelper.AppendString(sbModelName, modelInfo.ItemName);
                }
                // With no bound forms both strings stay empty, and rightMenu then shows its "no
                // custom form bound" entry.
                item.ArrModelId = sbModelId.ToString();
                item.ArrModelName = sbModelName.ToString();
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
