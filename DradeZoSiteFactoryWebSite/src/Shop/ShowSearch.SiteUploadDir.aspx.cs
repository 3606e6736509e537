/*
 * Shows paged product search results in a repeater. On the first request it copies a table name
 * and two DataTables from HttpContext.Items into ViewState, then binds the first page. Each page
 * change sets the pager index and rebinds with the same stored criteria. Every bound row gets
 * links to the product's Item page and its thumbnail or a placeholder image.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Components;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public class ShowSearch : DynamicPage
    {
        protected HtmlForm form1;
        protected Repeater RptProductList;
        protected Label LblMsg;
        protected DradeZo.Framework.Controls.AspNetPager Pager;

        private string TableName
        {
            get { return ViewState["TableName"].ToString(); }
            set { ViewState["TableName"] = value; }
        }

        private DataTable BaseDataTable
        {
            get
            {
                // Returns an empty table rather than null when nothing was stored, so
                // GetListBySearch always receives a DataTable.
                if (ViewState["BaseDataTable"] != null)
                {
                    return (DataTable)ViewState["BaseDataTable"];
                }
                else
                {
                    return new DataTable();
                }
            }

            set { ViewState["BaseDataTable"] = value; }
        }

        private DataTable FieldDataTable
        {
            get
            {
                if (ViewState["FieldDataTable"] != null)
                {
                    return (DataTable)ViewState["FieldDataTable"];
                }
                else
                {
                    return new DataTable();
                }
            }

            set { ViewState["FieldDataTable"] = value; }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // HttpContext.Items lives only for the current request, so these values are copied
                // into ViewState to be available again when the pager posts back.
                TableName = HttpContext.Current.Items["TableName"] as string;
                BaseDataTable = HttpContext.Current.Items["BaseDataTable"] as DataTable;
                FieldDataTable = HttpContext.Current.Items["FieldDataTable"] as DataTable;
                RptProductListDataBind();
            }
        }

        private void RptProductListDataBind()
        {
            // Converts the 1-based page index to a row offset: on page 3 with PageSize 20 the skip
            // count is (3 - 1) * 20 = 40.
            this.RptProductList.DataSource = Product.GetListBySearch((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize, TableName, BaseDataTable, FieldDataTable);
            this.RptProductList.DataBind();

            // The empty-result message shows only when the bound page has no items.
            this.LblMsg.Visible = this.RptProductList.Items.Count == 0;

            //统计商品条数
            this.Pager.RecordCount = Product.GetTotalOfProducts();
        }


        //项模板中“商品名称”、“商品图片”列的客户端脚本设置
        protected void RptProductList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                var product = (ProductInfo)e.Item.DataItem;

                var hlnkImg = (HyperLink)e.Item.FindControl("HLnkImg");
                var hlnkName = (HyperLink)e.Item.FindControl("HlnkName");

                // Image and name both link to Item/{ProductId}.aspx under BasePath; the image
                // defaults to nopic.gif in the upload folder and switches to the thumbnail path
                // when ProductThumb is non-empty.
                hlnkImg.NavigateUrl = BasePath + "Item/" + product.ProductId + ".aspx";
                hlnkImg.ImageUrl = BasePath + SiteConfig.SiteOption.UploadDir + "/nopic.gif";

                if (!string.IsNullOrEmpty(product.ProductThumb))
                {
                    hlnkImg.ImageUrl = BasePath + SiteConfig.SiteOption.UploadDir + "/" + product.ProductThumb;
                }
                hlnkName.NavigateUrl = hlnkImg.NavigateUrl;
                hlnkName.Text = product.ProductName;
            }
        }

        //此事件用于被分页控件调用时,当发生改变执行操作
        protected void Pager_PageChanged(object src, DradeZo.Framework.Controls.PageChangedEventArgs e)
        {
            // The new index must be set before rebinding, since RptProductListDataBind computes
            // the offset from CurrentPageIndex.
            Pager.CurrentPageIndex = e.NewPageIndex;
            RptProductListDataBind();
        }
    }
}
