/*
 * Shows product search results in a paged repeater. On the first request, the search inputs passed
 * in HttpContext.Items (a table name and two DataTables) are copied into ViewState. Pager
 * postbacks can then run the same search again, even though those Items existed only for that
 * first request. RptProductListDataBind fetches one page from Product.GetListBySearch, and
 * ItemDataBound turns each ProductInfo into an image link and a name link.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Web.UI;

namespace DradeZo.SiteFactory.WebSite.Shop
{
    public partial class ShowSearch : DynamicPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request carries the Items; on postbacks the three values are read
            // back from ViewState.
            if (!Page.IsPostBack)
            {
                TableName = HttpContext.Current.Items["TableName"] as string;
                BaseDataTable = HttpContext.Current.Items["BaseDataTable"] as DataTable; ;
                FieldDataTable = HttpContext.Current.Items["FieldDataTable"] as DataTable;
                RptProductListDataBind();
            }
        }

        private string TableName
        {
            get { return ViewState["TableName"].ToString(); }
            set { ViewState["TableName"] = value; }
        }

        private DataTable BaseDataTable
        {
            get
            {
                // When nothing is stored, an empty DataTable is returned instead of null.
                if (ViewState["BaseDataTable"] == null)
                {
                    return new DataTable();
                }
                return (DataTable)ViewState["BaseDataTable"];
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
                return new DataTable();
            }
            set { ViewState["FieldDataTable"] = value; }
        }


        private void RptProductListDataBind()
        {
            // The start row is zero-based: page 3 with PageSize 20 gives (3-1)*20 = 40, so rows 40
            // to 59 are requested.
            RptProductList.DataSource = Product.GetListBySearch((Pager.CurrentPageIndex - 1) * Pager.PageSize, Pager.PageSize, TableName, BaseDataTable, FieldDataTable);
            RptProductList.DataBind();
            // The item count is read after DataBind, so the empty-result label shows only when
            // this page bound no rows.
            LblMsg.Visible = (RptProductList.Items.Count == 0);
            Pager.RecordCount = Product.GetTotalOfProducts();
        }
        protected void RptProductList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items have no DataItem, so only item and alternating
            // rows are filled.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                Model.Shop.ProductInfo model = (Model.Shop.ProductInfo)e.Item.DataItem;
                HyperLink HLnkImg = (HyperLink)e.Item.FindControl("HLnkImg");
                HyperLink HlnkName = (HyperLink)e.Item.FindControl("HlnkName");
                HLnkImg.NavigateUrl = BasePath + "Item/" + model.ProductId.ToString() + ".aspx";
                // The image starts as nopic.gif in the upload directory and is replaced when a
                // thumbnail is set; for example, thumb "a.jpg" gives BasePath + UploadDir +
                // "/a.jpg".
                HLnkImg.ImageUrl = BasePath + Framework.Components.SiteConfig.UploadFilesConfig.UploadDir + "/nopic.gif";
                if (!string.IsNullOrEmpty(model.ProductThumb))
                {
                    HLnkImg.ImageUrl = BasePath + Framework.Components.SiteConfig.UploadFilesConfig.UploadDir + "/" + model.ProductThumb;
                }
                HlnkName.NavigateUrl = HLnkImg.NavigateUrl;
                HlnkName.Text = model.ProductName;
            }
        }

        protected void Pager_PageChanged(object src, Framework.Controls.PageChangedEventArgs e)
        {
            // The index must be set before rebinding, because the bind computes its row offset
            // from CurrentPageIndex.
            Pager.CurrentPageIndex = e.NewPageIndex;
            RptProductListDataBind();
        }
    }
}
