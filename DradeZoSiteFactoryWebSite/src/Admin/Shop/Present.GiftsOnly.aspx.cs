/*
 * Add-or-edit form for a promotional gift item. On first load, Page_Load reads the Action and ID
 * query values and keeps the mode in a hidden field. When editing, it loads the gift, stores the
 * whole PresentInfo in ViewState and copies its fields into the controls. BtnSave_Click passes
 * either a fresh PresentInfo or the one from ViewState through FillInfo, then saves it through the
 * business layer. On success, AddInfoFilesRelation records the picture and thumbnail files against
 * the gift.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Bll.Accessories;
using DradeZo.SiteFactory.Bll.Shop;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.Web.UI;
using DradeZo.Framework.Checking;

namespace DradeZo.SiteFactory.WebSite.Admin.Shop
{
    /// <summary>
    /// Present
    /// 功能说明：客户促销页面
    /// </summary>
    public partial class Present : AdminPage
    {
        /// <summary>
        /// Holds the raw column count set through ColspanControl; null or empty means no colspan
        /// attribute is produced.
        /// </summary>
        private string m_ColspanControl;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // Wires the third character checkbox to the client-side SetDownload function, so
                // the list must have at least three items when the page first loads.
                this.ChklCharacter.Items[2].Attributes.Add("onclick", "SetDownload()");
                this.HdnAction.Value = RequestString("Action", "Add");
                int id = RequestInt32("ID");
                // Edit mode needs both an exact Modify action and a positive ID; otherwise the
                // form starts blank.
                if (HdnAction.Value == "Modify" && id > 0)
                {
                    // Stock cannot be edited here; the tooltip points the user to stock management
                    // instead.
                    TxtStocks.Enabled = false;
                    TxtStocks.ToolTip = "修改库存请到“库存管理”进行操作！";
                    PresentInfo info = DradeZo.SiteFactory.Bll.Shop.Present.GetPresentById(id);
                    if (!info.IsNull)
                    {
                        // The loaded object is kept in ViewState so that the save updates this
                        // same object and keeps the fields the form does not show.
                        ViewState["info"] = info;
                        TxtProductName.Text = info.PresentName;
                        ProductNumPick.ProductNum = info.PresentNum;
                        // Prices are shown with two decimals, e.g. 12.5 becomes "12.50".
                        TxtPrice.Text = info.Price.ToString("0.00");
                        TxtPrice_Market.Text = info.PriceMarket.ToString("0.00");
                        ProductUnit1.ProductUnit = info.Unit;
                        TxtStocks.Text = info.Stocks.ToString();
                        TxtAlarmNum.Text = info.AlarmNum.ToString();
                        TxtWeight.Text = info.Weight.ToString();
                        TxtServiceTerm.Text = info.ServiceTerm.ToString();
                        // Enum values are matched to list items by their integer text, e.g. a unit
                        // stored as 2 selects the item with value "2".
                        DropServiceTermUnit.SelectedValue = ((int)info.ServiceTermUnit).ToString("D");
                        TxtPresentIntro.Text = info.PresentIntro;
                        PresentExplain.Value = info.PresentExplain;
                        RadlStocksProject.SelectedValue = ((int)info.StocksProject).ToString();
                        foreach (ListItem li in ChklCharacter.Items)
                        {
                            // Each checkbox value is a ProductCharacter flag, and a box is ticked
                            // when its flag is present in the stored combination.
                            li.Selected = DradeZo.SiteFactory.Bll.Shop.Product.CharacterIsExists(info.ProductCharacter, (ProductCharacter)DataConverter.CLng(li.Value));
                            // The item valued 4 fills the download URL and remark and makes the
                            // download section visible.
                            if (li.Value == "4" && li.Selected)
                            {
                                this.TxtDownloadUrl.Text = info.DownloadUrl;
                                TxtRemark.Text = info.Remark;
                                this.tbDownload.Style.Add("display", "");
                            }
                        }
                        PresentPic1.SetPresentPic(info);
                    }
                }
            }
        }

        /// <summary>
        /// 内容类内容
        /// </summary>
        public string ColspanControl
        {
            get
            {
                // Produces an HTML attribute, e.g. a value of "3" gives colspan="3"; null or empty
                // gives an empty string, so the markup can emit it in every case.
                if (!string.IsNullOrEmpty(m_ColspanControl))
                    return "colspan=\"" + m_ColspanControl + "\"";
                else
                    return string.Empty;
            }
            set
            {
                m_ColspanControl = value;
            }
        }

        #region 保存、更新信息
        /// <summary>
        /// 保存信息
        /// </summary>
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                PresentInfo info;
                // Any action other than an exact Add, including Modify, takes the update branch
                // and uses the object kept in ViewState.
                if (HdnAction.Value == "Add")
                {
                    info = new PresentInfo();
                    FillInfo(info);

                    if (DradeZo.SiteFactory.Bll.Shop.Present.AddPresent(info))
                    {
                        // File relations are written only after the gift save succeeds, so a
                        // failed save adds no relation rows.
                        AddInfoFilesRelation(info);
                        WriteSuccessMsg("促销礼品添加成功！", "PresentManager.aspx");
                    }
                    else
                    {
                        WriteErrMsg("促销礼品添加失败！");
                    }
                }
                else
                {
                    // Reuses the object stored on first load, so the fields that are not on the
                    // form keep their stored values.
                    info = ViewState["info"] as PresentInfo;
                    FillInfo(info);
                    if (DradeZo.SiteFactory.Bll.Shop.Present.UpdatePressent(info))
                    {
                        AddInfoFilesRelation(info);
                        WriteSuccessMsg("促销礼品更新成功！", "PresentManager.aspx");
                    }
                    else
                    {
                        WriteErrMsg("促销礼品更新失败！");
                    }
                }
            }
        }

        /// <summary>
        /// 添加附件表记录
        /// </summary>
        /// <param name="info"></param>
        private static void AddInfoFilesRelation(PresentInfo info)
        {
            // Each non-empty path gets its own relation row under the PresentInfo relation type;
            // empty picture and thumbnail paths are skipped.
            if (!string.IsNullOrEmpty(info.PresentPic))
            {
                DradeZo.SiteFactory.Bll.Accessories.Files.AddInfoFilesRelation(info.PresentId, InfoFileRelation.PresentInfo, info.PresentPic);
            }
            if (!string.IsNullOrEmpty(info.PresentThumb))
            {
                DradeZo.SiteFactory.Bll.Accessories.Files.AddInfoFilesRelation(info.PresentId, InfoFileRelation.PresentInfo, info.PresentThumb);
            }
        }

        /// <summary>
        /// 填充模型信息
        /// </summary>
        /// <param name="info"></param>
        private void FillInfo(PresentInfo info)
        {
            // A null info, such as when no object is found in ViewState, leaves everything
            // unchanged.
            if (info != null)
            {
                info.PresentName = TxtProductName.Text.Trim();
                info.PresentNum = ProductNumPick.ProductNum.Trim();
                info.ServiceTerm = DataConverter.CLng(TxtServiceTerm.Text);
                info.ServiceTermUnit = (ServiceTermUnit)DataConverter.CLng(DropServiceTermUnit.SelectedValue);
                // Starts with no flags and ORs in each ticked item's value, e.g. items valued 1
                // and 4 give 5.
                ProductCharacter productCharacter = 0;
                foreach (ListItem li in ChklCharacter.Items)
                {
                    if (li.Selected)
                    {
                        productCharacter |= (ProductCharacter)(DataConverter.CLng(li.Value));
                    }
                }
                info.ProductCharacter = productCharacter;
                // Stocks is read from the text box even in edit mode, where the box is disabled
                // and shows the loaded value.
                info.Stocks = DataConverter.CLng(TxtStocks.Text);
                info.AlarmNum = DataConverter.CLng(TxtAlarmNum.Text);
                info.Unit = ProductUnit1.ProductUnit;
                info.Weight = DataConverter.CDouble(TxtWeight.Text);
                info.Price = DataConverter.CDecimal(TxtPrice.Text);
                info.PriceMarket = DataConverter.CDecimal(TxtPrice_Market.Text);

                // The picture control writes the picture fields into info, and
                // AddInfoFilesRelation later reads them.
                PresentPic1.GetPresentPic(info);
                // The download URL and remark are copied even when the download characteristic is
                // not ticked.
                info.DownloadUrl = TxtDownloadUrl.Text;
                info.Remark = TxtRemark.Text;
                info.PresentIntro = TxtPresentIntro.Text;
                info.PresentExplain = PresentExplain.Value;
                info.StocksProject = (StocksProject)DataConverter.CLng(this.RadlStocksProject.SelectedValue);
            }
        }

        #endregion
    }
}
