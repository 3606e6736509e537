/*
 * Sets the heading and the visible columns of the sales report grid from the query string.
 * InfoType chooses between the unshipped and the shipped wording and decides which columns are
 * hidden. SearchType chooses the period or the kind of search, and KeyWord goes into the heading
 * for name and time searches. Only the navigator and GdvSaleCount are changed here.
 */
namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    using DradeZo.SiteFactory.Web.UI;
    using System;
    using System.Runtime.CompilerServices;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Sales report page. Its heading and visible columns follow the InfoType and SearchType query
    /// values.
    /// </summary>
    public class SaleCount : AdminPage
    {
        protected ObjectDataSource OdsSaleCount;
        protected DradeZo.Framework.Controls.ExtendedSiteMapPath SmpNavigator;
        protected DradeZo.Framework.Controls.ExtendedGridView GdvSaleCount;

        protected void Page_Load(object sender, EventArgs e)
        {
            // InfoType is compared exactly as given, so "nodeliver" in lower case falls to the
            // else branch, where column 5 is hidden and no heading is set.
            string infoType = RequestString("InfoType");
            // SearchType is lowercased, so every case label must be lowercase.
            string searchType = RequestStringToLower("SearchType");
            string keyword = RequestString("KeyWord");
            // Unshipped views hide columns 3 and 4. All other InfoType values hide column 5.
            if (infoType == "NoDeliver")
            {
                // Columns are hidden by position, so reordering the grid's columns changes which
                // ones disappear.
                this.GdvSaleCount.Columns[3].Visible = false;
                this.GdvSaleCount.Columns[4].Visible = false;
                switch (searchType)
                {
                    // The unshipped view uses allnodeliver for its full listing, while the All
                    // view below uses "0".
                    case "allnodeliver":
                        this.SmpNavigator.AdditionalNode = "所有未发货统计";
                        break;

                    case "day":
                        this.SmpNavigator.AdditionalNode = "今天未发货统计";
                        break;

                    case "week":
                        this.SmpNavigator.AdditionalNode = "本周未发货统计";
                        break;

                    case "month":
                        this.SmpNavigator.AdditionalNode = "本月未发货统计";
                        break;

                    case "productname":
                        // The keyword is put into the heading exactly as given.
                        this.SmpNavigator.AdditionalNode = "所有商品名称有“" + keyword + "”关键字的未发货统计";
                        break;

                    case "inputtime":
                        this.SmpNavigator.AdditionalNode = "所有购买时间是“" + keyword + "”的未发货统计";
                        break;

                    // A missing, empty or unknown SearchType gets the general unshipped heading.
                    default:
                        this.SmpNavigator.AdditionalNode = "所有未发货记录";
                        break;
                }
            }
            else
            {
                // An InfoType other than NoDeliver or All sets no heading, but column 5 is still
                // hidden.
                if (infoType == "All")
                {
                    switch (searchType)
                    {
                        case "0":
                            this.SmpNavigator.AdditionalNode = "所有销售统计";
                            break;

                        case "day":
                            this.SmpNavigator.AdditionalNode = "今天发货统计";
                            break;

                        case "week":
                            this.SmpNavigator.AdditionalNode = "本周发货统计";
                            break;

                        case "month":
                            this.SmpNavigator.AdditionalNode = "本月发货统计";
                            break;

                        case "productname":
                            this.SmpNavigator.AdditionalNode = "所有商品名称有“" + keyword + "”关键字的销售统计";
                            break;

                        case "inputtime":
                            this.SmpNavigator.AdditionalNode = "所有购买时间是“" + keyword + "”的销售统计";
                            break;

                        // A missing, empty or unknown SearchType gets the general sales heading.
                        default:
                            this.SmpNavigator.AdditionalNode = "所有销售统计记录";
                            break;
                    }
                }
                this.GdvSaleCount.Columns[5].Visible = false;
            }
        }
    }
}
