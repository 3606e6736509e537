/*
 * Adds a set of content items to additional nodes. Page_Load checks the submit permission on every
 * request. On first load it reads the comma-separated IDs from the "ID" query value, binds the
 * node list and keeps the IDs in a visible text box and a hidden field. The batch handler pairs
 * every selected node with every stored ID and calls ContentManage.AddVirtualContent once per
 * pair.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using DradeZo.SiteFactory.Bll.AccessManage;
using DradeZo.SiteFactory.Bll.Contents;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.ExtendedControls;
using DradeZo.SiteFactory.ModelControls;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Common;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    public partial class AddProductToNode : AdminPage
    {
        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A CustomException thrown by the permission check is turned into an error message
                // carrying the exception text.
                RolePermissions.BusinessAccessCheck(OperateCode.SysMng_Btn_AddProductToNode_Submit);
            }
            catch (CustomException ce)
            {
                WriteErrMsg("<li>您没有此功能权限，错误原因：" + ce.Message + "！</li>");
            }

            if (!Page.IsPostBack)
            {
                string contentIds = RequestString("ID");
                if (string.IsNullOrEmpty(contentIds))
                {
                    WriteErrMsg("<li>没有选择栏目！</li>", "ProductManage.aspx");
                }
                LstNode.DataSource = Nodes.GetNodeNameForContainerItems();
                LstNode.DataBind();
                TxtGeneralId.Text = contentIds;
                // HdnIds carries the IDs into the postback, where the click handler reads them
                // instead of the query.
                HdnIds.Value = contentIds;
            }
        }
        #endregion

        #region 批量设置
        protected void EBtnBacthSet_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                string[] NodeIds = GetIdsFromListBox(LstNode);
                // RemoveEmptyEntries drops blanks, so "3,,5," yields "3" and "5".
                String[] ContentIds = HdnIds.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                // The nested loops make one call per pair: two selected nodes and three IDs give
                // six AddVirtualContent calls.
                foreach (string nodeId in NodeIds)
                {
                    foreach (String strContentId in ContentIds)
                    {
                        ContentManage.AddVirtualContent(DataConverter.CLng(strContentId), DataConverter.CLng(nodeId));
                    }
                }
                WriteSuccessMsg("<li>添加到其他节点成功！</li>", "ProductManage.aspx");
            }
        }
        #endregion

        /// <summary>
        /// Takes the selected indices from Lst but reads the values from LstNode's items at those
        /// indices. The only caller passes LstNode. The values come back in index order, and the
        /// array is empty when nothing is selected.
        /// </summary>
        private string[] GetIdsFromListBox(ListBox Lst)
        {
            int[] li = Lst.GetSelectedIndices();
            string[] richkey = new string[li.Length];
            for (int i = 0; i < li.Length; i++)
            {
                richkey[i] = LstNode.Items[li[i]].Value;
            }
            return richkey;
        }
    }
}
